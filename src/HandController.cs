/*
 * Builds the piece views for the player's hand and keeps a list of them in step with gameplay.
 * When the hand is initialized or new pieces are fetched, each non-null slot gets a prefab chosen
 * by piece type, placed in that slot's container. When a piece is put on a tile, its controller is
 * dropped from the list; the PieceController destroys its own object. On scene clean, all listed
 * piece views are destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HandController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Canvas canvas;
    /// <summary>
    /// There is one container per hand slot, and index i receives hand.Pieces[i], so this array
    /// needs at least hand.Size entries.
    /// </summary>
    [SerializeField] private RectTransform[] pieceContainers;

    private List<PieceController> pieceControllers;

    private void Awake()
    {
        pieceControllers = new List<PieceController>();
    }

    private void OnEnable()
    {
        GameplayEventManager.OnHandInitialized += OnHandInitialized;
        GameplayEventManager.OnNewPiecesFetchedOnHand += OnNewPiecesFetchedOnHand;
        GameplayEventManager.OnPiecePutOnTile += OnPiecePutOnTile;
        SceneEventManager.OnSceneCleaned += OnSceneCleaned;
    }

    private void OnDisable()
    {
        GameplayEventManager.OnHandInitialized -= OnHandInitialized;
        GameplayEventManager.OnNewPiecesFetchedOnHand -= OnNewPiecesFetchedOnHand;
        GameplayEventManager.OnPiecePutOnTile -= OnPiecePutOnTile;
        SceneEventManager.OnSceneCleaned -= OnSceneCleaned;
    }

    private void OnHandInitialized(Hand hand)
    {
        PopulateHand(hand);
    }

    private void OnNewPiecesFetchedOnHand(Hand hand)
    {
        PopulateHand(hand);
    }

    private void PopulateHand(Hand hand)
    {
        // The list is replaced rather than merged, so only views created in this call are tracked
        // afterwards.
        pieceControllers = new List<PieceController>();

        for (var i = 0; i < hand.Size; i++)
        {
            // Empty slots stay empty. For example, with Size 3 and only slot 1 filled, one view is
            // made in pieceContainers[1].
            if (hand.Pieces[i] != null)
            {
                var piece = hand.Pieces[i];

                GameObject piecePrefab = null;
                // Each prefab's block view array needs at least piece.Size entries, because
                // PieceController.PopulateBlocks fills that many.
                switch (piece.PieceType)
                {
                    case PieceType.Single:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.singlePiecePrefab;
                        break;
                    case PieceType.DoubleVertical:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.doubleVerticalPiecePrefab;
                        break;
                    case PieceType.DoubleHorizontal:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.doubleHorizontalPiecePrefab;
                        break;
                    case PieceType.TripleVertical:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.tripleVerticalPiecePrefab;
                        break;
                    case PieceType.TripleHorizontal:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.tripleHorizontalPiecePrefab;
                        break;
                    case PieceType.TripleL1:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.tripleL1PiecePrefab;
                        break;
                    case PieceType.TripleL2:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.tripleL2PiecePrefab;
                        break;
                    case PieceType.TripleL3:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.tripleL3PiecePrefab;
                        break;
                    case PieceType.TripleL4:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.tripleL4PiecePrefab;
                        break;
                    case PieceType.QuadrupleFat:
                        piecePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.quadrupleFatPiecePrefab;
                        break;
                }

                var pieceInstance = Instantiate(piecePrefab);
                // Passing false keeps the prefab's local position relative to its slot.
                pieceInstance.transform.SetParent(pieceContainers[i], false);

                var pieceController = pieceInstance.GetComponent<PieceController>();
                pieceControllers.Add(pieceController);
                // The slot container is passed so that a piece dropped without being placed can
                // animate back into it.
                pieceController.Initialize(piece, canvas, pieceContainers[i]); 
            }
        }
    }

    private void OnPiecePutOnTile(Piece piece, Tile tile)
    {
        foreach (var pieceController in pieceControllers)
        {
            if (pieceController.Piece == piece)
            {
                // Only the first match is removed. Breaking right away stops the loop from
                // continuing over a list it has just changed.
                pieceControllers.Remove(pieceController);
                break;
            }
        }
    }

    private void OnSceneCleaned()
    {
        foreach (var pieceController in pieceControllers)
        {
            Destroy(pieceController.gameObject);
        }

        pieceControllers = new List<PieceController>();
    }
}
