/*
 * Three-block corner: block 1 goes east of the anchor and block 2 south of block 1, so the anchor
 * is the shape's top-left cell. Other indices return None.
 */
using UnityEngine;

[System.Serializable]
public class TripleL2Piece : Piece {
    #region Constructor
    public TripleL2Piece(Block[] blocks,int size) : base(PieceType.TripleL2,blocks,size) {
    }
    #endregion

    #region Methods
    public override Direction GetDirectionOfNextBlockByIndex(int index) {
        Direction direction=Direction.None;

        if (index==0) {
            direction=Direction.East;
        } else if (index==1) {
            direction=Direction.South;
        }

        return direction;
    }
    #endregion
}
