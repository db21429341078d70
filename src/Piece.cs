/// <summary>
/// Base for all piece shapes: each subclass supplies a table that maps a block index to the
/// direction of the next block, and PutOnTile walks that table.
/// </summary>
[System.Serializable]
public abstract class Piece {
    #region Private Variables
    PieceType pieceType;
    protected Block[] blocks;
    int size;
    #endregion

    #region Constructor
    protected Piece(PieceType pieceType,Block[] blocks,int size) {
        this.pieceType=pieceType;
        this.blocks=blocks;
        this.size=size;
    }

    #endregion

    #region Methods
    /// <summary>
    /// Places blocks in index order from the anchor and raises BlockPutOnTile for each one. If the
    /// walk leaves the board it stops and keeps the blocks already placed. It does not test
    /// emptiness; GameplayRuleChecker.IsPutActionLegal checks that along the same path. The blocks
    /// array must hold at least size entries.
    /// </summary>
    public void PutOnTile(Tile tile) {
        Tile tempTile=tile;

        for (int i=0; i<size; i++) {
            if (tempTile==null) {
                break;
            }

            tempTile.PutBlock(blocks[i]);
            GameplayEventManager.TriggerBlockPutOnTile(tempTile,blocks[i]);

            Direction direction=this.GetDirectionOfNextBlockByIndex(i);

            tempTile=tempTile.GetNeighbourTileByDirection(direction);
        }
    }

    public abstract Direction GetDirectionOfNextBlockByIndex(int index);
    #endregion

    #region Properties
    public PieceType PieceType {
        get {
            return pieceType;
        }
    }

    public Block[] Blocks {
        get {
            return blocks;
        }
    }

    public int Size {
        get {
            return size;
        }
    }
    #endregion
}
