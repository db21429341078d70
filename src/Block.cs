/*
 * Holds one block's colour, which is fixed at construction and can only be read afterwards, since
 * the class exposes no way to change it.
 */
using UnityEngine;

[System.Serializable]
public class Block {

    #region Private Variables
    BlockColorType blockColorType;
    #endregion

    #region Constructor
    public Block(BlockColorType blockColorType) {
        this.blockColorType=blockColorType;
    }

    #endregion

    #region Properties
    public BlockColorType BlockColorType {
        get {
            return blockColorType;
        }
    }
    #endregion
}
