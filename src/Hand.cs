/*
 * A fixed number of piece slots that are refilled all at once, while each played piece only
 * empties its own slot.
 */
using UnityEngine;

[System.Serializable]
public class Hand {

    #region Private Variables
    int size;
    Piece[] pieces;
    #endregion

    #region Constructor
    public Hand(int size,Piece[] pieces) {
        this.size=size;
        this.pieces=pieces;
    }

    #endregion

    #region Methods
    public void FetchNewPieces(BlockColorType[] allowedBlockColorTypes) {
        // A new array replaces the old one, so an array obtained earlier from Pieces is no longer
        // the hand's.
        pieces=new Piece[size];

        for (int i=0; i<size; i++) {
            pieces[i]=PieceFactory.GenerateRandomPiece(allowedBlockColorTypes);
        }
    }

    /// <summary>
    /// Clears each slot that holds this exact piece object and keeps the array length, so slot
    /// positions stay stable; a piece not in the hand changes nothing.
    /// </summary>
    public void RemovePiece(Piece piece) {
        for (int i=0; i<pieces.Length; i++) {
            if (pieces[i]==piece) {
                pieces[i]=null;
            }
        }
    }
    #endregion

    #region Properties
    public int Size {
        get {
            return size;
        }
    }

    public Piece[] Pieces {
        get {
            return pieces;
        }
    }
    #endregion
}
