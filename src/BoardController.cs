/*
 * Builds the on-screen grid of tile views from a Board and keeps it in step with gameplay events.
 * Handlers subscribed in OnEnable find each TileController whose Tile matches the event's tile and
 * pass it the block action: appear, put, move or explode. Until a board-initialized event reaches
 * PopulateBoard, tileControllers is empty and these handlers find nothing. Start launches one
 * endless coroutine per block color, and each one periodically plays an idle animation on every
 * block of that color.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoardController : MonoBehaviour
{
    [Header("References")]
    [SerializeField] private Canvas canvas;
    [SerializeField] private RectTransform tileContainer;
    [SerializeField] private GridLayoutGroup tileContainerGridLayoutGroup;

    /// <summary>
    /// One view per board cell, in x-major order. PopulateBoard and OnSceneCleaned each assign a
    /// fresh list here.
    /// </summary>
    private List<TileController> tileControllers;

    private void Awake()
    {
        tileControllers = new List<TileController>();
        // Cells are square with tileSizeByPixels on each side, which matches the container size
        // that PopulateBoard computes.
        tileContainerGridLayoutGroup.cellSize = new Vector2(GenericSingletonMonoBehaviour<SceneParameters>.Instance.tileSizeByPixels, GenericSingletonMonoBehaviour<SceneParameters>.Instance.tileSizeByPixels);
    }

    private void OnEnable()
    {
        GameplayEventManager.OnBoardInitialized += OnBoardInitialized;
        GameplayEventManager.OnTileBlockAppeared += OnTileBlockAppeared;
        GameplayEventManager.OnBlockPutOnTile += OnBlockPutOnTile;
        GameplayEventManager.OnTileMovedToDirectionByTileCount += OnTileMovedToDirectionByTileCount;
        GameplayEventManager.OnBlockOnTileExploded += OnBlockOnTileExploded;
        SceneEventManager.OnSceneCleaned += OnSceneCleaned;
    }

    private void OnDisable()
    {
        GameplayEventManager.OnBoardInitialized -= OnBoardInitialized;
        GameplayEventManager.OnTileBlockAppeared -= OnTileBlockAppeared;
        GameplayEventManager.OnBlockPutOnTile -= OnBlockPutOnTile;
        GameplayEventManager.OnTileMovedToDirectionByTileCount -= OnTileMovedToDirectionByTileCount;
        GameplayEventManager.OnBlockOnTileExploded -= OnBlockOnTileExploded;
        SceneEventManager.OnSceneCleaned -= OnSceneCleaned;
    }

    private void Start()
    {
        // The five coroutines run for this object's lifetime, each with its own color offset. They
        // read tileControllers on every pass, so they always act on the current list.
        StartCoroutine(PlayBlockAnimationByBlockColorTypeCoroutine(BlockColorType.A));
        StartCoroutine(PlayBlockAnimationByBlockColorTypeCoroutine(BlockColorType.B));
        StartCoroutine(PlayBlockAnimationByBlockColorTypeCoroutine(BlockColorType.C));
        StartCoroutine(PlayBlockAnimationByBlockColorTypeCoroutine(BlockColorType.D));
        StartCoroutine(PlayBlockAnimationByBlockColorTypeCoroutine(BlockColorType.E));
    }

    private void OnBoardInitialized(Board board)
    {
        PopulateBoard(board);
    }

    private void OnTileBlockAppeared(Tile tile, Block block)
    {
        // This is a linear scan comparing Tile references. Every matching controller is called,
        // not just the first one.
        foreach (var tileController in tileControllers)
        {
            if (tileController.Tile == tile)
            {
                tileController.AppearBlock(block);
            }
        }
    }
    
    private void OnBlockPutOnTile(Tile tile, Block block)
    {
        foreach (var tileController in tileControllers)
        {
            if (tileController.Tile == tile)
            {
                tileController.PutBlock(block);
            }
        }
    }

    private void OnTileMovedToDirectionByTileCount(Tile tile, Direction direction, int tileCount)
    {
        foreach (var tileController in tileControllers)
        {
            if (tileController.Tile == tile)
            {
                tileController.MoveBlockToDirectionByTileCount(direction, tileCount);
            }
        }
    }

    private void OnBlockOnTileExploded(Tile tile)
    {
        foreach (var tileController in tileControllers)
        {
            if (tileController.Tile == tile)
            {
                tileController.ExplodeBlock();
            }
        }
    }

    /// <summary>
    /// Creates one tile view per board cell, then gives block views to the cells that already hold
    /// a block.
    /// </summary>
    private void PopulateBoard(Board board)
    {
        tileControllers = new List<TileController>();

        // The container's side is board.Size tiles long. For example, size 8 with 60-pixel tiles
        // gives a 480 by 480 container.
        tileContainer.sizeDelta = new Vector2(board.Size * GenericSingletonMonoBehaviour<SceneParameters>.Instance.tileSizeByPixels, board.Size * GenericSingletonMonoBehaviour<SceneParameters>.Instance.tileSizeByPixels);
        
        // Views are created x-major: [0,0], [0,1], [0,2], then [1,0] and so on. The
        // GridLayoutGroup places children in sibling order, so this order decides which Tile lands
        // in which grid cell.
        for (var x = 0; x < board.Size; x++)
        {
            for (var y = 0; y < board.Size; y++)
            {
                var tile = board.Tiles[x, y];
                var tilePrefab = GenericSingletonMonoBehaviour<PrefabReferences>.Instance.tilePrefab;
                var tileInstance = Instantiate(tilePrefab);
                // Passing false keeps the prefab's local layout values, which leaves positioning
                // to the grid layout.
                tileInstance.transform.SetParent(tileContainer, false);

                var tileController = tileInstance.GetComponent<TileController>();
                tileControllers.Add(tileController);
                tileController.Initialize(tile, canvas);
            }
        }

        // Existing blocks are added only after every tile view exists, and they go through the
        // same PutBlock path as a placed block.
        foreach (var tileController in tileControllers)
        {
            // Cells whose Tile is null are skipped, and so are tiles without a block.
            if (tileController.Tile != null)
            {
                if(tileController.Tile.Block != null)
                {
                    var tile = tileController.Tile;
                    var block = tile.Block;
                    tileController.PutBlock(block);
                }
            }
        }
    }

    /// <summary>
    /// Destroying each tile object also removes its child block views. The new empty list then
    /// leaves the handlers and coroutines with nothing to act on until the next populate.
    /// </summary>
    private void OnSceneCleaned()
    {
        foreach (var tileController in tileControllers)
        {
            Destroy(tileController.gameObject);
        }

        tileControllers = new List<TileController>();
    }

    private IEnumerator PlayBlockAnimationByBlockColorTypeCoroutine(BlockColorType blockColorType)
    {
        // Any color outside A to E keeps a zero offset.
        var initialDelay = 0f;

        switch (blockColorType)
        {
            case BlockColorType.A:
                initialDelay = GenericSingletonMonoBehaviour<SceneParameters>.Instance.animationPlayOffsetBlockColorTypeA;
                break;
            case BlockColorType.B:
                initialDelay = GenericSingletonMonoBehaviour<SceneParameters>.Instance.animationPlayOffsetBlockColorTypeB;
                break;
            case BlockColorType.C:
                initialDelay = GenericSingletonMonoBehaviour<SceneParameters>.Instance.animationPlayOffsetBlockColorTypeC;
                break;
            case BlockColorType.D:
                initialDelay = GenericSingletonMonoBehaviour<SceneParameters>.Instance.animationPlayOffsetBlockColorTypeD;
                break;
            case BlockColorType.E:
                initialDelay = GenericSingletonMonoBehaviour<SceneParameters>.Instance.animationPlayOffsetBlockColorTypeE;
                break;
        }

        while (true)
        {
            // Each wait is the color's fixed offset plus a fresh random amount between min and
            // max. For example, an offset of 0.5 with a range of 2 to 4 gives a wait between 2.5
            // and 4.5 seconds.
            var delay = initialDelay + Random.Range(GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockAnimationPlayDelayMin, GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockAnimationPlayDelayMax);

            yield return new WaitForSeconds(delay);

            var isPlayAnimation01 = true;
            // The integer overload excludes the upper bound, so the index is 0 or 1. Each value
            // picks one of the two animations with equal chance for this whole pass.
            var randomAnimationIndex = Random.Range(0, 2);
            if(randomAnimationIndex == 0)
            {
                isPlayAnimation01 = true;
            }
            else if(randomAnimationIndex == 1)
            {
                isPlayAnimation01 = false;
            }

            foreach (var tileController in tileControllers)
            {
                // Tiles without a block view are skipped. The chosen animation plays on every
                // block of this color at the same moment.
                if (tileController.BlockController != null && tileController.BlockController.Block.BlockColorType == blockColorType)
                {
                    if (isPlayAnimation01)
                    {
                        tileController.BlockController.PlayAnimation01();
                    }
                    else
                    {
                        tileController.BlockController.PlayAnimation02();
                    }
                }
            }
        }
    }
}
