/*
 * Runs one game session. StartGame restores the colors, board, hand, score and goal from the saved
 * player data, or builds them fresh, and each piece put on a tile starts the EvaluateBoard
 * coroutine. That coroutine alternates gravity and explosion passes and updates the goal and
 * score. At the end it either saves the settled state and re-enables input, or clears the save and
 * calls FinishGame. State reaches the views only through GameplayEventManager and
 * SceneEventManager events. Saved data lives in the PlayerData singleton and is written with Save
 * after each change, while analytics helpers send counters and milestone events along the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Chosen once per run and read by InitializeHand, InitializeGoal and the refill in
    /// OnPiecePutOnTile, so every piece and goal in a run uses these colors.
    /// </summary>
    BlockColorType[] allowedBlockColorTypes;

    Board board;

    Hand hand;

    /// <summary>
    /// Restored from LastScore, where -1 means there is no saved run.
    /// </summary>
    int score;

    Goal goal;

    /// <summary>
    /// Holds Time.time at the latest StartGame. It is used for both the duration sent at game over
    /// and the one saved on pause.
    /// </summary>
    float runStartTime;	

    void OnEnable()
    {
        // These subscriptions are paired with the removals in OnDisable, so a disabled controller
        // gets no restart or placement events.
        SceneEventManager.OnRestartButtonClicked += OnRestartButtonClicked;
        GameplayEventManager.OnPiecePutOnTile += OnPiecePutOnTile;
    }

    void OnDisable()
    {
        SceneEventManager.OnRestartButtonClicked -= OnRestartButtonClicked;
        GameplayEventManager.OnPiecePutOnTile -= OnPiecePutOnTile;
    }

    /// <summary>
    /// After StartGame, any duration left by a pause is sent and cleared so it is reported only
    /// once.
    /// </summary>
    void Start()
    {
        StartGame();

        float lastRunDuration = GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastRunDuration;
        if (lastRunDuration > 0f)
        {
            SendRunDurationAnalytics(lastRunDuration);
            GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastRunDuration = 0f;
            GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.Save();
        }

        AnalyticsEventManager.SendEvent("RUN:LAUNCH");
    }

    void OnApplicationPause(bool isPause)
    {
        // Pausing stores the elapsed run time and resuming clears it. So only a run whose app
        // never resumes leaves a nonzero LastRunDuration for Start to report on the next launch.
        if (isPause == true)
        {
            GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastRunDuration = Time.time - runStartTime;
            GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.Save();
        }
        else
        {
            GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastRunDuration = 0f;
            GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.Save();
        }
    }

    void Update()
    {
        // Unity also reports the Android back button as Escape.
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Application.Quit();
        }
    }

    void OnRestartButtonClicked()
    {
        // The save is cleared first so that the null checks in StartGame build a new board, hand
        // and goal with score 0, instead of reloading the old run.
        DeletePersistedGameState();
        SceneEventManager.TriggerSceneCleaned();
        StartGame();
        AnalyticsEventManager.SendEvent("RUN:REPLAY");
    }

    void OnPiecePutOnTile(Piece piece, Tile tile)
    {
        // The placed piece leaves the hand before the refill check, so the check sees the reduced
        // hand.
        hand.RemovePiece(piece);
        if (GameplayRuleChecker.IsFetchNewPiecesOnHandLegal(hand) == true)
        {
            hand.FetchNewPieces(allowedBlockColorTypes);
            GameplayEventManager.TriggerNewPiecesFetchedOnHand(hand);
        }
        // Evaluation runs as a coroutine so gravity and explosions can wait between passes.
        StartCoroutine(EvaluateBoard());
    }

    IEnumerator StartGameCoroutine(float delay)
    {
        // Waits delay seconds of scaled time before starting a game.
        yield return new WaitForSeconds(delay);
        StartGame();
    }
     
    void StartGame()
    {
        // Resuming a saved run also resets this clock, so run duration counts from this launch,
        // not from the run's first start.
        runStartTime = Time.time;

        AnalyticsEventManager.StartTimedEvent("RUN:TIMED:DURATION");

        // Colors come first because InitializeHand and InitializeGoal both draw from
        // allowedBlockColorTypes.
        if (GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastAllowedBlockColorTypes == null)
        {
            InitializeAllowedBlockColorTypes();
        }
        else
        {
            LoadAllowedBlockColorTypes();
        }
 
        if (GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastBoard == null)
        {
            InitializeBoard();
        }
        else
        {
            LoadBoard();
        }

        if (GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastHand == null)
        {
            InitializeHand();
        }
        else
        {
            LoadHand();
        }

        // -1 marks a cleared save (see DeletePersistedGameState), while 0 is a valid saved score.
        if (GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastScore == -1)
        {
            score = 0;
        }
        else
        {
            score = GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastScore;
        }

        if (GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastGoal == null)
        {
            InitializeGoal();
        }
        else
        {
            LoadGoal();
        }

        int highScore = GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.HighScore;

        GameplayEventManager.TriggerScoreUpdated(score);
        GameplayEventManager.TriggerHighScoreUpdated(highScore);
        GameplayEventManager.TriggerGameStarted();

        // RunCount rises on every StartGame, including one that resumes a save.
        // CheckSendRunAnalytics reads the new value.
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.RunCount++;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.Save();

        CheckSendRunAnalytics();
    }

    void FinishGame()
    {
        float runEndTime = Time.time;

        // Time.time is in seconds, so the duration sent is the seconds since StartGame.
        SendRunDurationAnalytics(runEndTime - runStartTime);

        AnalyticsEventManager.EndTimedEvent("RUN:TIMED:DURATION");

        GameplayEventManager.TriggerGameFinished();

        AdsEventManager.TriggerInterstitialShow();

        // Only a strictly higher score replaces the high score, and only then is a score bucket
        // sent.
        if (score > GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.HighScore)
        {
            GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.HighScore = score;
            CheckSendScoreAnalytics(score);
        }

        // The count is raised and saved before CheckSendGameOverAnalytics reads it.
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.GameOverCount++;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.Save();

        GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("GAME_OVER");

        CheckSendGameOverAnalytics();
    }

    void InitializeAllowedBlockColorTypes()
    {
        // Fills blockColorTypeSize slots with distinct colors by rejection. A draw that equals an
        // earlier slot decrements i, so the loop's i++ redraws the same slot. Earlier slots are
        // already distinct, so at most one j matches. This needs blockColorTypeSize to be no
        // larger than the number of distinct values the draw can return, or the retries never end.
        allowedBlockColorTypes = new BlockColorType[GenericSingletonMonoBehaviour<GameplayParameters>.Instance.blockColorTypeSize];
        for (int i = 0; i < GenericSingletonMonoBehaviour<GameplayParameters>.Instance.blockColorTypeSize; i++)
        {
            allowedBlockColorTypes[i] = EnumUtility.GetRandomEnum<BlockColorType>();
            for (int j = 0; j < i; j++)
            {
                if (i != j && allowedBlockColorTypes[i] == allowedBlockColorTypes[j])
                {
                    i--;
                }
            }
        }
    }

    void LoadAllowedBlockColorTypes()
    {
        allowedBlockColorTypes = GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastAllowedBlockColorTypes;
    }

    void InitializeBoard()
    {
        board = BoardFactory.GenerateBoardBySize(GenericSingletonMonoBehaviour<GameplayParameters>.Instance.boardSize);
        // Both the fresh and loaded paths raise TriggerBoardInitialized, so the views build from
        // whichever board was chosen.
        GameplayEventManager.TriggerBoardInitialized(board);
        GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("BOARD_INITIALIZE");
    }

    void LoadBoard()
    {
        // Copy gives the run its own board, so moves change nothing in SavedData until
        // PersistGameState writes a new copy.
        board = Copy(GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastBoard);
        GameplayEventManager.TriggerBoardInitialized(board);
        GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("BOARD_INITIALIZE");
    }

    void InitializeHand()
    {
        // Each of the handSize slots gets an independent random piece from the allowed colors.
        // Input is enabled only after the hand is announced.
        Piece[] piecesOnHand = new Piece[GenericSingletonMonoBehaviour<GameplayParameters>.Instance.handSize];
        for (int i = 0; i < GenericSingletonMonoBehaviour<GameplayParameters>.Instance.handSize; i++)
        {
            piecesOnHand[i] = PieceFactory.GenerateRandomPiece(allowedBlockColorTypes);
        }
        hand = new Hand(GenericSingletonMonoBehaviour<GameplayParameters>.Instance.handSize, piecesOnHand);
        GameplayEventManager.TriggerHandInitialized(hand);
        SceneEventManager.TriggerInputEnabled();
    }

    void LoadHand()
    {
        hand = Copy(GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastHand);
        GameplayEventManager.TriggerHandInitialized(hand);
        SceneEventManager.TriggerInputEnabled();
    }

    void InitializeGoal()
    {
        // Random.Range with int bounds excludes the maximum. So the index covers the whole array,
        // and randomVal is 0, 1 or 2, mapping to a goal of 5, 10 or 15 blocks. The defaults set
        // here are therefore always overwritten.
        BlockColorType blockColorType = allowedBlockColorTypes[UnityEngine.Random.Range(0, allowedBlockColorTypes.Length)];
        int randomVal = UnityEngine.Random.Range(0, 3);
        GoalType goalType = GoalType.Five;
        int goalCount = 0;
        if (randomVal == 0)
        {
            goalType = GoalType.Five;
            goalCount = 5;
        }
        else if (randomVal == 1)
        {
            goalType = GoalType.Ten;
            goalCount = 10;
        }
        else if (randomVal == 2)
        {
            goalType = GoalType.Fifteen;
            goalCount = 15;
        }
        goal = new Goal(blockColorType, goalType, goalCount);
        GameplayEventManager.TriggerGoalUpdated(goal);
    }

    void LoadGoal()
    {
        // Copied for the same reason as in LoadBoard.
        goal = Copy(GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastGoal);
        GameplayEventManager.TriggerGoalUpdated(goal);
    }

    IEnumerator EvaluateBoard()
    {
        bool isCascading = true;
        // cascadeCount starts at 1 and rises after each explosion pass, multiplying that pass's
        // score.
        int cascadeCount = 1;

        // Input stays off for the whole evaluation and is turned back on only if the game can
        // continue.
        SceneEventManager.TriggerInputDisabled();

        while (isCascading == true)
        {
            // Gravity is checked on every pass, so blocks fall into the gaps an explosion left
            // before the next explosion check.
            if (GameplayRuleChecker.IsGravityEffectLegal(board) == true)
            {
                HandleGravityEffect();
                yield return new WaitForSeconds(GenericSingletonMonoBehaviour<GameplayParameters>.Instance.gravityEvaluateDuration);
            }

            if (GameplayRuleChecker.IsExplodeEffectLegal(board) == true)
            {
                int goalDecrementValue = 0;
                List<Tile> explodedTiles = board.GetTilesToExplode();
                foreach (Tile explodedTile in explodedTiles)
                {
                    // Each tile's color is checked against the goal before ExplodeBlock is called
                    // on it.
                    if (explodedTile.Block.BlockColorType == goal.BlockColorType)
                    {
                        goalDecrementValue++;
                    }
                    explodedTile.ExplodeBlock();
                    GameplayEventManager.TriggerBlockOnTileExploded(explodedTile);
                }
                // The count can go below zero. The excess is not carried over, because a completed
                // goal is replaced by InitializeGoal.
                goal.Count -= goalDecrementValue;

                GameplayEventManager.TriggerGoalUpdated(goal);

                if (goal.Count <= 0)
                {
                    int goalScore = 0;

                    // A GoalType without a case adds 0 points.
                    switch (goal.GoalType)
                    {
                        case GoalType.Five:
                            goalScore = GenericSingletonMonoBehaviour<GameplayParameters>.Instance.goal5Points;
                            break;
                        case GoalType.Ten:
                            goalScore = GenericSingletonMonoBehaviour<GameplayParameters>.Instance.goal10Points;
                            break;
                        case GoalType.Fifteen:
                            goalScore = GenericSingletonMonoBehaviour<GameplayParameters>.Instance.goal15Points;
                            break;
                    }

                    score += goalScore;

                    GameplayEventManager.TriggerScoreUpdated(score);
                    GameplayEventManager.TriggerGoalCompleted(goal);
                    GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("GOAL_COMPLETED");
                    // InitializeGoal announces the new goal itself.
                    InitializeGoal();

                    SendGoalCompletedAnalytics();
                }

                int explodedBlocksCount = explodedTiles.Count;
                // Each block is worth 10 plus 5 for every block beyond 3; that value is multiplied
                // by the block count and by cascadeCount. For example, 3 blocks on the first pass
                // give 10*3*1 = 30, and 4 blocks on the second pass give 15*4*2 = 120. Goal points
                // are added separately above.
                score += (((10 + ((explodedBlocksCount - 3) * 5)) * explodedBlocksCount) * cascadeCount);

                GameplayEventManager.TriggerScoreUpdated(score);

                cascadeCount++;

                // Fewer than 3 exploded blocks play no sound.
                if (explodedBlocksCount == 3)
                {
                    GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("EXPLODE_3");
                }
                else if (explodedBlocksCount > 3)
                {
                    GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("EXPLODE_3+");
                }

                // cascadeCount has already been incremented here, so the first pass passes 2 and
                // sends no cascade event. The second pass in one move passes 3, which sends
                // CASCADE with 2 and CASCADE:2:TIMES.
                CheckSendCascadeAnalytics(cascadeCount);
                CheckSendExplodedBlocksAnalytics(explodedBlocksCount);
 
                yield return new WaitForSeconds(GenericSingletonMonoBehaviour<GameplayParameters>.Instance.explodeEvaluateDuration);
            }
            else
            {
                // A pass with no explosion ends the loop, even if gravity just ran.
                isCascading = false;
            }
        }

        // The state is saved only once the board has settled. A finished game clears the save so
        // the next launch starts fresh.
        if (GameplayRuleChecker.IsContinueGameLegal(board, hand) == true)
        {
            SceneEventManager.TriggerInputEnabled();
            PersistGameState();
        }
        else
        {
            DeletePersistedGameState();
            FinishGame();  
        }
    }

    void HandleGravityEffect()
    {
        // Walks the first index from Size - 1 down to 0 and the second index across each row,
        // skipping empty tiles.
        for (int i = board.Size - 1; i >= 0; i--)
        {
            for (int j = 0; j < board.Size; j++)
            {
                Tile tile = board.Tiles[i, j];
                if (tile.IsEmpty == true)
                {
                    continue;
                }
                else
                {
                    Tile tileAfterGravity = board.GetSouthernmostTargetTile(tile);
                    // A block whose target is its own tile stays put.
                    if (tile != tileAfterGravity)
                    {
                        // The distance is in tiles. For example, a block at X 2 landing at X 5
                        // moves 3 tiles south.
                        int tileCount = tileAfterGravity.X - tile.X;
                        // tile.Block is read for the target and for the event before RemoveBlock
                        // clears the source.
                        tileAfterGravity.PutBlock(tile.Block);
                        GameplayEventManager.TriggerTileBlockAppeared(tileAfterGravity, tile.Block);
                        tile.RemoveBlock();
                        GameplayEventManager.TriggerTileMovedToDirectionByTileCount(tile, Direction.South, tileCount);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores copies of the board, hand and goal, then writes them with Save; as the saved data
    /// shares no object with the live run, a save made mid-move still holds this settled state.
    /// </summary>
    void PersistGameState()
    {
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastAllowedBlockColorTypes = allowedBlockColorTypes;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastBoard = Copy(board);
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastHand = Copy(hand);
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastScore = score;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastGoal = Copy(goal);
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.Save();
    }

    void DeletePersistedGameState()
    {
        // Nulls and -1 are the markers StartGame checks to build fresh state, and Save writes them
        // at once.
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastAllowedBlockColorTypes = null;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastBoard = null;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastHand = null;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastScore = -1;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.LastGoal = null;
        GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.Save();
    }

    static T Copy<T>(T original)
    {
        // Makes a deep copy by serializing the whole object graph to memory and reading it back.
        // Every type in the graph must be serializable, or BinaryFormatter throws a
        // SerializationException.
        using (MemoryStream stream = new MemoryStream())
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(stream, original);
            // Rewinds so that Deserialize reads from the start of what was just written.
            stream.Position = 0;
            return (T)formatter.Deserialize(stream);
        }
    }

    void CheckSendCascadeAnalytics(int cascadeCount)
    {       
        // Callers pass cascadeCount after its increment, so the sent value cascadeCount - 1 is the
        // number of explosion passes so far. The named events cover 2 to 6 passes.
        if (cascadeCount > 2)
        {
            AnalyticsEventManager.SendEvent("CASCADE", cascadeCount - 1);
        }

        if (cascadeCount == 3)
        {
            AnalyticsEventManager.SendEvent("CASCADE:2:TIMES");
        }
        else if (cascadeCount == 4)
        {
            AnalyticsEventManager.SendEvent("CASCADE:3:TIMES");
        }
        else if (cascadeCount == 5)
        {
            AnalyticsEventManager.SendEvent("CASCADE:4:TIMES");
        }
        else if (cascadeCount == 6)
        {
            AnalyticsEventManager.SendEvent("CASCADE:5:TIMES");
        }
        else if (cascadeCount == 7)
        {
            AnalyticsEventManager.SendEvent("CASCADE:6:TIMES");
        }
    }

    void CheckSendExplodedBlocksAnalytics(int explodedBlocksCount)
    {       
        // Every explosion sends its block count, but only counts 3 to 10 also get a named event.
        AnalyticsEventManager.SendEvent("EXPLODE", explodedBlocksCount);

        if (explodedBlocksCount == 3)
        {
            AnalyticsEventManager.SendEvent("EXPLODE:3:PIECES");
        }
        else if (explodedBlocksCount == 4)
        {
            AnalyticsEventManager.SendEvent("EXPLODE:4:PIECES");
        }
        else if (explodedBlocksCount == 5)
        {
            AnalyticsEventManager.SendEvent("EXPLODE:5:PIECES");
        }
        else if (explodedBlocksCount == 6)
        {
            AnalyticsEventManager.SendEvent("EXPLODE:6:PIECES");
        }
        else if (explodedBlocksCount == 7)
        {
            AnalyticsEventManager.SendEvent("EXPLODE:7:PIECES");
        }
        else if (explodedBlocksCount == 8)
        {
            AnalyticsEventManager.SendEvent("EXPLODE:8:PIECES");
        }
        else if (explodedBlocksCount == 9)
        {
            AnalyticsEventManager.SendEvent("EXPLODE:9:PIECES");
        }
        else if (explodedBlocksCount == 10)
        {
            AnalyticsEventManager.SendEvent("EXPLODE:10:PIECES");
        }
    }

    void CheckSendScoreAnalytics(int score)
    {
        // The RunCount at the time of the new high score is sent with its bucket.
        int runCount = GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.RunCount;

        // The buckets are half-open ranges. For example, 2750 sends HIGHSCORE:2000, and scores
        // under 500 send nothing.
        if (score >= 500 && score < 1000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:500", runCount);
        }
        else if (score >= 1000 && score < 2000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:1000", runCount);
        }
        else if (score >= 2000 && score < 3000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:2000", runCount);
        }
        else if (score >= 3000 && score < 4000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:3000", runCount);
        }
        else if (score >= 4000 && score < 5000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:4000", runCount);
        }
        else if (score >= 5000 && score < 6000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:5000", runCount);
        }
        else if (score >= 6000 && score < 7000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:6000", runCount);
        }
        else if (score >= 7000 && score < 8000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:7000", runCount);
        }
        else if (score >= 8000 && score < 9000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:8000", runCount);
        }
        else if (score >= 9000 && score < 10000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:9000", runCount);
        }
        else if (score >= 10000 && score < 12500)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:10000", runCount);
        }
        else if (score >= 12500 && score < 15000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:12500", runCount);
        }
        else if (score >= 15000 && score < 20000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:15000", runCount);
        }
        else if (score >= 20000 && score < 30000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:20000", runCount);
        }
        else if (score >= 30000 && score < 40000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:30000", runCount);
        }
        else if (score >= 40000 && score < 50000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:40000", runCount);
        }
        else if (score >= 50000 && score < 60000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:50000", runCount);
        }
        else if (score >= 60000 && score < 70000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:60000", runCount);
        }
        else if (score >= 70000 && score < 80000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:70000", runCount);
        }
        else if (score >= 80000 && score < 90000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:80000", runCount);
        }
        else if (score >= 90000 && score < 100000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:90000", runCount);
        }
        else if (score >= 100000)
        {
            AnalyticsEventManager.SendEvent("HIGHSCORE:100000", runCount);
        }
    }

    void CheckSendGameOverAnalytics()
    {
        // The total is sent at every game over, while named events fire only when the count equals
        // a milestone exactly.
        AnalyticsEventManager.SendEvent("GAMEOVER:TOTAL");

        int gameOverCount = GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.GameOverCount;

        if (gameOverCount == 5)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:5:TIMES");
        }
        else if (gameOverCount == 10)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:10:TIMES");
        }
        else if (gameOverCount == 20)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:20:TIMES");
        }
        else if (gameOverCount == 30)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:30:TIMES");
        }
        else if (gameOverCount == 40)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:40:TIMES");
        }
        else if (gameOverCount == 50)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:50:TIMES");
        }
        else if (gameOverCount == 75)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:75:TIMES");
        }
        else if (gameOverCount == 100)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:100:TIMES");
        }
        else if (gameOverCount == 150)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:150:TIMES");
        }
        else if (gameOverCount == 200)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:200:TIMES");
        }
        else if (gameOverCount == 300)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:300:TIMES");
        }
        else if (gameOverCount == 400)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:400:TIMES");
        }
        else if (gameOverCount == 500)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:500:TIMES");
        }
        else if (gameOverCount == 600)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:600:TIMES");
        }
        else if (gameOverCount == 700)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:700:TIMES");
        }
        else if (gameOverCount == 800)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:800:TIMES");
        }
        else if (gameOverCount == 900)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:900:TIMES");
        }
        else if (gameOverCount == 1000)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:1000:TIMES");
        }
        else if (gameOverCount == 1500)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:1500:TIMES");
        }
        else if (gameOverCount == 2000)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:2000:TIMES");
        }
        else if (gameOverCount == 2500)
        {
            AnalyticsEventManager.SendEvent("GAMEOVER:2500:TIMES");
        }
    }

    void CheckSendRunAnalytics()
    {
        // The total is sent on every start, and named events fire only at exact milestone counts.
        AnalyticsEventManager.SendEvent("RUN:TOTAL");

        int runCount = GenericSingleton<PlayerData<ObdalorSavedData>>.Instance.SavedData.RunCount;

        if (runCount == 5)
        {
            AnalyticsEventManager.SendEvent("RUN:5:TIMES");
        }
        else if (runCount == 10)
        {
            AnalyticsEventManager.SendEvent("RUN:10:TIMES");
        }
        else if (runCount == 20)
        {
            AnalyticsEventManager.SendEvent("RUN:20:TIMES");
        }
        else if (runCount == 30)
        {
            AnalyticsEventManager.SendEvent("RUN:30:TIMES");
        }
        else if (runCount == 40)
        {
            AnalyticsEventManager.SendEvent("RUN:40:TIMES");
        }
        else if (runCount == 50)
        {
            AnalyticsEventManager.SendEvent("RUN:50:TIMES");
        }
        else if (runCount == 75)
        {
            AnalyticsEventManager.SendEvent("RUN:75:TIMES");
        }
        else if (runCount == 100)
        {
            AnalyticsEventManager.SendEvent("RUN:100:TIMES");
        }
        else if (runCount == 150)
        {
            AnalyticsEventManager.SendEvent("RUN:150:TIMES");
        }
        else if (runCount == 200)
        {
            AnalyticsEventManager.SendEvent("RUN:200:TIMES");
        }
        else if (runCount == 300)
        {
            AnalyticsEventManager.SendEvent("RUN:300:TIMES");
        }
        else if (runCount == 400)
        {
            AnalyticsEventManager.SendEvent("RUN:400:TIMES");
        }
        else if (runCount == 500)
        {
            AnalyticsEventManager.SendEvent("RUN:500:TIMES");
        }
        else if (runCount == 600)
        {
            AnalyticsEventManager.SendEvent("RUN:600:TIMES");
        }
        else if (runCount == 700)
        {
            AnalyticsEventManager.SendEvent("RUN:700:TIMES");
        }
        else if (runCount == 800)
        {
            AnalyticsEventManager.SendEvent("RUN:800:TIMES");
        }
        else if (runCount == 900)
        {
            AnalyticsEventManager.SendEvent("RUN:900:TIMES");
        }
        else if (runCount == 1000)
        {
            AnalyticsEventManager.SendEvent("RUN:1000:TIMES");
        }
        else if (runCount == 1500)
        {
            AnalyticsEventManager.SendEvent("RUN:1500:TIMES");
        }
        else if (runCount == 2000)
        {
            AnalyticsEventManager.SendEvent("RUN:2000:TIMES");
        }
        else if (runCount == 2500)
        {
            AnalyticsEventManager.SendEvent("RUN:2500:TIMES");
        }
    }

    void SendRunDurationAnalytics(float runDuration)
    {
        // Called both at game over and for a duration left by a pause that never resumed.
        AnalyticsEventManager.SendEvent("RUN:DURATION", runDuration);
    }

    void SendGoalCompletedAnalytics()
    {
        AnalyticsEventManager.SendEvent("GOAL:COMPLETED");
    }
}
