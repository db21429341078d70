/*
 * Singleton component that exposes tuning values set in the inspector: how likely each piece shape
 * is, the board, hand and color counts, the step durations and the point thresholds for goals.
 */
using UnityEngine;

public class GameplayParameters : GenericSingletonMonoBehaviour<GameplayParameters>
{
	[Header("Piece Weights")]
	[Range(0f, 1f)] public float singlePieceWeight;
	[Range(0f, 1f)] public float doubleVerticalPieceWeight;
	[Range(0f, 1f)] public float doubleHorizontalPieceWeight;
	[Range(0f, 1f)] public float tripleVerticalPieceWeight;
	[Range(0f, 1f)] public float tripleHorizontalPieceWeight;
	[Range(0f, 1f)] public float tripleL1PieceWeight;
	[Range(0f, 1f)] public float tripleL2PieceWeight;
	[Range(0f, 1f)] public float tripleL3PieceWeight;
	[Range(0f, 1f)] public float tripleL4PieceWeight;
	[Range(0f, 1f)] public float quadrupleFatPieceWeight;

	[Header("Sizes")]
	[Range(2, 6)] public int boardSize;
	[Range(2, 3)] public int handSize;
	[Range(1, 5)] public int blockColorTypeSize;

	[Header("Durations")]
	[Range(0.1f, 1f)] public float gravityEvaluateDuration;
	[Range(0.1f, 1f)] public float explodeEvaluateDuration;
	
	[Header("Points")]
	public int goal5Points;
	public int goal10Points;
	public int goal15Points;
}
