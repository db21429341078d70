using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the event hubs, the singletons and the scene, so they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the scene that example/ builds as example/ drives it, with saved data set before the
/// scene starts, and gathers what it prints.
/// </summary>
static class Play
{
    static readonly StringWriter output = new StringWriter();

    static Play()
    {
        Host.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "puzzle-tests-" + Guid.NewGuid())).FullName;
        Console.SetOut(output);
    }

    // Reached through Play, so that the temp folder is set before the file is touched.
    public static string SaveFile => Path.Combine(Host.persistentDataPath, "save.dat");

    public static ObdalorSavedData Saved => GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData;

    // A new player who has seen the tutorial, with whatever the test sets, at the menu.
    public static string Start(Action<ObdalorSavedData> setup = null)
    {
        Host.QuitRequested = false;
        Saved.Initialize();
        Saved.IsTutorialPlayedFirstTime = true;
        setup?.Invoke(Saved);
        return Relaunch();
    }

    // A saved run of the given board and hand, played from the game screen.
    public static string Game(Piece[] hand, params string[] rows)
    {
        Start(saved =>
        {
            saved.LastAllowedBlockColorTypes = new[] { BlockColorType.A, BlockColorType.B, BlockColorType.C };
            saved.LastBoard = BoardOf(rows);
            saved.LastHand = new Hand(3, hand);
            saved.LastScore = 0;
            saved.LastGoal = new Goal(BlockColorType.A, GoalType.Five, 5);
        });
        return Do("play");
    }

    // The program starting again on the saved data as it stands.
    public static string Relaunch()
    {
        output.GetStringBuilder().Clear();
        GameHost.Launch();
        return Take();
    }

    public static string Do(string command)
    {
        GameHost.Execute(command);
        return Take();
    }

    static string Take()
    {
        var text = output + GameHost.Screen();
        output.GetStringBuilder().Clear();
        return text;
    }

    // The board lines of a screen, spaces dropped, joined by '/'.
    public static string Board(string screen) =>
        string.Join("/", screen.Split('\n').SkipWhile(line => line != "board:").Skip(1).TakeWhile(line => !line.StartsWith("hand:")).Select(line => line.Replace(" ", "")));

    // The last line of that name: for sound, the screen's own line.
    public static string Line(string screen, string name) => screen.Split('\n').Last(line => line.StartsWith(name + ": "));

    // Rows of block colours, top row first; '.' is an empty tile.
    public static Board BoardOf(params string[] rows)
    {
        var board = BoardFactory.GenerateBoardBySize(rows.Length);
        for (var i = 0; i < rows.Length; i++)
            for (var j = 0; j < rows.Length; j++)
                if (rows[i][j] != '.') board.Tiles[i, j].PutBlock(new Block(Enum.Parse<BlockColorType>(rows[i][j].ToString())));
        return board;
    }

    public static Piece PieceOf(PieceType pieceType, string colours)
    {
        var blocks = colours.Select(colour => new Block(Enum.Parse<BlockColorType>(colour.ToString()))).ToArray();
        return (Piece)Activator.CreateInstance(Type.GetType(pieceType + "Piece, Game"), blocks, blocks.Length);
    }

    public const string EmptyBoard = "....../....../....../....../....../......";
}
