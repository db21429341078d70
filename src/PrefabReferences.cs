/*
 * Inspector-filled singleton that holds the prefabs spawned at runtime: the board tile, one prefab
 * for each of the ten piece shapes that GameplayParameters weights, the block and the floating
 * text.
 */
using UnityEngine;

public class PrefabReferences : GenericSingletonMonoBehaviour<PrefabReferences>
{
	[Header("Board")]
	public GameObject tilePrefab;

	[Header("Piece")]
	public GameObject singlePiecePrefab;
	public GameObject doubleVerticalPiecePrefab;
	public GameObject doubleHorizontalPiecePrefab;
	public GameObject tripleVerticalPiecePrefab;
	public GameObject tripleHorizontalPiecePrefab;
	public GameObject tripleL1PiecePrefab;
	public GameObject tripleL2PiecePrefab;
	public GameObject tripleL3PiecePrefab;
	public GameObject tripleL4PiecePrefab;
	public GameObject quadrupleFatPiecePrefab;

	[Header("Block")]
	public GameObject blockPrefab;

	[Header("UI")]
	public GameObject floatingTextPrefab;
}
