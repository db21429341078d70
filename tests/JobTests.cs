/*
 * Runs each player-facing job end to end through the Play helpers: a test seeds the saved data and
 * launches the scene with Start or Game, sends text commands with Do, and checks the printed
 * screen with Line and Board, or reads the save back. Drag commands name a hand slot, then a row
 * and a column counted from 1 at the top left, as the first drag of the legal-drag test puts ABA
 * at the left of the bottom row. Each test begins with Start or Game, which reset the shared saved
 * data before launching.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// One test a job, through the scene as the program starts and plays it.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Slot numbers in drag commands start at 1, so slot 1 holds the TripleHorizontal ABA, slot 2
    /// the Single C and slot 3 the DoubleVertical AB.
    /// </summary>
    static readonly Piece[] hand = { PieceOf(PieceType.TripleHorizontal, "ABA"), PieceOf(PieceType.Single, "C"), PieceOf(PieceType.DoubleVertical, "AB") };

    // Full, with no two neighbours in a line of one colour, but for the top left tile.
    static readonly string[] fullBoard = Enumerable.Range(0, 6)
        .Select(i => new string(Enumerable.Range(0, 6).Select(j => i + j == 0 ? '.' : (char)('A' + (i + 2 * j) % 5)).ToArray())).ToArray();

    /// <summary>
    /// Seeds a run with one empty tile and a hand of one Single A, then fills that tile; the tests
    /// built on it expect the game-over screen and a high score raised from 40 to 100.
    /// </summary>
    static string GameOver()
    {
        Start(saved =>
        {
            saved.HighScore = 40;
            saved.LastAllowedBlockColorTypes = new[] { BlockColorType.A, BlockColorType.B };
            // Row 0 reads .CEBDA and row 1 BDACEB: letters step by 2 along a row and by 1 down a
            // column, modulo 5, so no two neighbours match and only the top left tile, which drag
            // 1 1 1 fills, is empty.
            saved.LastBoard = BoardOf(fullBoard);
            // Three slots with a piece only in the first; the nulls are empty slots.
            saved.LastHand = new Hand(3, new[] { PieceOf(PieceType.Single, "A"), null, null });
            saved.LastScore = 100;
            saved.LastGoal = new Goal(BlockColorType.B, GoalType.Ten, 10);
        });
        Do("play");
        return Do("drag 1 1 1");
    }

    [Fact]
    public void NewRunStartsEmptyWithFullHandAndGoalOfAnAllowedColour()
    {
        var screen = Start();

        Assert.Equal("screen: menu", Line(screen, "screen"));
        Assert.Equal(EmptyBoard, Board(screen));
        Assert.Equal("score: 0  high score: 0", Line(screen, "score"));
        Assert.DoesNotContain("-", Line(screen, "hand"));
        Do("play");
        Do("drag 1 3 3");
        // The colours are read from the save after one move; three distinct ones must be allowed,
        // and the goal's colour must be one of them and end the goal line.
        var colours = Saved.LastAllowedBlockColorTypes;
        Assert.Equal(3, colours.Distinct().Count());
        Assert.Contains(Saved.LastGoal.BlockColorType, colours);
        Assert.EndsWith(" " + Saved.LastGoal.BlockColorType, Line(screen, "goal"));
    }

    [Fact]
    public void FirstPlayGoesThroughTheTutorialAndSavesItsFlag()
    {
        Start(saved => saved.IsTutorialPlayedFirstTime = false);

        Assert.Equal("screen: tutorial 1", Line(Do("play"), "screen"));
        Assert.Equal("screen: tutorial 2", Line(Do("next"), "screen"));
        Assert.Equal("screen: game", Line(Do("done"), "screen"));
        // Checked through a new PlayerData rather than the shared instance that Play.Saved reads.
        Assert.True(new PlayerData<ObdalorSavedData>().SavedData.IsTutorialPlayedFirstTime);
    }

    [Fact]
    public void LegalDragPutsThePieceAndRefusedOnesGoBackToTheirSlot()
    {
        Game(hand, "......", "......", "......", "......", "......", "......");

        // Slot 1 to row 6, column 1: ABA lands at the left of the bottom row and its slot shows -.
        var screen = Do("drag 1 6 1");
        Assert.Equal("....../....../....../....../....../ABA...", Board(screen));
        Assert.Equal("hand: - | Single C | DoubleVertical AB", Line(screen, "hand"));

        // Slot 2's Single C is refused once on the B at row 6, column 2, and once at 0 0, outside
        // the board; each time the board and hand stay as they were.
        foreach (var drop in new[] { "drag 2 6 2", "drag 2 0 0" })
        {
            screen = Do(drop);
            Assert.Contains("sound: PIECE_RETURN_TO_HAND", screen);
            Assert.Equal("....../....../....../....../....../ABA...", Board(screen));
            Assert.Equal("hand: - | Single C | DoubleVertical AB", Line(screen, "hand"));
            // Slots is indexed from 0, so this is slot 2's piece, which must be back at its slot's
            // centre after the refused drop.
            Assert.Equal(Vector3.zero, SceneBuilder.Slots[1].GetChild(0).localPosition);
        }
    }

    [Fact]
    public void LineOfThreeAfterGravityExplodesForScoreAndGoal()
    {
        Game(new[] { PieceOf(PieceType.Single, "A"), PieceOf(PieceType.Single, "B"), PieceOf(PieceType.Single, "C") },
            "......", "......", "......", "......", "......", "AA....");

        // The Single A dropped in the top row of column 3 falls to the bottom beside AA, making
        // AAA; the goal starts at 5 A, so three exploded A leave 2x A, and the score goes from 0
        // to 30.
        var screen = Do("drag 1 1 3");

        Assert.Contains("sound: EXPLODE_3", screen);
        Assert.Equal(EmptyBoard, Board(screen));
        Assert.Equal("score: 30  high score: 0", Line(screen, "score"));
        Assert.Equal("goal: 2x A", Line(screen, "goal"));
    }

    [Fact]
    public void GameOverWhenNoPieceFitsSavesHighScoreAndClearsTheRun()
    {
        var screen = GameOver();

        Assert.Equal("screen: game over", Line(screen, "screen"));
        Assert.StartsWith("score: 100 ", Line(screen, "score"));
        var saved = new PlayerData<ObdalorSavedData>().SavedData;
        Assert.Equal(100, saved.HighScore);
        Assert.Null(saved.LastBoard);
        Assert.Null(saved.LastHand);
        // The run is cleared and its score stored as -1, while the high score keeps the 100
        // reached.
        Assert.Equal(-1, saved.LastScore);
    }

    [Fact]
    public void RestartGivesAFreshRunWithRebuiltViews()
    {
        GameOver();

        var screen = Do("restart");

        Assert.Equal("screen: game", Line(screen, "screen"));
        Assert.Equal(EmptyBoard, Board(screen));
        // One child per tile of the 6 by 6 board, so the rebuilt board view holds nothing left
        // over from the first run.
        Assert.Equal(36, SceneBuilder.Board.childCount);
        Assert.Equal("score: 0  high score: 100", Line(screen, "score"));
        Assert.DoesNotContain("-", Line(screen, "hand"));
    }

    [Fact]
    public void PauseAndHomeShowTheirScreensOverTheGame()
    {
        Game(hand, "......", "......", "......", "......", "......", "......");

        Assert.Equal("screen: pause", Line(Do("pause"), "screen"));
        Assert.Contains("nothing to drag there", Do("drag 1 6 1"));
        Assert.Equal("screen: menu", Line(Do("home"), "screen"));
        Assert.Equal("screen: game", Line(Do("play"), "screen"));
    }

    [Fact]
    public void SoundOffSilencesEffectsAndSwapsSpritesUntilTurnedOn()
    {
        Start();

        var screen = Do("sound");
        Assert.Equal("sound: off", Line(screen, "sound"));
        Assert.DoesNotContain("sound: EXPLODE_3", Do("play"));
        Assert.All(SoundButtonImages(), image => Assert.Equal("off", image.sprite.name));

        screen = Do("sound");
        // Turning sound back on is itself heard, as PIECE_PICK.
        Assert.Contains("sound: PIECE_PICK", screen);
        Assert.Equal("sound: on", Line(screen, "sound"));
        Assert.All(SoundButtonImages(), image => Assert.Equal("on", image.sprite.name));
    }

    static Image[] SoundButtonImages() =>
        Host.SceneObjects.Where(gameObject => gameObject.GetComponent<SoundButton>() != null).Select(gameObject => gameObject.GetComponent<Image>()).ToArray();

    [Fact]
    public void SavedRunIsRestoredByANewScene()
    {
        Game(hand, "......", "......", "......", "......", "......", "......");
        var before = Do("drag 1 6 1");

        Do("pause");
        Do("home");
        // reset brings up a new scene, which must show the board, score, goal and hand from the
        // save, at the menu.
        var after = Do("reset");

        Assert.Equal("screen: menu", Line(after, "screen"));
        Assert.Equal(Board(before), Board(after));
        foreach (var line in new[] { "score", "goal", "hand" })
        {
            Assert.Equal(Line(before, line), Line(after, line));
        }
    }

    // Sent away mid-move, on the first move of a loaded run or on one after a settled move.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AKillMidMoveLeavesTheLastSettledRunSaved(bool settledMoveFirst)
    {
        Game(new[] { PieceOf(PieceType.Single, "A"), PieceOf(PieceType.Single, "B"), PieceOf(PieceType.Single, "C") },
            "......", "......", "......", "......", "......", "AA....");
        // Slot 2's B goes to the bottom right, a move that settles without an explosion before the
        // one cut short.
        if (settledMoveFirst) Do("drag 2 6 6");
        // The explosion's wait outlasts the command's frames, so the app is sent away mid-move.
        GenericSingletonMonoBehaviour<GameplayParameters>.Instance.explodeEvaluateDuration = 60f;
        // Slot 1's A at row 6, column 3 makes AAA with the two A at the left of the bottom row,
        // starting the 60-second explosion wait.
        Do("drag 1 6 3");
        Do("background");

        var saved = new PlayerData<ObdalorSavedData>().SavedData;
        // The save still holds the state before that move: the bottom left A is not cleared, slot
        // 1 still has its piece and the goal count stays at 5.
        Assert.False(saved.LastBoard.Tiles[5, 0].IsEmpty);
        Assert.NotNull(saved.LastHand.Pieces[0]);
        Assert.Equal(5, saved.LastGoal.Count);
    }

    [Fact]
    public void RateOpensTheStoreEscapeQuitsAndABackgroundIsReportedOnceAtTheNextStart()
    {
        Start();

        Assert.Contains("open url: https://play.google.com/store/apps/details?id=", Do("rate"));
        Do("background");
        // The backgrounded run's duration is sent at the next launch, and the launch after that
        // sends none.
        Assert.Contains("analytics: RUN:DURATION ", Relaunch());
        Assert.DoesNotContain("RUN:DURATION", Relaunch());
        Do("escape");
        Assert.True(Host.QuitRequested);
    }
}
