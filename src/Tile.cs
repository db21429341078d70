/*
 * Board cell that holds grid coordinates, an optional block and links to neighbouring tiles by
 * direction. Outside code fills those links through SetNeighbourTileByDirection.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Tile 
{
	private int x;
	public int X => x;

	private int y;
	public int Y => y;

	private Block block;
	public Block Block => block;

	private bool isEmpty;
	public bool IsEmpty => isEmpty;

	private Dictionary<Direction, Tile> neighbourTiles;

	public Tile(int x, int y, Block block)
	{
		this.x = x;
		this.y = y;
		this.block = block;

		// A tile built with a null block starts empty. After that, IsEmpty changes only through
		// PutBlock, RemoveBlock and ExplodeBlock.
		isEmpty = block == null;
		neighbourTiles = new Dictionary<Direction, Tile>();
	}

	public Tile GetNeighbourTileByDirection(Direction direction)
	{
		// Throws KeyNotFoundException if no neighbour was set for that direction.
		return neighbourTiles[direction];
	}

	public void SetNeighbourTileByDirection(Tile neighbourTile, Direction direction)
	{
		neighbourTiles[direction] = neighbourTile;
	}

	public void PutBlock(Block block)
	{
		this.block = block;
		isEmpty = false;
	}

	public void RemoveBlock()
	{
		block = null;
		isEmpty = true;
	}

	public void ExplodeBlock()
	{
		block = null;
		isEmpty = true;
	}
}
