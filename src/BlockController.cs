/*
 * Drives the on-screen view of one board block. An Initialize method stores the Block and Canvas,
 * may size the RectTransform from SceneParameters, and picks the sprite and animator controller by
 * the block's BlockColorType. After that, callers can tween the block down and destroy it, pop and
 * destroy it with a color sound, or fire animator triggers. Sizes and durations come from the
 * SceneParameters singleton, and sprites and controllers come from AssetReferences.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.ZestKit;

public class BlockController : MonoBehaviour
{
    /// <summary>
    /// These serialized references are wired in the inspector. The Initialize, move, explode and
    /// animation methods dereference them, so none may be left empty on the prefab.
    /// </summary>
    [SerializeField]
    RectTransform rectTransform;

    [SerializeField]
    Image image;

    [SerializeField]
    Animator animator;

    /// <summary>
    /// Set by each Initialize method. PopulateImage, SetAnimatorController and Explode switch on
    /// its BlockColorType, so an Initialize call must come first.
    /// </summary>
    Block block;

    /// <summary>
    /// Only MoveToDirectionByTileCount reads this, as the parent a moving block is lifted into.
    /// </summary>
    Canvas canvas;

    public Block Block
    {
        get
        {
            return block;
        }
    }

    /// <summary>
    /// Sizes the block square to blockSizeByPixels, then hides it through Appear until
    /// blockMoveTweenDuration has passed.
    /// </summary>
    public void InitializeAppear(Block block, Canvas canvas)
    {
        this.block = block;
        this.canvas = canvas;

        rectTransform.sizeDelta = new Vector2(GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockSizeByPixels, GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockSizeByPixels);
        PopulateImage();
        SetAnimatorController();
        Appear();
    }

    /// <summary>
    /// Works like InitializeAppear, but the block is visible at once.
    /// </summary>
    public void InitializePut(Block block, Canvas canvas)
    {
        this.block = block;
        this.canvas = canvas;

        rectTransform.sizeDelta = new Vector2(GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockSizeByPixels, GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockSizeByPixels);
        PopulateImage();
        SetAnimatorController();
    }

    /// <summary>
    /// Keeps the current sizeDelta and changes only the sprite and the animator controller.
    /// </summary>
    public void InitializeFromPiece(Block block, Canvas canvas)
    {
        this.block = block;
        this.canvas = canvas;

        PopulateImage();
        SetAnimatorController();
    }
       
    public void MoveToDirectionByTileCount(Direction direction, int tileCount)
    {
        // Reparenting with worldPositionStays set to true keeps the block where it is on screen
        // while freeing it from its old parent. Making it the last sibling draws it above the
        // other canvas children.
        rectTransform.SetParent(canvas.GetComponent<RectTransform>(), true);
        rectTransform.SetAsLastSibling(); 

        // Only the y axis changes, and it goes downward. For example, tileSizeByPixels 100 and
        // tileCount 3 give an offset of (0, -300).
        Vector2 movePosition = rectTransform.anchoredPosition + new Vector2(0, -1 * GenericSingletonMonoBehaviour<SceneParameters>.Instance.tileSizeByPixels * tileCount);
     
        // The tween runs for blockMoveTweenDuration and destroys this object when done, so the
        // controller cannot be used again after a move.
        rectTransform.ZKanchoredPositionTo(movePosition, GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockMoveTweenDuration).setCompletionHandler((ITween<Vector2> value) =>
        {
            Object.Destroy(gameObject);    
        }).start();
    }

    public void Explode()
    {
        // Colors outside A to E play no sound. Each sound starts after 0.1 seconds.
        switch (block.BlockColorType)
        {
            case BlockColorType.A:
                GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfxDelayed("MINION_BLUE", 0.1f);
                break;
            case BlockColorType.B:
                GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfxDelayed("MINION_GREEN", 0.1f);
                break;
            case BlockColorType.C:
                GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfxDelayed("MINION_ORANGE", 0.1f);
                break;
            case BlockColorType.D:
                GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfxDelayed("MINION_RED", 0.1f);
                break;
            case BlockColorType.E:
                GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.PlaySfxDelayed("MINION_PURPLE", 0.1f);
                break;              
        }
                         
        // Scales the block to 1.15 and then to zero, each step taking blockExplodeTweenDuration.
        // The handler on the second tween destroys the object, which happens after twice that
        // duration.
        TweenChain tweenChain = new TweenChain();
        tweenChain.appendTween(rectTransform.ZKlocalScaleTo(new Vector2(1.15f, 1.15f), GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockExplodeTweenDuration)).appendTween(rectTransform.ZKlocalScaleTo(Vector2.zero, GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockExplodeTweenDuration).setCompletionHandler((ITween<Vector3> value) =>
        {
            Object.Destroy(gameObject);
        })).start();
    }

    public void PlayAnimation01()
    {
        // The trigger acts on the controller set by SetAnimatorController, so this needs an
        // Initialize call first.
        animator.SetTrigger("Anim01");
    }

    public void PlayAnimation02()
    {
        animator.SetTrigger("Anim02");
    }

    void Appear()
    {
        // Zero scale hides the block. The timer runs under CountdownScope.Game and restores full
        // scale after blockMoveTweenDuration, the same length as the tween in
        // MoveToDirectionByTileCount.
        rectTransform.localScale = Vector2.zero;

        TimerUtility.Instance.RegisterTimer(GenericSingletonMonoBehaviour<SceneParameters>.Instance.blockMoveTweenDuration, CountdownScope.Game, (string value) =>
        {
            rectTransform.localScale = Vector2.one;
        });
    }

    void PopulateImage()
    {
        // A color with no case leaves the previous sprite in place.
        switch (block.BlockColorType)
        {
            case BlockColorType.A:
                image.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeA;
                break;
            case BlockColorType.B:
                image.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeB;
                break;
            case BlockColorType.C:
                image.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeC;
                break;
            case BlockColorType.D:
                image.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeD;
                break;
            case BlockColorType.E:
                image.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeE;
                break;
        }
    }

    void SetAnimatorController()
    {
        // A color with no case leaves the previous controller in place.
        switch (block.BlockColorType)
        {
            case BlockColorType.A:
                animator.runtimeAnimatorController = GenericSingletonMonoBehaviour<AssetReferences>.Instance.minionTypeA;
                break;
            case BlockColorType.B:
                animator.runtimeAnimatorController = GenericSingletonMonoBehaviour<AssetReferences>.Instance.minionTypeB;
                break;
            case BlockColorType.C:
                animator.runtimeAnimatorController = GenericSingletonMonoBehaviour<AssetReferences>.Instance.minionTypeC;
                break;
            case BlockColorType.D:
                animator.runtimeAnimatorController = GenericSingletonMonoBehaviour<AssetReferences>.Instance.minionTypeD;
                break;
            case BlockColorType.E:
                animator.runtimeAnimatorController = GenericSingletonMonoBehaviour<AssetReferences>.Instance.minionTypeE;
                break;
        }
    }
}
