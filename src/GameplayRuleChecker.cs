/*
 * Rule checks over board, hand and piece state; none of these methods assigns to a tile, hand or
 * piece. Placement follows the piece's own direction table, and explosion looks for three
 * same-coloured blocks in a line. Gravity looks for a block above an empty tile, and the continue
 * check tries every hand piece on every empty tile using its own hard-coded copy of each shape.
 */
using UnityEngine;

public class GameplayRuleChecker {
    /// <summary>
    /// Walks the same path as Piece.PutOnTile and fails if any visited tile is off the board or
    /// occupied. Example: a DoubleVerticalPiece anchored on the bottom row passes index 0, then
    /// steps south to null and fails at index 1.
    /// </summary>
    public static bool IsPutActionLegal(Piece piece,Tile tile) {
        bool legal=true;

        Tile tempTile=tile;

        for (int i=0; i<piece.Size; i++) {
            if ((tempTile==null)||(!tempTile.IsEmpty)) {
                legal=false;
                break;
            }

            Direction direction=piece.GetDirectionOfNextBlockByIndex(i);

            // None marks the piece's last block, so the walk ends here rather than looking up a
            // further neighbour.
            if (direction!=Direction.None) {
                tempTile=tempTile.GetNeighbourTileByDirection(direction);
            } else {
                break;
            }
        }

        return legal;
    }

    /// <summary>
    /// True only when every slot is null, meaning every piece has been cleared through
    /// Hand.RemovePiece; a hand of size zero also passes. The loop reads Pieces up to Size, so the
    /// array must be at least that long.
    /// </summary>
    public static bool IsFetchNewPiecesOnHandLegal(Hand hand) {
        bool legal=true;

        for (int i=0; i<hand.Size; i++) {
            Piece piece=hand.Pieces[i];

            if (piece!=null) {
                legal=false;
            }
        }

        return legal;
    }

    /// <summary>
    /// True when any occupied tile has an empty tile directly to its south. The bottom row never
    /// qualifies because its south neighbour is null.
    /// </summary>
    public static bool IsGravityEffectLegal(Board board) {
        bool legal=false;

        for (int i=0; i<board.Size; i++) {
            for (int j=0; j<board.Size; j++) {
                Tile tile=board.Tiles[i,j];
                Tile sTile=tile.GetNeighbourTileByDirection(Direction.South);

                if ((!tile.IsEmpty)&&(sTile!=null)&&(sTile.IsEmpty)) {
                    legal=true;
                }
            }
        }

        return legal;
    }

    /// <summary>
    /// Runs the same four-direction scan as Board.GetTilesToExplode, so it returns true exactly
    /// when that method would return a non-empty list.
    /// </summary>
    public static bool IsExplodeEffectLegal(Board board) {
        bool legal=false;

        for (int i=0; i<board.Size; i++) {
            for (int j=0; j<board.Size; j++) {
                Tile sourceTile=board.Tiles[i,j];
                if (IsTilesAndNeighboursLegalForExplodeEffectByDirection(sourceTile,Direction.North)) {
                    legal=true;
                }

                if (IsTilesAndNeighboursLegalForExplodeEffectByDirection(sourceTile,Direction.NorthEast)) {
                    legal=true;
                }

                if (IsTilesAndNeighboursLegalForExplodeEffectByDirection(sourceTile,Direction.East)) {
                    legal=true;
                }

                if (IsTilesAndNeighboursLegalForExplodeEffectByDirection(sourceTile,Direction.SouthEast)) {
                    legal=true;
                }
            }
        }

        return legal;
    }

    /// <summary>
    /// Takes the tile and the next two tiles in the given direction, and requires all three to
    /// exist, hold blocks and share one colour. Example: looking East from column 6 on an
    /// eight-column board reaches column 7 and then null, so the result is false; a null start tile
    /// is also false.
    /// </summary>
    public static bool IsTilesAndNeighboursLegalForExplodeEffectByDirection(Tile tile,Direction direction) {
        bool legal=false;

        Tile tile1=tile;
        Tile tile2=null;
        Tile tile3=null;

        if (tile1!=null) {
            tile2=tile.GetNeighbourTileByDirection(direction);
        }

        if (tile2!=null) {
            tile3=tile2.GetNeighbourTileByDirection(direction);
        }

        // The null and emptiness tests come first, and && short-circuits left to right, so the
        // Block accesses run only on occupied tiles.
        if (
            (tile1!=null)&&(tile2!=null)&&(tile3!=null)&&
            (!tile1.IsEmpty)&&(!tile2.IsEmpty)&&(!tile3.IsEmpty)&&
            (tile1.Block.BlockColorType==tile2.Block.BlockColorType)&&
            (tile2.Block.BlockColorType==tile3.Block.BlockColorType)
            ) {
            legal=true;
        }

        return legal;
    }

