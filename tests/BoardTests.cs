using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTests
{
    [Fact]
    public void EachBoardHasItsMinesOutsideColumnZeroAndEveryOtherTileCountsThemUnderACap()
    {
        foreach ((int scene, int size, int mines) in Board.All)
        {
            Board.Load(scene);
            int[,] tiles = Board.Tiles(size);
            Assert.Equal(mines, tiles.Cast<int>().Count(t => t == Board.Mine));
            for (int row = 0; row < size; row++)
            {
                Assert.NotEqual(Board.Mine, tiles[row, 0]);
                for (int col = 0; col < size; col++)
                {
                    int around = Board.Around(row, col, size).Count(c => tiles[c.Item1, c.Item2] == Board.Mine);
                    if (tiles[row, col] != Board.Mine) Assert.Equal(around, tiles[row, col]);
                    Assert.NotNull(Board.Find("Cap", row, col));
                }
            }
        }
    }
}
