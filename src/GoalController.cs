/*
 * Shows the current goal as a count and a block color icon. When a goal is completed, it spawns
 * floating text over the goal panel showing that goal's points. Both updates arrive through
 * gameplay events that are subscribed only while this object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoalController : MonoBehaviour
{
    [SerializeField] private Canvas canvas;

    [SerializeField] private RectTransform goalPanel;
    [SerializeField] private Text countText;
    [SerializeField] private Image blockColorTypeImage;

    private void OnEnable()
    {
        GameplayEventManager.OnGoalUpdated += OnGoalUpdated;
        GameplayEventManager.OnGoalCompleted += OnGoalCompleted;
    }

    private void OnDisable()
    {
        GameplayEventManager.OnGoalUpdated -= OnGoalUpdated;
        GameplayEventManager.OnGoalCompleted -= OnGoalCompleted;
    }

    private void OnGoalUpdated(Goal goal)
    {
        PopulateCountText(goal.Count);
        PopulateBlockColorTypeImage(goal.BlockColorType);
    }

    private void OnGoalCompleted(Goal goal)
    {
        // Points come from GameplayParameters by goal type. Any other goal type leaves the score
        // at 0, and a floating 0 is still shown.
        var score = 0;
        switch (goal.GoalType)
        {
            case GoalType.Five:
                score = GenericSingletonMonoBehaviour<GameplayParameters>.Instance.goal5Points;
                break;
            case GoalType.Ten:
                score = GenericSingletonMonoBehaviour<GameplayParameters>.Instance.goal10Points;
                break;
            case GoalType.Fifteen:
                score = GenericSingletonMonoBehaviour<GameplayParameters>.Instance.goal15Points;
                break;
        }

        InstantiateFloatingText(score);
    }

    private void PopulateCountText(int count)
    {
        // The count gets an x suffix, so 5 becomes "5x".
        countText.text = count + "x";
    }

    private void PopulateBlockColorTypeImage(BlockColorType blockColorType)
    {
        // A color not listed here leaves the previous sprite in place.
        switch (blockColorType)
        {
            case BlockColorType.A:
                blockColorTypeImage.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeA;
                break;
            case BlockColorType.B:
                blockColorTypeImage.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeB;
                break;
            case BlockColorType.C:
                blockColorTypeImage.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeC;
                break;
            case BlockColorType.D:
                blockColorTypeImage.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeD;
                break;
            case BlockColorType.E:
                blockColorTypeImage.sprite = GenericSingletonMonoBehaviour<AssetReferences>.Instance.blockColorTypeE;
                break;
        }
    }

    private void InstantiateFloatingText(int score)
    {
        var floatingTextGameObject = Instantiate(GenericSingletonMonoBehaviour<PrefabReferences>.Instance.floatingTextPrefab);
        // This SetParent call keeps world position, so the local scale is set back to 1 right
        // after to undo any scale change the re-parenting caused.
        floatingTextGameObject.GetComponent<RectTransform>().SetParent(canvas.GetComponent<RectTransform>());
        // As the last sibling, the text draws above the other canvas children.
        floatingTextGameObject.GetComponent<RectTransform>().SetAsLastSibling();
        floatingTextGameObject.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // The text starts at the goal panel's world position, and FloatingTextController animates
        // it from there once its Start runs.
        floatingTextGameObject.GetComponent<FloatingTextController>().Initialize(score, goalPanel.position);
    }
}
