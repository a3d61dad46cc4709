using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is one for the whole program, as in the game: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A board scene as the game's scenes join its scripts, and what its cells show.
/// </summary>
static class Board
{
    public static readonly (int scene, int size, int mines)[] All = { (5, 7, 10), (6, 10, 20), (7, 15, 40) };
    public const int Mine = -1;
    static readonly string[] Names = { "TileZero", "TileOne", "TileTwo", "TileThree", "TileFour", "TileFive", "TileSix", "TileSeven", "TileEight" };

    /// <summary>
    /// A new scene holding only what the test makes next.
    /// </summary>
    public static void Clear(int scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
    }

    /// <summary>
    /// The board scene: a camera looking down, the mark counter with the mark prefab and the
    /// grid manager on a live object; one frame run, so the board stands.
    /// </summary>
    public static void Load(int scene)
    {
        Clear(scene);
        Host.Add<Camera>(Host.Create("Main Camera")).transform.position = new Vector3(0, 50, 0);
        GameObject board = Host.Create("Board");
        GameObject mark = (GameObject)Resources.Load("Mark");
        if (scene == 5) Host.Add<markMineEasy>(board).Cube = mark;
        if (scene == 6) Host.Add<markMinemedium>(board).Cube = mark;
        if (scene == 7) Host.Add<markMinehard>(board).Cube = mark;
        if (scene == 5) Host.Add<GridManager>(board);
        if (scene == 6) Host.Add<gridmngermedium>(board);
        if (scene == 7) Host.Add<gridmngerhard>(board);
        Host.Frame();
    }

    /// <summary>
    /// What the tile of each cell counts, Mine for a mine; one tile a cell.
    /// </summary>
    public static int[,] Tiles(int size)
    {
        int[,] tiles = new int[size, size];
        bool[,] seen = new bool[size, size];
        foreach (GameObject tile in Host.Objects.Where(o => o.name.StartsWith("Tile")))
        {
            (int row, int col) = Cell(tile);
            Assert.False(seen[row, col], "two tiles on " + row + ", " + col);
            seen[row, col] = true;
            tiles[row, col] = tile.tag == "mine" ? Mine : Array.FindIndex(Names, n => tile.name.StartsWith(n + "("));
        }
        Assert.All(seen.Cast<bool>(), Assert.True);
        return tiles;
    }

    public static GameObject Find(string tag, int row, int col)
    {
        return Host.Objects.FirstOrDefault(o => o.tag == tag && Cell(o) == (row, col));
    }

    public static (int, int) Cell(GameObject o)
    {
        return ((int)Math.Round(-o.transform.position.z), (int)Math.Round(o.transform.position.x));
    }

    /// <summary>
    /// The cells of the board around a cell.
    /// </summary>
    public static (int, int)[] Around(int row, int col, int size)
    {
        return (from r in Enumerable.Range(row - 1, 3)
                from c in Enumerable.Range(col - 1, 3)
                where (r, c) != (row, col) && r >= 0 && r < size && c >= 0 && c < size
                select (r, c)).ToArray();
    }

    /// <summary>
    /// Runs a frame and reads the opened caps that the mark counter logs as "capcount".
    /// </summary>
    public static int CapCount()
    {
        TextWriter error = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            Host.Frame();
        }
        finally
        {
            Console.SetError(error);
        }
        string last = log.ToString().Split('\n').Last(l => l.StartsWith("capcount "));
        return int.Parse(last.Substring("capcount ".Length));
    }
}
