/*
 * Shows a number as text that pops in, drifts upward, shrinks away and then destroys itself.
 * Initialize has to be called right after instantiation, before Start begins the animation, so
 * that the text and position are set first.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31.ZestKit;

public class FloatingTextController : MonoBehaviour
{
    [SerializeField] private Text text;

    private void Start()
    {
        Animate();
    }

    public void Initialize(int value, Vector3 worldPosition)
    {
        text.text = value.ToString();
        GetComponent<Transform>().position = worldPosition;
    }

    private void Animate()
    {
        var textRectTransform = text.GetComponent<RectTransform>();

        // After a 0.5 s delay, the text moves to local y 80 over 1 s with a sine-in ease.
        textRectTransform.ZKlocalPositionTo(new Vector3(0, 80, 0), 1f).setEaseType(EaseType.SineIn).setDelay(0.5f).start();
        // Scale grows from 0 to full in 0.5 s, then after a further 1 s delay shrinks over 0.5 s.
        // The object is therefore destroyed about 2 s after Start.
        textRectTransform.ZKlocalScaleTo(new Vector3(1, 1, 1), 0.5f).setFrom(new Vector3(0, 0, 1)).setCompletionHandler((values) => 
        {
            textRectTransform.ZKlocalScaleTo(new Vector3(0.001f, 0.001f, 1), 0.5f).setDelay(1f).setCompletionHandler((val) => 
            {
                DestroyMe();
            }).start();
        }).start();

    }

    private void DestroyMe()
    {
        Destroy(gameObject);
    }
}
