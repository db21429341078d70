/*
 * Four-block 2 by 2 square placed clockwise from the top-left anchor: block 1 east of the anchor,
 * block 2 south of block 1, block 3 west of block 2. Index 3 and above return None.
 */
using UnityEngine;

[System.Serializable]
public class QuadrupleFatPiece : Piece {
    #region Constructor
    public QuadrupleFatPiece(Block[] blocks,int size) : base(PieceType.QuadrupleFat,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.East;
        } else if (index==1) {
            direction=Direction.South;
        } else if (index==2) {
            direction=Direction.West;
        }

        return direction;
    }
    #endregion
}
