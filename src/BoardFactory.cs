/*
 * Builds a size-by-size board in two passes. The first pass creates the tile at row i, column j.
 * The second pass links each tile to its eight neighbours, with north as row i-1 and east as
 * column j+1, and sets any neighbour off the edge to null.
 */
using UnityEngine;

public class BoardFactory {
    public static Board GenerateBoardBySize(int size) {
        Tile[,] tiles=new Tile[size,size];

        // Every tile must exist before linking starts, because each tile takes references to tiles
        // later in the array.
        for (int i=0; i<size; i++) {
            for (int j=0; j<size; j++) {
                tiles[i,j]=new Tile(i,j,null);
            }
        }

        for (int i=0; i<size; i++) {
            for (int j=0; j<size; j++) {
                Tile tile=tiles[i,j];

                // Example on a 3 by 3 board: tile (0,2) gets null for north, north-east, east,
                // south-east and north-west, and links south to (1,2), south-west to (1,1) and
                // west to (0,1).
                if (i>0) {
                    Tile nTile=tiles[i-1,j];
                    tile.SetNeighbourTileByDirection(nTile,Direction.North);
                } else {
                    tile.SetNeighbourTileByDirection(null,Direction.North);
                }

                if (i>0&&j<size-1) {
                    Tile neTile=tiles[i-1,j+1];
                    tile.SetNeighbourTileByDirection(neTile,Direction.NorthEast);
                } else {
                    tile.SetNeighbourTileByDirection(null,Direction.NorthEast);
                }

                if (j<size-1) {
                    Tile eTile=tiles[i,j+1];
                    tile.SetNeighbourTileByDirection(eTile,Direction.East);
                } else {
                    tile.SetNeighbourTileByDirection(null,Direction.East);
                }

                if (i<size-1&&j<size-1) {
                    Tile seTile=tiles[i+1,j+1];
                    tile.SetNeighbourTileByDirection(seTile,Direction.SouthEast);
                } else {
                    tile.SetNeighbourTileByDirection(null,Direction.SouthEast);
                }

                if (i<size-1) {
                    Tile sTile=tiles[i+1,j];
                    tile.SetNeighbourTileByDirection(sTile,Direction.South);
                } else {
                    tile.SetNeighbourTileByDirection(null,Direction.South);
                }

                if (i<size-1&&j>0) {
                    Tile swTile=tiles[i+1,j-1];
                    tile.SetNeighbourTileByDirection(swTile,Direction.SouthWest);
                } else {
                    tile.SetNeighbourTileByDirection(null,Direction.SouthWest);
                }

                if (j>0) {
                    Tile wTile=tiles[i,j-1];
                    tile.SetNeighbourTileByDirection(wTile,Direction.West);
                } else {
                    tile.SetNeighbourTileByDirection(null,Direction.West);
                }

                if (i>0&&j>0) {
                    Tile nwTile=tiles[i-1,j-1];
                    tile.SetNeighbourTileByDirection(nwTile,Direction.NorthWest);
                } else {
                    tile.SetNeighbourTileByDirection(null,Direction.NorthWest);
                }

                // None is also registered with null, and Piece.PutOnTile looks this up after
                // placing a piece's last block.
                tile.SetNeighbourTileByDirection(null,Direction.None);
            }
        }

        Board board=new Board(size,tiles);

        return board;
    }
}
