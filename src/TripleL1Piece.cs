/*
 * Three-block corner: block 1 goes north of the anchor and block 2 east of block 1, so the anchor
 * is the shape's bottom-left cell. Other indices return None.
 */
using UnityEngine;

[System.Serializable]
public class TripleL1Piece : Piece {
    #region Constructor
    public TripleL1Piece(Block[] blocks,int size) : base(PieceType.TripleL1,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.North;
        } else if (index==1) {
            direction=Direction.East;
        }

        return direction;
    }
    #endregion
}
