/// <summary>
/// Static publish-subscribe hub for gameplay: components subscribe to the static events, and game
/// code raises them through the Trigger methods. Each Trigger method invokes its event only when it
/// has a subscriber, so firing with no listeners does nothing. Because the events are static, they
/// keep a reference to every handler until it is removed, which is why the text controllers
/// unsubscribe in OnDisable.
/// </summary>
public class GameplayEventManager {
    #region Delegates
    public delegate void VoidEvent();

    public delegate void BoardEvent(Board board);
    public delegate void HandEvent(Hand hand);
    public delegate void IntEvent(int value);
    public delegate void PieceTileEvent(Piece piece,Tile tile);
    public delegate void TileEvent(Tile tile);
    public delegate void TileBlockEvent(Tile tile,Block block);
    public delegate void TileDirectionIntEvent(Tile tile,Direction direction,int count);
    /// <summary>
    /// Board.MoveBlockOnSourceTileToDestinationTile passes the source tile first and the
    /// destination second.
    /// </summary>
    public delegate void TileTileEvent(Tile sourceTile,Tile destinationTile);
    public delegate void GoalEvent(Goal goal);
    #endregion

    #region Events
    public static event VoidEvent OnGameStarted;
    public static event VoidEvent OnGameFinished;
    public static event BoardEvent OnBoardInitialized;
    public static event HandEvent OnHandInitialized;
    public static event HandEvent OnNewPiecesFetchedOnHand;
    /// <summary>
    /// Piece.PutOnTile raises this once per placed block, so placing a triple piece fires it three
    /// times.
    /// </summary>
    public static event TileBlockEvent OnBlockPutOnTile;
    public static event TileBlockEvent OnTileBlockAppeared;
    public static event TileEvent OnBlockOnTileExploded;
    public static event TileDirectionIntEvent OnTileMovedToDirectionByTileCount;
    /// <summary>
    /// Board raises this only after the destination holds the block and the source has been
    /// cleared.
    /// </summary>
    public static event TileTileEvent OnBlockOnSourceTileMovedToDestinationTile;
    public static event PieceTileEvent OnPiecePutOnTile;
    /// <summary>
    /// ScoreTextController writes the received value straight into its texts, so handlers treat it
    /// as the score to display.
    /// </summary>
    public static event IntEvent OnScoreUpdated;
    /// <summary>
    /// HighScoreTextController listens and shows the value as it is.
    /// </summary>
    public static event IntEvent OnHighScoreUpdated;
    public static event GoalEvent OnGoalUpdated;
    public static event GoalEvent OnGoalCompleted;
    #endregion

    #region Event Triggerers
    /// <summary>
    /// The null check skips invocation when nobody is subscribed, because invoking an event with no
    /// handlers would throw NullReferenceException.
    /// </summary>
    public static void TriggerGameStarted() {
        if (OnGameStarted!=null) {
            OnGameStarted();
        }
    }

    public static void TriggerGameFinished() {
        if (OnGameFinished!=null) {
            OnGameFinished();
        }
    }

    public static void TriggerBoardInitialized(Board board) {
        if (OnBoardInitialized!=null) {
            OnBoardInitialized(board);
        }
    }

    public static void TriggerHandInitialized(Hand hand) {
        if (OnHandInitialized!=null) {
            OnHandInitialized(hand);
        }
    }

    public static void TriggerNewPiecesFetchedOnHand(Hand hand) {
        if (OnNewPiecesFetchedOnHand!=null) {
            OnNewPiecesFetchedOnHand(hand);
        }
    }

    public static void TriggerBlockPutOnTile(Tile tile,Block block) {
        if (OnBlockPutOnTile!=null) {
            OnBlockPutOnTile(tile,block);
        }
    }

    public static void TriggerTileBlockAppeared(Tile tile,Block block) {
        if (OnTileBlockAppeared!=null) {
            OnTileBlockAppeared(tile,block);
        }
    }

    public static void TriggerTileMovedToDirectionByTileCount(Tile tile,Direction direction,int tileCount) {
        if (OnTileMovedToDirectionByTileCount!=null) {
            OnTileMovedToDirectionByTileCount(tile,direction,tileCount);
        }
    }

    public static void TriggerBlockOnTileExploded(Tile tile) {
        if (OnBlockOnTileExploded!=null) {
            OnBlockOnTileExploded(tile);
        }
    }

    public static void TriggerBlockOnSourceTileMovedToDestinationTile(Tile sourceTile,Tile destinationTile) {
        if (OnBlockOnSourceTileMovedToDestinationTile!=null) {
            OnBlockOnSourceTileMovedToDestinationTile(sourceTile,destinationTile);
        }
    }

    public static void TriggerPiecePutOnTile(Piece piece,Tile tile) {
        if (OnPiecePutOnTile!=null) {
            OnPiecePutOnTile(piece,tile);
        }
    }

    public static void TriggerScoreUpdated(int score) {
        if (OnScoreUpdated!=null) {
            OnScoreUpdated(score);
        }
    }

    public static void TriggerHighScoreUpdated(int highScore) {
        if (OnHighScoreUpdated!=null) {
            OnHighScoreUpdated(highScore);
        }
    }

    public static void TriggerGoalUpdated(Goal goal) {
        if (OnGoalUpdated!=null) {
            OnGoalUpdated(goal);
        }
    }

    public static void TriggerGoalCompleted(Goal goal) {
        if (OnGoalCompleted!=null) {
            OnGoalCompleted(goal);
        }
    }
    #endregion
}