    /// <summary>
    /// Returns true as soon as any non-null hand piece fits with its anchor on an empty tile, and
    /// false if none fits, including when the hand holds only nulls. Each case repeats the
    /// neighbour chain from the matching subclass's GetDirectionOfNextBlockByIndex, so changing a
    /// shape means editing both places.
    /// </summary>
    public static bool IsContinueGameLegal(Board board,Hand hand) {
        bool legal=false;

        for (int i=0; i<board.Size; i++) {
            for (int j=0; j<board.Size; j++) {
                Tile tile=board.Tiles[i,j];

                for (int k=0; k<hand.Size; k++) {
                    if (hand.Pieces[k]!=null) {
                        if (tile.IsEmpty) {
                            Piece piece=hand.Pieces[k];

                            switch (piece.PieceType) {
                                // A single block fits on any empty tile, and the enclosing check
                                // has already established that.
                                case PieceType.Single: {
                                    return true;
                                }
                                case PieceType.DoubleVertical: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.South)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.South).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                case PieceType.DoubleHorizontal: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.East)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                // Example: an anchor on row size-2 fails, because its south
                                // neighbour's south neighbour is null.
                                case PieceType.TripleVertical: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.South)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.South).IsEmpty)&&
                                        (tile.GetNeighbourTileByDirection(Direction.South).GetNeighbourTileByDirection(Direction.South)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.South).GetNeighbourTileByDirection(Direction.South).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                case PieceType.TripleHorizontal: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.East)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).IsEmpty)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).GetNeighbourTileByDirection(Direction.East)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).GetNeighbourTileByDirection(Direction.East).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                // The anchor is the shape's bottom-left cell; the check goes
                                // north, then east of that cell.
                                case PieceType.TripleL1: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.North)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.North).IsEmpty)&&
                                        (tile.GetNeighbourTileByDirection(Direction.North).GetNeighbourTileByDirection(Direction.East)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.North).GetNeighbourTileByDirection(Direction.East).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                // The anchor is the top-left cell; the check goes east, then south
                                // of that cell.
                                case PieceType.TripleL2: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.East)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).IsEmpty)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).GetNeighbourTileByDirection(Direction.South)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).GetNeighbourTileByDirection(Direction.South).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                // The anchor is the top-right cell; the check goes south, then
                                // west of that cell.
                                case PieceType.TripleL3: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.South)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.South).IsEmpty)&&
                                        (tile.GetNeighbourTileByDirection(Direction.South).GetNeighbourTileByDirection(Direction.West)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.South).GetNeighbourTileByDirection(Direction.West).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                // The anchor is the bottom-right cell; the check goes west, then
                                // north of that cell.
                                case PieceType.TripleL4: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.West)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.West).IsEmpty)&&
                                        (tile.GetNeighbourTileByDirection(Direction.West).GetNeighbourTileByDirection(Direction.North)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.West).GetNeighbourTileByDirection(Direction.North).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                // Checks the 2 by 2 square clockwise from its top-left anchor
                                // (east, south, west), matching QuadrupleFatPiece.
                                case PieceType.QuadrupleFat: {
                                    if ((tile.GetNeighbourTileByDirection(Direction.East)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).IsEmpty)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).GetNeighbourTileByDirection(Direction.South)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).GetNeighbourTileByDirection(Direction.South).IsEmpty)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).GetNeighbourTileByDirection(Direction.South).GetNeighbourTileByDirection(Direction.West)!=null)&&
                                        (tile.GetNeighbourTileByDirection(Direction.East).GetNeighbourTileByDirection(Direction.South).GetNeighbourTileByDirection(Direction.West).IsEmpty)) {
                                        return true;
                                    }

                                    break;
                                }
                                // A piece type without a case never counts as fitting.
                                default:
                                break;
                            }
                        }
                    }
                }
            }
        }

        // Reached only when no combination fitted, and legal is never changed, so this returns
        // false.
        return legal;
    }
}
