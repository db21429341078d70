using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The game's scene as the editor would hold it: the canvas, the screens, the prefabs, the
/// serialized fields as the Inspector sets them and blank placeholder art. The engine stand-in
/// runs it at launch and again when the scene is reloaded; it keeps the views the host reads.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// These are the names of the placeholder clips handed to AudioProducer2D, in this order.
    /// AudioSource prints the name of each clip it plays.
    /// </summary>
    static readonly string[] soundNames =
    {
        "BOARD_INITIALIZE", "GOAL_COMPLETED", "EXPLODE_3", "EXPLODE_3+", "GAME_OVER", "PIECE_PICK", "PIECE_PUT_ON_BOARD",
        "PIECE_RETURN_TO_HAND", "MINION_BLUE", "MINION_GREEN", "MINION_ORANGE", "MINION_RED", "MINION_PURPLE"
    };

    public static RectTransform Root, Board, Tutorial, TutorialPage1;
    public static RectTransform[] Slots, Overlays;
    public static Text[] ScoreTexts, HighScoreTexts;
    public static Text GoalCount;
    public static Image GoalImage, SoundImage;

    public static void Build()
    {
        var canvasObject = new GameObject("canvas");
        var canvas = canvasObject.AddComponent<Canvas>();
        // The canvas is screen-sized with its centre at the screen centre, so world positions are
        // screen pixels from the bottom-left corner. For example, a child at local (0, 800) sits
        // at (540, 1760).
        var root = Root = (RectTransform)canvasObject.transform;
        root.sizeDelta = new Vector2(Screen.width, Screen.height);
        root.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        new GameObject("event system").AddComponent<EventSystem>();

        // Screens are made in this order and later siblings lie above earlier ones. So the menu
        // covers the game screen, and GameHost.Screen reads the last active overlay as the top
        // one.
        var game = Overlay("game", root);
        var pause = Overlay("pause", root);
        var gameOver = Overlay("game over", root);
        Tutorial = Overlay("tutorial", root);
        var menu = Overlay("menu", root);
        // The game screen is left out because it is the base layer, reported as "game" when no
        // overlay is active.
        Overlays = new[] { menu, pause, gameOver, Tutorial };
        // Only the game screen and the menu start active.
        pause.gameObject.SetActive(false);
        gameOver.gameObject.SetActive(false);
        Tutorial.gameObject.SetActive(false);

        var board = Make("board", game, 0, 100, 0, 0);
        Board = (RectTransform)board.transform;
        var grid = board.AddComponent<GridLayoutGroup>();
        Set(board.AddComponent<BoardController>(), ("canvas", canvas), ("tileContainer", Board), ("tileContainerGridLayoutGroup", grid));
        var hand = Make("hand", game, 0, -600, 1080, 400);
        // There are three slots 330 pixels apart, left to right. This order gives the slot numbers
        // 1 to 3 used by drag commands.
        Slots = new[] { -330, 0, 330 }.Select(x => (RectTransform)Make("slot", hand.transform, x, 0, 300, 300).transform).ToArray();
        Set(hand.AddComponent<HandController>(), ("canvas", canvas), ("pieceContainers", Slots));
        var scorePanel = Make("score panel", game, 0, 800, 1000, 100);
        var score = Label("score", scorePanel.transform, -250, 0);
        var highScore = Label("high score", scorePanel.transform, 250, 0);
        Set(scorePanel.AddComponent<ScorePanel>(), ("scoreTextGO", score.gameObject), ("highScoreTextGO", highScore.gameObject));
        var goalPanel = Make("goal panel", game, 0, 600, 300, 100);
        GoalCount = Label("goal count", goalPanel.transform, -60, 0);
        GoalImage = Make("goal colour", goalPanel.transform, 90, 0, 90, 90).AddComponent<Image>();
        Set(goalPanel.AddComponent<GoalController>(), ("canvas", canvas), ("goalPanel", goalPanel.transform), ("countText", GoalCount), ("blockColorTypeImage", GoalImage));
        Button<PauseButton>(game, -420, 880);
        // This is the in-game sound button's image, whose sprite name the printed screen shows.
        SoundImage = Button<SoundButton>(game, 420, 880);

        Button<PlayButton>(menu, 0, 300);
        Button<TutorialButton>(menu, 0, 100);
        var menuSound = Button<SoundButton>(menu, 0, -100);
        Button<RateButton>(menu, 0, -300);
        Button<ResetButton>(menu, 0, -500);

        Button<PlayButton>(pause, 0, 200);
        Button<HomeButton>(pause, 0, 0);
        Button<RestartButton>(pause, 0, -200);

        var gameOverScore = Label("score", gameOver, -250, 400);
        var gameOverHighScore = Label("high score", gameOver, 250, 400);
        Button<RestartButton>(gameOver, 0, 0);
        Button<HomeButton>(gameOver, 0, -200);
        // Index 0 is the game screen's text and index 1 the game-over screen's, matching the index
        // GameHost.Screen picks.
        ScoreTexts = new[] { score, gameOverScore };
        HighScoreTexts = new[] { highScore, gameOverHighScore };

        var page1 = Make("page 1", Tutorial, 0, 200, 900, 1000);
        page1.AddComponent<Image>();
        TutorialPage1 = (RectTransform)page1.transform;
        var page2 = Make("page 2", Tutorial, 0, 200, 900, 1000);
        page2.AddComponent<Image>();
        // Next and done sit at the same spot, so a tap reaches only whichever of them is topmost
        // there.
        var next = Button<TutorialNextButton>(Tutorial, 0, -600).gameObject;
        var done = Button<TutorialDoneButton>(Tutorial, 0, -600).gameObject;

        var managers = new GameObject("managers");
        managers.AddComponent<GameController>();
        Set(managers.AddComponent<ScreenController>(), ("menuScreen", menu), ("gameScreen", game), ("pauseScreen", pause), ("gameOverScreen", gameOver), ("tutorialScreen", Tutorial));
        Set(managers.AddComponent<TutorialController>(), ("tutorialImage01GO", page1), ("tutorialImage02GO", page2), ("nextButtonGO", next), ("doneButtonGO", done));
        Set(managers.AddComponent<SoundButtonController>(), ("soundButtons", new[] { SoundImage, menuSound }));
        Set(managers.AddComponent<ScoreTextController>(), ("scoreTexts", ScoreTexts));
        Set(managers.AddComponent<HighScoreTextController>(), ("highScoreTexts", HighScoreTexts));
        managers.AddComponent<FacebookManager>();

        var parameters = managers.AddComponent<GameplayParameters>();
        // Every piece shape gets the same weight.
        parameters.singlePieceWeight = parameters.doubleVerticalPieceWeight = parameters.doubleHorizontalPieceWeight = 1f;
        parameters.tripleVerticalPieceWeight = parameters.tripleHorizontalPieceWeight = 1f;
        parameters.tripleL1PieceWeight = parameters.tripleL2PieceWeight = parameters.tripleL3PieceWeight = parameters.tripleL4PieceWeight = 1f;
        parameters.quadrupleFatPieceWeight = 1f;
        parameters.boardSize = 6;
        // handSize matches the three slots made above.
        parameters.handSize = 3;
        parameters.blockColorTypeSize = 3;
        // Gravity and explosion steps take 0.1 s each, short against a command's five seconds of
        // frames.
        parameters.gravityEvaluateDuration = 0.1f;
        parameters.explodeEvaluateDuration = 0.1f;
        parameters.goal5Points = 50;
        parameters.goal10Points = 100;
        parameters.goal15Points = 150;
        var sceneParameters = managers.AddComponent<SceneParameters>();

        var assets = managers.AddComponent<AssetReferences>();
        assets.blockColorTypeA = new Sprite("A");
        assets.blockColorTypeB = new Sprite("B");
        assets.blockColorTypeC = new Sprite("C");
        assets.blockColorTypeD = new Sprite("D");
        assets.blockColorTypeE = new Sprite("E");
        // Both sound buttons start with the very sprite set as soundButtonOn.
        assets.soundButtonOn = SoundImage.sprite = menuSound.sprite = new Sprite("on");
        assets.soundButtonOff = new Sprite("off");
        assets.minionTypeA = new RuntimeAnimatorController("A");
        assets.minionTypeB = new RuntimeAnimatorController("B");
        assets.minionTypeC = new RuntimeAnimatorController("C");
        assets.minionTypeD = new RuntimeAnimatorController("D");
        assets.minionTypeE = new RuntimeAnimatorController("E");

        var prefabs = managers.AddComponent<PrefabReferences>();
        var tile = Prefab(new GameObject("tile"));
        tile.AddComponent<Image>();
        Set(tile.AddComponent<TileController>(), ("rectTransform", tile.transform));
        prefabs.tilePrefab = tile;
        prefabs.blockPrefab = Prefab(Block());
        // This is the tile size in pixels as SceneParameters holds it. The blocks of a piece are
        // laid out this far apart.
        int step = sceneParameters.tileSizeByPixels;
        // Each shape object is made only to read its type, size and block directions. The size
        // passed matches its block array.
        prefabs.singlePiecePrefab = Piece(new SinglePiece(new Block[1], 1), step);
        prefabs.doubleVerticalPiecePrefab = Piece(new DoubleVerticalPiece(new Block[2], 2), step);
        prefabs.doubleHorizontalPiecePrefab = Piece(new DoubleHorizontalPiece(new Block[2], 2), step);
        prefabs.tripleVerticalPiecePrefab = Piece(new TripleVerticalPiece(new Block[3], 3), step);
        prefabs.tripleHorizontalPiecePrefab = Piece(new TripleHorizontalPiece(new Block[3], 3), step);
        prefabs.tripleL1PiecePrefab = Piece(new TripleL1Piece(new Block[3], 3), step);
        prefabs.tripleL2PiecePrefab = Piece(new TripleL2Piece(new Block[3], 3), step);
        prefabs.tripleL3PiecePrefab = Piece(new TripleL3Piece(new Block[3], 3), step);
        prefabs.tripleL4PiecePrefab = Piece(new TripleL4Piece(new Block[3], 3), step);
        prefabs.quadrupleFatPiecePrefab = Piece(new QuadrupleFatPiece(new Block[4], 4), step);
        var floatingText = Prefab(new GameObject("floating text"));
        Set(floatingText.AddComponent<FloatingTextController>(), ("text", Label("text", floatingText.transform, 0, 0)));
        prefabs.floatingTextPrefab = floatingText;

        var audioSource = managers.AddComponent<AudioSource>();
        Set(managers.AddComponent<AudioProducer2D>(), ("sfxAudioSource", audioSource), ("sfxClips", soundNames.Select(name => new AudioClip(name)).ToArray()));
        managers.AddComponent<TimerUtility>();
    }

    // A screen covers the canvas with a blank image, so that it stops touches to what lies under it.
    static RectTransform Overlay(string name, Transform canvas)
    {
        var overlay = Make(name, canvas, 0, 0, Screen.width, Screen.height);
        overlay.AddComponent<Image>();
        return (RectTransform)overlay.transform;
    }

    static GameObject Make(string name, Transform parent, float x, float y, float width, float height)
    {
        var gameObject = new GameObject(name);
        var rectTransform = (RectTransform)gameObject.transform;
        rectTransform.SetParent(parent, false);
        rectTransform.localPosition = new Vector3(x, y, 0);
        rectTransform.sizeDelta = new Vector2(width, height);
        return gameObject;
    }

    static Text Label(string name, Transform parent, float x, float y) => Make(name, parent, x, y, 200, 100).AddComponent<Text>();

    static Image Button<T>(Transform parent, float x, float y) where T : Component
    {
        var button = Make(typeof(T).Name, parent, x, y, 400, 150);
        button.AddComponent<T>();
        return button.AddComponent<Image>();
    }

    static GameObject Prefab(GameObject gameObject)
    {
        // The host registers the object as a prefab: a template to instantiate rather than part of
        // the running scene.
        Host.MakePrefab(gameObject);
        return gameObject;
    }

    static GameObject Block()
    {
        var block = new GameObject("block");
        Set(block.AddComponent<BlockController>(), ("rectTransform", block.transform), ("image", block.AddComponent<Image>()), ("animator", block.AddComponent<Animator>()));
        return block;
    }

    // The piece's blocks are laid out along the shape's steps, one tile apart, the first at its origin.
    static GameObject Piece(Piece shape, float step)
    {
        // The piece becomes a prefab first, and its blocks are parented under it afterwards.
        var piece = Prefab(new GameObject(shape.PieceType.ToString()));
        var blocks = new BlockController[shape.Size];
        var position = Vector3.zero;
        for (var i = 0; i < shape.Size; i++)
        {
            var block = Block();
            block.transform.SetParent(piece.transform, false);
            block.transform.localPosition = position;
            blocks[i] = block.GetComponent<BlockController>();
            // The direction read after block i gives the step to block i + 1, so the last one is
            // not used. Two East steps with step 100 put blocks at x 0, 100 and 200. North is up.
            var direction = shape.GetDirectionOfNextBlockByIndex(i);
            position += new Vector3(direction == Direction.East ? step : direction == Direction.West ? -step : 0,
                direction == Direction.North ? step : direction == Direction.South ? -step : 0, 0);
        }
        Set(piece.AddComponent<PieceController>(), ("rectTransform", piece.transform), ("blockControllers", blocks));
        return piece;
    }

    // Sets serialized fields, private or public, as the Inspector would.
    static void Set(Component component, params (string field, object value)[] fields)
    {
        foreach (var (field, value) in fields)
        {
            // Public fields of base types are found, but private ones are not. A name that matches
            // no field makes GetField return null and SetValue throw NullReferenceException. A
            // value of the wrong type throws ArgumentException.
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
    }
}
