/*
 * Views one board tile and the block view it currently holds. AppearBlock and PutBlock both create
 * a block view as a child of this tile; they differ only in which BlockController initializer they
 * call. Moving or exploding hands the work to the block view and then forgets it, so
 * BlockController is null whenever no block view is tracked.
 */
using UnityEngine;
using UnityEngine.UI;

public class TileController : MonoBehaviour
{
    [SerializeField] private RectTransform rectTransform;
    
    private Tile tile;
    private Canvas canvas;
    /// <summary>
    /// Holds the latest block view created on this tile, or null after a move or an explosion.
    /// </summary>
    private BlockController blockController;

    public void Initialize(Tile tile, Canvas canvas)
    {
        this.tile = tile;
        this.canvas = canvas;
    }

    public void AppearBlock(Block block)
    {
        var blockPrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.blockPrefab;
        var blockInstance = Instantiate(blockPrefab);
        blockInstance.transform.SetParent(rectTransform, false);

        blockController = blockInstance.GetComponent<BlockController>();
        blockController.InitializeAppear(block, canvas);
    }

    public void PutBlock(Block block)
    {
        var blockPrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.blockPrefab;
        var blockInstance = Instantiate(blockPrefab);
        blockInstance.transform.SetParent(rectTransform, false);

        blockController = blockInstance.GetComponent<BlockController>();
        blockController.InitializePut(block, canvas);
    }

    public void MoveBlockToDirectionByTileCount(Direction direction, int tileCount)
    {
        if (blockController != null)
        {
            // The block view runs its own move. Clearing the reference means BoardController's
            // idle animation no longer finds it through this tile.
            blockController.MoveToDirectionByTileCount(direction, tileCount);
            blockController = null;
        }
    }
    
    public void ExplodeBlock()
    {
        if (blockController != null)
        {
            blockController.Explode();
            blockController = null;
        }
    }

    public Tile Tile
    {
        get { return tile; }
    }

    public BlockController BlockController
    {
        get { return blockController; }
    }
}
