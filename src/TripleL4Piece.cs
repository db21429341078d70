/*
 * Three-block corner: block 1 goes west of the anchor and block 2 north of block 1, so the anchor
 * is the shape's bottom-right cell. Other indices return None.
 */
using UnityEngine;

[System.Serializable]
public class TripleL4Piece : Piece {
    #region Constructor
    public TripleL4Piece(Block[] blocks,int size) : base(PieceType.TripleL4,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.West;
        } else if (index==1) {
            direction=Direction.North;
        }

        return direction;
    }
    #endregion
}
