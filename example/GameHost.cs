using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the game that the stand-in leaves to its host: it loads the scene, runs the
/// frames, turns typed commands into taps, drags, keys and pauses, and prints what the screen shows.
/// </summary>
public static class GameHost
{
    /// <summary>
    /// At 1/60 s per frame, one command runs about 5 / (1/60) = 300 frames.
    /// </summary>
    const float FrameSeconds = 1f / 60f;
    const float CommandSeconds = 5f;

    static readonly Dictionary<string, Func<bool>> buttons = new Dictionary<string, Func<bool>>
    {
        ["play"] = () => Tap<PlayButton>(button => button.OnPlayButtonClicked()),
        ["tutorial"] = () => Tap<TutorialButton>(button => button.OnTutorialButtonClicked()),
        ["next"] = () => Tap<TutorialNextButton>(button => button.OnTutorialNextButtonClicked()),
        ["done"] = () => Tap<TutorialDoneButton>(button => button.OnTutorialDoneButtonClicked()),
        ["pause"] = () => Tap<PauseButton>(button => button.OnPauseButtonClicked()),
        ["home"] = () => Tap<HomeButton>(button => button.OnHomeButtonClicked()),
        ["restart"] = () => Tap<RestartButton>(button => button.OnRestartButtonClicked()),
        ["sound"] = () => Tap<SoundButton>(button => button.OnSoundButtonClicked()),
        ["rate"] = () => Tap<RateButton>(button => button.OnRateButtonClicked()),
        ["reset"] = () => Tap<ResetButton>(button => button.OnResetButtonClicked()),
    };

    public const string Commands = "commands: play, tutorial, next, done, pause, home, restart, sound, rate, reset, drag SLOT ROW COLUMN, escape, background, foreground, quit";

    public static void Launch()
    {
        Host.RegisterScene((int)SceneName.MAIN, SceneBuilder.Build);
        SceneManager.LoadScene((int)SceneName.MAIN);
        Run();
    }

    // Runs frames until the command's cascade, tweens and timers are over.
    public static void Run()
    {
        // The number of frames is fixed, not cut short when the game goes idle. A quit request
        // ends the run before the next frame.
        for (var time = 0f; time < CommandSeconds && !Host.QuitRequested; time += FrameSeconds)
        {
            Host.RunFrame(FrameSeconds);
        }
    }

    public static void Execute(string line)
    {
        // Runs of spaces give no empty words, so "drag  1  2 3" still has four. A blank line gives
        // an empty command and prints the command list.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var command = words.Length > 0 ? words[0].ToLowerInvariant() : "";
        // A button word followed by anything else falls through to the command list.
        if (buttons.TryGetValue(command, out var tap) && words.Length == 1)
        {
            if (!tap()) Console.WriteLine("no " + command + " button on screen");
        }
        else if (command == "drag" && words.Length == 4 && int.TryParse(words[1], out var slot) && int.TryParse(words[2], out var row) && int.TryParse(words[3], out var column))
        {
            if (!Drag(slot, row, column)) Console.WriteLine("nothing to drag there");
        }
        else if (command == "escape") Host.PressKey(KeyCode.Escape);
        else if (command == "background" || command == "foreground") Host.PauseApplication(command == "background");
        else if (command == "quit") Application.Quit();
        else Console.WriteLine(Commands);
        // Every line, even an unknown one, is followed by the same run of frames, so the next
        // printed screen shows the settled state.
        Run();
    }

    // A tap lands on the button only where it is topmost: an overlay stops it.
    static bool Tap<T>(Action<T> click) where T : Component
    {
        // Buttons are tried in scene order, and the first one topmost at its own centre is
        // clicked. This is how the menu's play button and the pause screen's are told apart.
        foreach (var button in Host.SceneObjects.Select(gameObject => gameObject.GetComponent<T>()).Where(button => button != null))
        {
            if (IsTopmostAt(button.transform, button.transform.position))
            {
                click(button);
                return true;
            }
        }
        return false;
    }

