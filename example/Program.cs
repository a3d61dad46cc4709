// Plays the engine's part, as stubs/UnityEngine lets it: loads scenes and fills them with what each
// holds, turns each command on standard input into one frame of input, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Program
{
    /// <summary>
    /// The position in this array is the mine count a tile shows: Glyph turns a "TileThree(" name
    /// into Glyphs[3 + 1], which is '3'.
    /// </summary>
    static readonly string[] Tiles = { "TileZero", "TileOne", "TileTwo", "TileThree", "TileFour", "TileFive", "TileSix", "TileSeven", "TileEight" };
    static readonly string[] Buttons = { "play", "quit", "backToMain", "instructions", "board", "highscore", "easy", "medium", "hard", "MutePressed" };
    static readonly string[] Keys = { "[1]", "[2]", "[3]", "[4]", "[5]", "[6]", "[7]", "[8]", "[9]", "space" };
    /// <summary>
    /// What a cell shows, weakest first: nothing, an open tile, a cap, a mark.
    /// </summary>
    const string Glyphs = " .12345678*#M";
    /// <summary>
    /// The "type" command picks a validator by its key here. Validate may rewrite the whole text
    /// and move the caret, not only append.
    /// </summary>
    static readonly Dictionary<string, TMP_InputValidator> Validators = new Dictionary<string, TMP_InputValidator>
    {
        ["digit"] = new TMP_DigitValidator(),
        ["phone"] = new TMP_PhoneNumberValidator(),
    };
    /// <summary>
    /// Text typed so far into each field, so successive "type" commands keep adding to the same
    /// field.
    /// </summary>
    static readonly Dictionary<string, string> Fields = new Dictionary<string, string> { ["digit"] = "", ["phone"] = "" };
    /// <summary>
    /// Replaced by Fill on every scene load, so "press" always reaches the current scene's buttons.
    /// </summary>
    static GameObject canvas;
    /// <summary>
    /// Checked before each read, so the loop stops right after the command that made the host quit.
    /// </summary>
    static bool quit;

    static void Main()
    {
        // Subscribed before scene 0 is loaded so that the first scene is filled too.
        Host.SceneLoaded += Fill;
        Host.Quit += () => quit = true;
        SceneManager.LoadScene(0);
        Host.Frame();
        // Checks the board scenes through the Board helpers and the host: where mines lie and what
        // the other tiles count, which caps a knock removes, what stepping on a mine does, and how
        // keypad marks and clicks add up to the end of a board. Board.All gives each board's
        // scene, side and mine count. Each test loads a scene before it looks, and it finds cells
        // by position through Board.Find and Board.Cell. Knock and Opened measure one collision by
        // the caps left in Host.Objects.
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            // Every argument check throws before any input is given or frame run, so a bad command
            // prints its message and changes nothing.
            try
            {
                Print(Run(words));
            }
            catch (FormatException wrong)
            {
                Console.WriteLine(wrong.Message);
            }
        }
    }

    /// <summary>
    /// What each scene holds: a camera looking down and the canvas's buttons; on a board its grid
    /// manager with its mark counter, and the timer; in scene 2 the explosion.
    /// </summary>
    static void Fill(int scene)
    {
        Host.Add<Camera>(Host.Create("Main Camera")).transform.position = new Vector3(0, 50, 0);
        canvas = Host.Create("Canvas");
        Host.Add<playscene>(canvas);
        Host.Add<muteBtn>(canvas);
        // Loaded in every scene, but only the board scenes hand it to their mark counter as Cube.
        GameObject mark = (GameObject)Resources.Load("Mark");
        GameObject board = Host.Create("Board");
        switch (scene)
        {
            case 2:
                Host.Add<explosion>(Host.Create("Explosion")).explosionEffect = (GameObject)Resources.Load("ExplosionEffect");
                return;
            case 5:
                Host.Add<markMineEasy>(board).Cube = mark;
                Host.Add<GridManager>(board);
                break;
            case 6:
                Host.Add<markMinemedium>(board).Cube = mark;
                Host.Add<gridmngermedium>(board);
                break;
            case 7:
                Host.Add<markMinehard>(board).Cube = mark;
                Host.Add<gridmngerhard>(board);
                break;
            // Scenes 0, 1, 3, 4 and 8 get only the camera, the canvas and an empty board object.
            default:
                return;
        }
        GameObject clock = Host.Create("Timer");
        Host.Add<Timer>(clock).timerText = Host.Add<Text>(clock);
    }

    /// <summary>
    /// Gives one command's input and runs its frames; returns the field's text after "type".
    /// </summary>
    static string Run(string[] words)
    {
        string field = null;
        int frames = 1;
        switch (words[0])
        {
            case "scene":
                int scene = Whole(words, 1);
                if (scene < 0 || scene > 8) throw new FormatException("no scene " + scene + ": 0 to 8");
                SceneManager.LoadScene(scene);
                break;
            case "press":
                // SendMessage calls the method with the button's name on the canvas's components,
                // playscene or muteBtn.
                canvas.SendMessage(OneOf(words, Buttons), null);
                break;
            case "key":
                Host.PressKey(OneOf(words, Keys));
                break;
            case "axis":
                string axis = OneOf(words, new[] { "Horizontal", "Vertical" });
                float value = Number(words, 2);
                if (Math.Abs(value) > 1) throw new FormatException("axis: a value from -1 to 1");
                Host.SetAxis(axis, value);
                break;
            case "hit":
                (int row, int col) = Cell(words);
                GameObject ball = GameObject.FindGameObjectWithTag("Player");
                // A row maps to z = -row and a column to x, and the ball keeps its height: "hit 2
                // 3" puts it at (3, y, -2).
                ball.transform.position = new Vector3(col, ball.transform.position.y, -row);
                // Takes any drawn object in the cell and puts a cap ahead of the tile or mine
                // under it, so a covered cell has its cap hit first.
                GameObject there = Host.Objects.Where(o => At(o, row, col) && Glyphs.IndexOf(Glyph(o)) > 0)
                    .OrderBy(o => Glyph(o) == '#' ? 0 : 1).First();
                Host.Collide(ball, there);
                break;
            case "click":
                (int clickRow, int clickCol) = Cell(words);
                // Same mapping as for "hit": x is the column and z is minus the row.
                Host.Click(clickCol, -clickRow);
                break;
            case "wait":
                float seconds = Number(words, 1);
                if (seconds < 0) throw new FormatException("wait: a time of 0 or more");
                // Turns seconds into frames: with a frame of 1/64 s, "wait 1.5" runs 96 frames,
                // and "wait 0" still runs one.
                frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
                break;
            case "type":
                string kind = OneOf(words, Validators.Keys.ToArray());
                string text = Fields[kind];
                // The caret starts at the end of the stored text, so typing appends to it.
                int pos = text.Length;
                // The words after the kind are joined by single spaces, so spaces are typed too
                // but a run of spaces becomes one.
                foreach (char ch in string.Join(" ", words.Skip(2)))
                {
                    Validators[kind].Validate(ref text, ref pos, ch);
                }
                // Stored for the next "type" and returned so that Print shows it.
                field = Fields[kind] = text;
                break;
            default:
                throw new FormatException("unknown command: " + words[0]);
        }
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
        }
        return field;
    }

    static void Print(string field)
    {
        Console.WriteLine("scene " + Host.Scene + ", audio " + (AudioListener.pause ? "paused" : "playing"));
        Timer timer = Object.FindObjectOfType<Timer>();
        if (timer != null) Console.WriteLine("timer " + timer.timerText.text);
        // The first Rigidbody found is taken as the ball.
        Rigidbody ball = Object.FindObjectOfType<Rigidbody>();
        if (ball != null) Console.WriteLine("ball at " + Show(ball.transform.position) + " moving " + Show(ball.velocity));
        int size = Size();
        // A size by size grid of blanks; off a board size is 0 and no rows are printed.
        char[][] cells = Enumerable.Range(0, size).Select(r => new string(' ', size).ToCharArray()).ToArray();
        foreach (GameObject o in Host.Objects)
        {
            int row = (int)Math.Round(-o.transform.position.z), col = (int)Math.Round(o.transform.position.x);
            // Each cell keeps its strongest glyph by position in Glyphs. A cap '#' at 11 beats the
            // mine '*' at 10 or the tile '3' at 4, and a mark 'M' at 12 shows over the cap.
            if (row >= 0 && row < size && col >= 0 && col < size && Glyphs.IndexOf(Glyph(o)) > Glyphs.IndexOf(cells[row][col]))
            {
                cells[row][col] = Glyph(o);
            }
        }
        foreach (char[] row in cells)
        {
            Console.WriteLine(new string(row));
        }
        foreach (GameObject effect in Host.Objects.Where(o => o.name.StartsWith("ExplosionEffect")))
        {
            Console.WriteLine("explosion at " + Show(effect.transform.position));
        }
        if (field != null) Console.WriteLine("field " + field);
    }

    static char Glyph(GameObject o)
    {
        // Tags are checked before names, so a mark or cap shows as such whatever it is called; any
        // other object gets a blank.
        if (o.tag == "mark") return 'M';
        if (o.tag == "Cap") return '#';
        if (o.name.StartsWith("TileMine(")) return '*';
        // The trailing "(" stops one tile name from matching another that starts the same way.
        int count = Array.FindIndex(Tiles, tile => o.name.StartsWith(tile + "("));
        return count < 0 ? ' ' : Glyphs[count + 1];
    }

    static bool At(GameObject o, int row, int col)
    {
        // Uses the same rounding as Print, so "hit" finds exactly what is drawn in that cell.
        return Math.Round(-o.transform.position.z) == row && Math.Round(o.transform.position.x) == col;
    }

    /// <summary>
    /// The board's side in this scene, or 0 where there is no board.
    /// </summary>
    static int Size()
    {
        return Host.Scene switch { 5 => 7, 6 => 10, 7 => 15, _ => 0 };
    }

    static (int, int) Cell(string[] words)
    {
        int row = Whole(words, 1), col = Whole(words, 2);
        // Every cell is refused when Size is 0, so "hit" and "click" work only on a board.
        if (row < 0 || row >= Size() || col < 0 || col >= Size()) throw new FormatException(words[0] + ": no cell " + row + " " + col + " on this board");
        return (row, col);
    }

    static string OneOf(string[] words, string[] allowed)
    {
        // The choice must be the second word and match exactly, case included.
        if (words.Length < 2 || !allowed.Contains(words[1])) throw new FormatException(words[0] + ": one of " + string.Join(" ", allowed));
        return words[1];
    }

    static float Number(string[] words, int index)
    {
        // The invariant culture makes "0.5" parse the same whatever the machine's locale.
        if (words.Length <= index || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float number))
        {
            throw new FormatException(words[0] + ": a number is missing");
        }
        return number;
    }

    static int Whole(string[] words, int index)
    {
        float number = Number(words, index);
        // "3.0" passes as 3, while "2.5" is refused.
        if (number != (int)number) throw new FormatException(words[0] + ": " + number + " is not a whole number");
        return (int)number;
    }

    static string Show(Vector3 v)
    {
        // Shows up to three decimals and drops trailing zeros: (2, 0.031, -1).
        return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", v.x, v.y, v.z);
    }
}
