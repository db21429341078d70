/*
 * One-block piece: every index returns None, so both placement and legality walks end after the
 * anchor tile.
 */
using UnityEngine;

[System.Serializable]
public class SinglePiece : Piece {
    #region Constructor
    public SinglePiece(Block[] blocks,int size)
        : base(PieceType.Single,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        return direction;
    }
    #endregion
}
