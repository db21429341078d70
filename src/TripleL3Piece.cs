/*
 * Three-block corner: block 1 goes south of the anchor and block 2 west of block 1, so the anchor
 * is the shape's top-right cell. Other indices return None.
 */
using UnityEngine;

[System.Serializable]
public class TripleL3Piece : Piece {
    #region Constructor
    public TripleL3Piece(Block[] blocks,int size) : base(PieceType.TripleL3,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.South;
        } else if (index==1) {
            direction=Direction.West;
        }

        return direction;
    }
    #endregion
}
