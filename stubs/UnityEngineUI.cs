// A stand-in for the Unity engine's UI, EventSystems and SceneManagement parts: only the members
// that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    // Hit by raycasts.
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    // Hit by raycasts.
    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class GridLayoutGroup : Behaviour
    {
        public Vector2 cellSize { get; set; }

        // Places the active children in child order, row by row from the top left corner, as many
        // to a row as whole cells fit across, each centred in its cell and given the cell's size.
        internal void Layout()
        {
            var area = (RectTransform)transform;
            var columns = Math.Max(1, (int)(area.sizeDelta.x / cellSize.x));
            var cells = area.children.Where(child => child.gameObject.activeSelf).Cast<RectTransform>().ToList();
            for (var i = 0; i < cells.Count; i++)
            {
                cells[i].sizeDelta = cellSize;
                cells[i].localPosition = new Vector3(
                    -area.sizeDelta.x / 2f + (i % columns + 0.5f) * cellSize.x,
                    area.sizeDelta.y / 2f - (i / columns + 0.5f) * cellSize.y, 0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();

        // Every active object with an Image or a Text whose rectangle holds the point, topmost
        // (drawn last) first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            raycastResults.AddRange(Host.SceneObjects
                .Where(gameObject => gameObject.activeInHierarchy
                    && (gameObject.GetComponent<UI.Image>() != null || gameObject.GetComponent<UI.Text>() != null)
                    && ((RectTransform)gameObject.transform).Contains(eventData.position))
                .Reverse()
                .Select(gameObject => new RaycastResult { gameObject = gameObject }));
        }
    }

    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
        public Vector2 position { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Unloads the current scene, then builds and starts the one the host registered.
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
    }
}