    // Presses on the slot's piece and, when the piece is what the press hits, drags it until its
    // first block is over the centre of that board cell, and lets go.
    static bool Drag(int slot, int row, int column)
    {
        // Slots count from 1. A slot out of range or holding no piece gives false.
        var piece = slot >= 1 && slot <= SceneBuilder.Slots.Length ? PieceIn(SceneBuilder.Slots[slot - 1]) : null;
        if (piece == null) return false;
        var firstBlock = piece.transform.GetChild(0);
        Vector2 press = firstBlock.position;
        if (!IsTopmostAt(piece.transform, press)) return false;

        var eventData = new PointerEventData(EventSystem.current) { position = press };
        piece.OnBeginDrag(eventData);
        piece.OnDrag(eventData);
        // This is how far the first block sits from the pointer once the piece is picked up.
        // Moving the pointer to the target minus this puts the first block, not the pointer, on
        // the cell.
        Vector2 offset = firstBlock.position - (Vector3)press;
        var cell = SceneBuilder.Board.GetComponent<GridLayoutGroup>().cellSize;
        var size = SceneBuilder.Board.sizeDelta;
        // Rows count down from the top edge and columns right from the left edge, both from 1.
        // With a 600-pixel board and 100-pixel cells, column 1 lies at -300 + 0.5 * 100 = -250
        // from the board centre.
        Vector2 target = SceneBuilder.Board.position + new Vector3(-size.x / 2 + (column - 0.5f) * cell.x, size.y / 2 - (row - 0.5f) * cell.y, 0);
        eventData.position = target - offset;
        piece.OnDrag(eventData);
        piece.OnDrag(eventData);
        piece.OnEndDrag(eventData);
        return true;
    }

    static bool IsTopmostAt(Transform owner, Vector2 point)
    {
        var hits = new List<RaycastResult>();
        EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = point }, hits);
        // Only the first hit counts, taken as the topmost. Walking up its parents lets a hit on a
        // child, such as a block, count for the owner.
        for (var hit = hits.Count > 0 ? hits[0].gameObject.transform : null; hit != null; hit = hit.parent)
        {
            if (hit == owner) return true;
        }
        return false;
    }

    static PieceController PieceIn(Transform slot)
    {
        for (var i = 0; i < slot.childCount; i++)
        {
            // The pattern tests for C# null and the second test uses the engine's equality, so a
            // destroyed piece still in the slot is skipped.
            if (slot.GetChild(i).GetComponent<PieceController>() is PieceController piece && piece != null) return piece;
        }
        return null;
    }

    // What the views show: the overlay on top, the texts, the tile and piece views, the sound sprite.
    public static string Screen()
    {
        var top = "game";
        for (var i = 0; i < SceneBuilder.Root.childCount; i++)
        {
            var child = SceneBuilder.Root.GetChild(i);
            // Later siblings lie above earlier ones, so the last active overlay is the one
            // reported.
            if (SceneBuilder.Overlays.Contains(child) && child.gameObject.activeSelf)
            {
                top = child != SceneBuilder.Tutorial ? child.gameObject.name : SceneBuilder.TutorialPage1.gameObject.activeSelf ? "tutorial 1" : "tutorial 2";
            }
        }
        // Index 1 holds the game-over screen's texts, index 0 the game screen's.
        var shown = top == "game over" ? 1 : 0;
        var screen = new StringBuilder();
        screen.AppendLine("screen: " + top);
        screen.AppendLine("score: " + Shown(SceneBuilder.ScoreTexts[shown]) + "  high score: " + Shown(SceneBuilder.HighScoreTexts[shown]));
        screen.AppendLine("goal: " + Shown(SceneBuilder.GoalCount) + " " + SceneBuilder.GoalImage.sprite?.name);
        screen.AppendLine("board:");
        // A 600-pixel board with 100-pixel cells gives 6, so a line break follows every sixth
        // tile.
        var columns = (int)(SceneBuilder.Board.sizeDelta.x / SceneBuilder.Board.GetComponent<GridLayoutGroup>().cellSize.x);
        for (var i = 0; i < SceneBuilder.Board.childCount; i++)
        {
            // A block view whose x scale is not positive counts as hidden. A tile left with none
            // prints ".".
            var block = Blocks(SceneBuilder.Board.GetChild(i)).FirstOrDefault(view => view.transform.localScale.x > 0);
            screen.Append(block != null ? block.sprite.name : ".").Append((i + 1) % columns == 0 ? "\n" : " ");
        }
        screen.AppendLine("hand: " + string.Join(" | ", SceneBuilder.Slots.Select(slot => PieceIn(slot) is PieceController piece
            ? piece.gameObject.name + " " + string.Concat(Blocks(piece.transform).Select(view => view.sprite.name))
            : "-")));
        screen.AppendLine("sound: " + SceneBuilder.SoundImage.sprite.name);
        return screen.ToString();
    }

    static string Shown(Text text) => text.gameObject.activeInHierarchy ? text.text : "-";

    static IEnumerable<Image> Blocks(Transform parent)
    {
        for (var i = 0; i < parent.childCount; i++)
        {
            if (parent.GetChild(i).GetComponent<BlockController>() != null) yield return parent.GetChild(i).GetComponent<Image>();
        }
    }
}
