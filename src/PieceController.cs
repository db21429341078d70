/*
 * Lets the player drag a hand piece over the board and drop it. Initialize has to run first: it
 * stores the piece, canvas and home slot, fills the block views and scales the piece down to 0.8.
 * Dragging lifts the piece onto the canvas at full scale and follows the pointer with a vertical
 * offset. On release, a raycast at the first block's position looks for a tile; if input is
 * enabled and the rules allow it, the piece is put there and this object is destroyed, and
 * otherwise it returns to its slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Prime31.ZestKit;

public class PieceController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [SerializeField] private RectTransform rectTransform;
    /// <summary>
    /// Only the first piece.Size entries are filled. Entry 0 also marks the point used to find the
    /// drop tile.
    /// </summary>
    [SerializeField] private BlockController[] blockControllers;

    private Piece piece;
    private Canvas canvas;
    private RectTransform canvasRectTransform;
    private RectTransform containerRectTransform;
    private Vector2 lastDragPosition;
    private Vector2 dragOffset;
    private bool isDragging;
    /// <summary>
    /// Starts false and changes only through the scene's input enabled and disabled events.
    /// </summary>
    private bool isInputEnabled;

    private void Awake()
    {
        // The lift is a tenth of the screen height; for example, 192 pixels on a screen 1920
        // pixels tall.
        dragOffset = new Vector2(0, Screen.height / 10f);
    }

    private void OnEnable()
    {
        SceneEventManager.OnInputEnabled += OnInputEnabled;
        SceneEventManager.OnInputDisabled += OnInputDisabled;
    }

    private void OnDisable()
    {
        SceneEventManager.OnInputEnabled -= OnInputEnabled;
        SceneEventManager.OnInputDisabled -= OnInputDisabled;
    }

    public void Initialize(Piece piece, Canvas canvas, RectTransform containerRectTransform)
    {
        this.piece = piece;
        this.canvas = canvas;
        this.canvasRectTransform = canvas.GetComponent<RectTransform>();
        this.containerRectTransform = containerRectTransform;

        PopulateBlocks();

        foreach (var blockController in blockControllers)
        {
            blockController.GetComponent<RectTransform>().sizeDelta = new Vector2(GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockSizeByPixels, GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockSizeByPixels);
        }

        transform.localScale = new Vector3(0.8f, 0.8f, 1);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
        // Moving the piece to the canvas root as its last sibling draws it above the board and the
        // hand while it is dragged.
        rectTransform.SetParent(canvasRectTransform, false);
        rectTransform.SetAsLastSibling();

        GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PICK");

        transform.localScale = new Vector3(1, 1, 1);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Averages the new pointer position with the previous one. For example, a pointer at
        // (100,200) after (90,180) puts the piece at (95,190) plus the offset. A zero last
        // position marks the first event of a drag.
        if(lastDragPosition != Vector2.zero)
        {
            rectTransform.position = (eventData.position + lastDragPosition) / 2f + dragOffset;
        }
        else
        {
            rectTransform.position = eventData.position + dragOffset;
        }

        lastDragPosition = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.localScale = new Vector3(1, 1, 1);

        isDragging = false;

        var newEventData = new PointerEventData(EventSystem.current);
        // The drop target is taken from under the first block's world position, not under the
        // pointer.
        newEventData.position = blockControllers[0].GetComponent<RectTransform>().position;

        var raycastResults = new List<RaycastResult>();
        EventSystem.current.RaycastAll(newEventData, raycastResults);

        // Becomes false only after a legal placement.
        var isReturnedToHand = true;
        if(isInputEnabled)
        {
            foreach (var result in raycastResults)
            {
                // Each hit that has a TileController is tested against the rules for that tile.
                var tileController = result.gameObject.GetComponent<TileController>();
                if (tileController != null)
                {
                    var tile = tileController.Tile;
                    if (GameplayRuleChecker.IsPutActionLegal(piece, tile))
                    {
                        isReturnedToHand = false;

                        // The model is updated before the event is raised, so listeners already
                        // see the piece on the tile. HandController drops its reference on this
                        // event, and Destroy takes effect at the end of the frame.
                        piece.PutOnTile(tile);
                        GameplayEventManager.TriggerPiecePutOnTile(piece, tile);
                        Remove();
                        
                        GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_PUT_ON_BOARD");
                        AnalyticsEventManager.SendEvent("PUT:COUNT");
                    }
                }
            }
        }

        if(isReturnedToHand)
        {
            // This SetParent call keeps world position, so the tween carries the piece from where
            // it was dropped back to the slot's centre over 0.2 s.
            rectTransform.SetParent(containerRectTransform);
            rectTransform.ZKlocalPositionTo(Vector3.zero, 0.2f).start();

            GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfx("PIECE_RETURN_TO_HAND");

            transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }

        // Clears the smoothing state so the next drag does not average against this one.
        lastDragPosition = Vector2.zero;
    }

    public Piece Piece
    {
        get { return piece; }
    }

    private void OnInputEnabled()
    {
        isInputEnabled = true;
    }

    private void OnInputDisabled()
    {
        isInputEnabled = false;
    }

    private void PopulateBlocks()
    {
        // Block view i shows piece block i.
        for (var i = 0; i < piece.Size; i++)
        {
            blockControllers[i].InitializeFromPiece(piece.Blocks[i], canvas);
        }
    }

    private void Remove()
    {
        Destroy(gameObject);
    }
}
