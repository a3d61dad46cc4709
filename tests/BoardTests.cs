using System;
using System.Collections.Generic;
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
            // The board holds exactly the mine count that Board.All gives for it, no more and no
            // fewer.
            Assert.Equal(mines, tiles.Cast<int>().Count(t => t == Board.Mine));
            for (int row = 0; row < size; row++)
            {
                // Column 0 never holds a mine, on any row.
                Assert.NotEqual(Board.Mine, tiles[row, 0]);
                for (int col = 0; col < size; col++)
                {
                    // A tile's number must equal the mines among its Board.Around neighbours;
                    // mines themselves are exempt from this check.
                    int around = Board.Around(row, col, size).Count(c => tiles[c.Item1, c.Item2] == Board.Mine);
                    if (tiles[row, col] != Board.Mine) Assert.Equal(around, tiles[row, col]);
                    // Every cell, mine or not, starts under a cap.
                    Assert.NotNull(Board.Find("Cap", row, col));
                }
            }
        }
    }

    [Fact]
    public void KnockingTheCapOfAnEmptyTileOpensItsNeighboursOnTheBoardAndANumberedOneOnlyItself()
    {
        foreach ((int scene, int size, _) in Board.All)
        {
            // A board where cell 0 shows a number and, off the first and last rows, a tile on
            // each side edge and one between them are empty.
            int[,] tiles = null;
            // empty(first, last) is true when some tile in rows 1 to size-2, within columns first
            // to last, counts zero mines.
            Func<int, int, bool> empty = (first, last) => (from r in Enumerable.Range(1, size - 2) from c in Enumerable.Range(first, last - first + 1) where tiles[r, c] == 0 select r).Any();
            // Loads the scene again until its layout meets the condition above.
            do
            {
                Board.Load(scene);
                tiles = Board.Tiles(size);
            } while (tiles[0, 0] == 0 || !empty(0, 0) || !empty(size - 1, size - 1) || !empty(1, size - 2));
            GameObject ball = GameObject.FindGameObjectWithTag("Player");
            // Caps are gathered before any knock, because a knocked cap drops out of Host.Objects
            // and would otherwise never be found to restore.
            GameObject[] caps = Host.Objects.Where(o => o.tag == "Cap").ToArray();
            // Every cap is knocked off the closed board, which is closed again after.
            for (int row = 0; row < size; row++)
            {
                for (int col = 0; col < size; col++)
                {
                    (int, int)[] around = tiles[row, col] == 0 ? Board.Around(row, col, size) : new (int, int)[0];
                    // Knock returns how far Board.CapCount rises, which must be the tile plus its
                    // opened neighbours.
                    Assert.Equal(1 + around.Length, Knock(ball, row, col));
                    Assert.Equal(new HashSet<(int, int)>(around) { (row, col) }, Opened(size));
                    foreach (GameObject cap in caps) cap.SetActive(true);
                }
            }
        }
    }

    [Fact]
    public void TheBallOnAMineHidesItUnpausesAudioAndEndsTheGameWhileItsCapDoesNot()
    {
        Board.Load(5);
        GameObject ball = GameObject.FindGameObjectWithTag("Player");
        GameObject mine = Host.Objects.First(o => o.tag == "mine");
        (int row, int col) = Board.Cell(mine);
        AudioListener.pause = true;
        // Knocking the cap over a mine does not end the game: one frame later the scene is still
        // 5.
        Host.Collide(ball, Board.Find("Cap", row, col));
        Host.Frame();
        Assert.Equal(5, Host.Scene);
        Host.Collide(ball, mine);
        Assert.DoesNotContain(mine, Host.Objects);
        Assert.False(AudioListener.pause);
        // The scene changes to 2 only on the frame after the ball meets the mine itself.
        Host.Frame();
        Assert.Equal(2, Host.Scene);
    }

    [Fact]
    public void KeypadKeysMarkAroundTheBallAClickRemovesAMarkAndAsManyMarksAsMinesEndTheBoard()
    {
        // Each keypad key maps to the cell on that side of the ball at row 3, column 3: [8] is the
        // row above and [2] the row below, while [5], the ball's own cell, is left out.
        Dictionary<string, (int, int)> keys = new Dictionary<string, (int, int)>
        {
            ["[1]"] = (4, 2), ["[2]"] = (4, 3), ["[3]"] = (4, 4), ["[4]"] = (3, 2),
            ["[6]"] = (3, 4), ["[7]"] = (2, 2), ["[8]"] = (2, 3), ["[9]"] = (2, 4),
        };
        foreach ((int scene, _, int mines) in Board.All)
        {
            Board.Load(scene);
            // x = 3 and z = -3 put the ball on cell row 3, column 3.
            GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(3, 2, -3);
            foreach ((string key, (int row, int col)) in keys)
            {
                Host.PressKey(key);
                Host.Frame();
                Assert.NotNull(Board.Find("mark", row, col));
            }
            // x = 2 and z = -2 are cell (2, 2), which [7] marked.
            Host.Click(2, -2);
            Host.Frame();
            Assert.Null(Board.Find("mark", 2, 2));
            // Clicking (5, 5), which holds no mark, removes nothing, so 7 marks remain.
            Host.Click(5, -5);
            Host.Frame();
            Assert.Equal(keys.Count - 1, Host.Objects.Count(o => o.tag == "mark"));
            // Each further [8] adds one more mark; the loop stops one mark short of the mine
            // count, and only the next press loads scene 4.
            for (int marks = keys.Count - 1; marks < mines - 1; marks++)
            {
                Host.PressKey("[8]");
                Host.Frame();
            }
            Assert.Equal(scene, Host.Scene);
            Host.PressKey("[8]");
            Host.Frame();
            Assert.Equal(4, Host.Scene);
        }
    }

    static int Knock(GameObject ball, int row, int col)
    {
        int before = Board.CapCount();
        Host.Collide(ball, Board.Find("Cap", row, col));
        return Board.CapCount() - before;
    }

    /// <summary>
    /// Starts from every cell of the board and takes away each cell that still has a cap in
    /// Host.Objects.
    /// </summary>
    static HashSet<(int, int)> Opened(int size)
    {
        HashSet<(int, int)> open = new HashSet<(int, int)>(from r in Enumerable.Range(0, size) from c in Enumerable.Range(0, size) select (r, c));
        open.ExceptWith(Host.Objects.Where(o => o.tag == "Cap").Select(Board.Cell));
        return open;
    }
}
