/*
 * Two-block piece laid left to right: block 0 goes on the anchor tile and block 1 on the anchor's
 * east neighbour. Every index other than 0 returns None, which ends the walk.
 */
using UnityEngine;

[System.Serializable]
public class DoubleHorizontalPiece : Piece {
    #region Constructor
    public DoubleHorizontalPiece(Block[] blocks,int size)
        : base(PieceType.DoubleHorizontal,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.East;
        }

        return direction;
    }
    #endregion
}
