/*
 * Three blocks stacked downward: indices 0 and 1 both point South, so blocks fill the anchor and
 * the two tiles below it. Any later index returns None.
 */
using UnityEngine;

[System.Serializable]
public class TripleVerticalPiece : Piece {
    #region Constructor
    public TripleVerticalPiece(Block[] blocks,int size)
        : base(PieceType.TripleVertical,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.South;
        } else if (index==1) {
            direction=Direction.South;
        }

        return direction;
    }
    #endregion
}
