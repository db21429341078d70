/*
 * Three blocks in a row from left to right: indices 0 and 1 both point East, so blocks land on the
 * anchor and the next two tiles east. Any later index returns None.
 */
using UnityEngine;

[System.Serializable]
public class TripleHorizontalPiece : Piece {
    #region Constructor
    public TripleHorizontalPiece(Block[] blocks,int size)
        : base(PieceType.TripleHorizontal,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.East;
        } else if (index==1) {
            direction=Direction.East;
        }

        return direction;
    }
    #endregion
}
