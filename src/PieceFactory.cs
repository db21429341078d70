/*
 * Creates random pieces for the hand. The shape comes from a weighted draw over ten weights, which
 * are read from the GameplayParameters singleton on every call. Each block's colour is drawn
 * uniformly from the allowed colours, with a redraw that stops the first three blocks from all
 * sharing one colour.
 */
using UnityEngine;

public static class PieceFactory {
    public static Piece GenerateRandomPiece(BlockColorType[] allowedBlockColorTypes) {
        float singlePieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.singlePieceWeight;
        float doubleVerticalPieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.doubleVerticalPieceWeight;
        float doubleHorizontalPieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.doubleHorizontalPieceWeight;
        float tripleVerticalPieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.tripleVerticalPieceWeight;
        float tripleHorizontalPieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.tripleHorizontalPieceWeight;
        float tripleL1PieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.tripleL1PieceWeight;
        float tripleL2PieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.tripleL2PieceWeight;
        float tripleL3PieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.tripleL3PieceWeight;
        float tripleL4PieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.tripleL4PieceWeight;
        float quadrupleFatPieceWeight=GenericSingletonMonoBehaviour<GameplayParameters>.Instance.quadrupleFatPieceWeight;

        // The weights act as relative odds and need not sum to 1. Example: a single-piece weight
        // of 4 and weights of 1 for the other nine give a total of 13, so a single piece is drawn
        // with chance 4/13.
        float total=
            singlePieceWeight+
            doubleVerticalPieceWeight+
            doubleHorizontalPieceWeight+
            tripleVerticalPieceWeight+
            tripleHorizontalPieceWeight+
            tripleL1PieceWeight+
            tripleL2PieceWeight+
            tripleL3PieceWeight+
            tripleL4PieceWeight+
            quadrupleFatPieceWeight;

        // This value is kept when no range below matches. That happens when the draw equals total,
        // since Unity's float Random.Range includes its maximum, or when every weight is zero and
        // every range is empty.
        PieceType pieceType=EnumUtility.GetRandomEnum<PieceType>();

        float random=Random.Range(0f,total);

        // Each branch tests one half-open slice of the running sum: from the sum of the earlier
        // weights up to that sum plus this weight. Example with 4 then 1s: Single covers [0,4),
        // DoubleVertical [4,5) and DoubleHorizontal [5,6), so a draw of 5.5 picks
        // DoubleHorizontal. A zero weight gives an empty slice, so that type is never chosen here.
        if (random>=0&&random<singlePieceWeight) {
            pieceType=PieceType.Single;
        } else if (random>=singlePieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight) {
            pieceType=PieceType.DoubleVertical;
        } else if (random>=singlePieceWeight+doubleVerticalPieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight) {
            pieceType=PieceType.DoubleHorizontal;
        } else if (random>=singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight) {
            pieceType=PieceType.TripleVertical;
        } else if (random>=singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight) {
            pieceType=PieceType.TripleHorizontal;
        } else if (random>=singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight) {
            pieceType=PieceType.TripleL1;
        } else if (random>=singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight+tripleL2PieceWeight) {
            pieceType=PieceType.TripleL2;
        } else if (random>=singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight+tripleL2PieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight+tripleL2PieceWeight+tripleL3PieceWeight) {
            pieceType=PieceType.TripleL3;
        } else if (random>=singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight+tripleL2PieceWeight+tripleL3PieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight+tripleL2PieceWeight+tripleL3PieceWeight+tripleL4PieceWeight) {
            pieceType=PieceType.TripleL4;
        } else if (random>=singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight+tripleL2PieceWeight+tripleL3PieceWeight+tripleL4PieceWeight&&random<singlePieceWeight+doubleVerticalPieceWeight+doubleHorizontalPieceWeight+tripleVerticalPieceWeight+tripleHorizontalPieceWeight+tripleL1PieceWeight+tripleL2PieceWeight+tripleL3PieceWeight+tripleL4PieceWeight+quadrupleFatPieceWeight) {
            pieceType=PieceType.QuadrupleFat;
        }

        Piece piece=null;

        // Each case fixes the block count for its shape (1 to 4) and passes it to both
        // GenerateBlocks and the constructor, which keeps Piece.Size and the blocks array in step.
        switch (pieceType) {
            case PieceType.Single: {
                int size=1;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new SinglePiece(blocks,size);

                break;
            }
            case PieceType.DoubleVertical: {
                int size=2;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new DoubleVerticalPiece(blocks,size);

                break;
            }
            case PieceType.DoubleHorizontal: {
                int size=2;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new DoubleHorizontalPiece(blocks,size);

                break;
            }
            case PieceType.TripleVertical: {
                int size=3;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new TripleVerticalPiece(blocks,size);

                break;
            }
            case PieceType.TripleHorizontal: {
                int size=3;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new TripleHorizontalPiece(blocks,size);

                break;
            }
            case PieceType.TripleL1: {
                int size=3;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new TripleL1Piece(blocks,size);

                break;
            }
            case PieceType.TripleL2: {
                int size=3;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new TripleL2Piece(blocks,size);

                break;
            }
            case PieceType.TripleL3: {
                int size=3;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new TripleL3Piece(blocks,size);

                break;
            }
            case PieceType.TripleL4: {
                int size=3;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new TripleL4Piece(blocks,size);

                break;
            }
            case PieceType.QuadrupleFat: {
                int size=4;
                Block[] blocks=GenerateBlocks(size,allowedBlockColorTypes);

                piece=new QuadrupleFatPiece(blocks,size);

                break;
            }
            // A PieceType without a case leaves piece null, and null is returned.
            default:
            break;
        }

        return piece;
    }

    /// <summary>
    /// Draws each colour uniformly with Unity's integer Random.Range, whose maximum is exclusive,
    /// so every index of allowedBlockColorTypes can be chosen.
    /// </summary>
    static Block[] GenerateBlocks(int size,BlockColorType[] allowedBlockColorTypes) {
        Block[] blocks=new Block[size];

        for (int i=0; i<size;i++) {
            int random=Random.Range(0,allowedBlockColorTypes.Length);

            BlockColorType blockColorType=allowedBlockColorTypes[random];

            blocks[i]=new Block(blockColorType);

            // When the first three colours match, decrementing i makes the loop's i++ land on 2
            // again, so block 2 is redrawn. Example: colours A, A, A send i back to 1, the
            // increment restores it to 2, and block 2 is redrawn until it is not A. This keeps a
            // straight triple from forming a matching line on its own. Only blocks 0 to 2 are
            // compared, so a four-block piece can still have blocks 1 to 3 alike. For three or
            // more blocks, the redraw can finish only if the allowed colours include at least two
            // distinct values.
            if ((size>=3)&&(i==2)&&(blocks[0].BlockColorType==blocks[1].BlockColorType)&&(blocks[1].BlockColorType==blocks[2].BlockColorType)) {
                i--;
            }
        }

        return blocks;
    }
}
