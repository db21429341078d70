/*
 * Two-block piece stacked downward: block 0 goes on the anchor tile and block 1 on the anchor's
 * south neighbour. Any index other than 0 returns None.
 */
using UnityEngine;

[System.Serializable]
public class DoubleVerticalPiece : Piece {
    #region Constructor
    public DoubleVerticalPiece(Block[] blocks,int size) : base(PieceType.DoubleVertical,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.South;
        }

        return direction;
    }
    #endregion
}
