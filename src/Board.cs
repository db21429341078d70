/*
 * Keeps the square grid of linked tiles and answers board-wide questions: where a falling block
 * stops and which tiles lie in runs of three same-coloured blocks. Explosion lookup hands each
 * line test to GameplayRuleChecker before collecting tiles.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Board {

    #region Private Variables
    int size;
    Tile[,] tiles;
    #endregion

    #region Constructor
    public Board(int size,Tile[,] tiles) {
        this.size=size;
        this.tiles=tiles;
    }

    #endregion

    #region Methods
    /// <summary>
    /// Recursively follows empty tiles southward and returns the last one reached, or the argument
    /// itself when the tile below is off the board or occupied. Example: from row 2 of six rows,
    /// with rows 3 and 4 empty and row 5 filled, it returns the row 4 tile.
    /// </summary>
    public Tile GetSouthernmostTargetTile(Tile tile) {
        Tile southernmostTile=tile;

        Tile targetTile=southernmostTile.GetNeighbourTileByDirection(Direction.South);

        if ((targetTile!=null)&&(targetTile.IsEmpty)) {
            return GetSouthernmostTargetTile(targetTile);
        } else {
            return southernmostTile;
        }
    }

    /// <summary>
    /// Four directions suffice because a line running south, west or along the other diagonals is
    /// found from its far end. Example: four in a row on columns 0 to 3 match East from columns 0
    /// and 1, and together they cover all four tiles.
    /// </summary>
    public List<Tile> GetTilesToExplode() {
        List<Tile> tilesToExplode=new List<Tile>();

        for (int i=0; i<size; i++) {
            for (int j=0; j<size; j++) {
                Tile sourceTile=tiles[i,j];

                CheckAddTilesToTilesToExplodeContainerByDirection(tilesToExplode,sourceTile,Direction.North);
                CheckAddTilesToTilesToExplodeContainerByDirection(tilesToExplode,sourceTile,Direction.NorthEast);
                CheckAddTilesToTilesToExplodeContainerByDirection(tilesToExplode,sourceTile,Direction.East);
                CheckAddTilesToTilesToExplodeContainerByDirection(tilesToExplode,sourceTile,Direction.SouthEast);
            }
        }

        return tilesToExplode;
    }

    void CheckAddTilesToTilesToExplodeContainerByDirection(List<Tile> tilesToExplode,Tile tile,Direction direction) {

        // The legality check ensures both neighbours exist before
        // GetTileAndNeighbourTilesByDirection dereferences them with no null checks.
        bool isTilesAndNeighbourTilesLegalForExplodeEffect=GameplayRuleChecker.IsTilesAndNeighboursLegalForExplodeEffectByDirection(tile,direction);

        if (isTilesAndNeighbourTilesLegalForExplodeEffect) {
            List<Tile> _tilesToExplode=GetTileAndNeighbourTilesByDirection(tile,direction);
            foreach (Tile _tileToExplode in _tilesToExplode) {
                if (!tilesToExplode.Contains(_tileToExplode)) {
                    tilesToExplode.Add(_tileToExplode);
                }
            }
        }
    }

    List<Tile> GetTileAndNeighbourTilesByDirection(Tile tile,Direction direction) {
        List<Tile> _tiles=new List<Tile>();

        Tile tileToAdd1=tile;
        Tile tileToAdd2=tileToAdd1.GetNeighbourTileByDirection(direction);
        Tile tileToAdd3=tileToAdd2.GetNeighbourTileByDirection(direction);

        _tiles.Add(tileToAdd1);
        _tiles.Add(tileToAdd2);
        _tiles.Add(tileToAdd3);

        return _tiles;
    }

    /// <summary>
    /// The block is read before the source is cleared, and the event fires only after both tiles
    /// are updated, so listeners see the final state.
    /// </summary>
    void MoveBlockOnSourceTileToDestinationTile(Tile sourceTile,Tile destinationTile) {
        Block blockOnSourceTile=sourceTile.Block;

        destinationTile.PutBlock(blockOnSourceTile);

        sourceTile.RemoveBlock();

        GameplayEventManager.TriggerBlockOnSourceTileMovedToDestinationTile(sourceTile,destinationTile);
    }
    #endregion

    #region Properties
    public int Size {
        get {
            return size;
        }
    }

    public Tile[,] Tiles {
        get {
            return tiles;
        }
    }
    #endregion
}
