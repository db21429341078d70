/// <summary>
/// Static hub of parameterless scene and UI events. Buttons call the Trigger methods, and
/// components such as ScorePanel subscribe in OnEnable and unsubscribe in OnDisable. Each Trigger
/// runs every current handler synchronously, in subscription order, and does nothing when none are
/// attached. Because the events are static they outlive scenes, so a subscriber that never removes
/// itself stays referenced by the event.
/// </summary>
public class SceneEventManager
{
    /// <summary>
    /// Shared handler signature: no arguments and no result.
    /// </summary>
    public delegate void VoidEvent();
    public static event VoidEvent OnInputEnabled;
    public static event VoidEvent OnInputDisabled;
    public static event VoidEvent OnSceneCleaned;
    public static event VoidEvent OnPlayButtonClicked;
    public static event VoidEvent OnRestartButtonClicked;
    public static event VoidEvent OnPauseButtonClicked;
    public static event VoidEvent OnHomeButtonClicked;
    public static event VoidEvent OnTutorialButtonClicked;
    public static event VoidEvent OnTutorialNextButtonClicked;
    public static event VoidEvent OnTutorialDoneButtonClicked;
    public static event VoidEvent OnSoundButtonClicked;

    public static void TriggerInputEnabled()
    {
        // A null event means no subscribers, and invoking it would throw NullReferenceException,
        // so this check prevents that. Every Trigger below follows the same pattern.
        if (OnInputEnabled != null)
        {
            // If a handler throws, the remaining handlers are skipped and the exception reaches
            // the button that called Trigger.
            OnInputEnabled();
        }
    }

    public static void TriggerInputDisabled()
    {
        if (OnInputDisabled != null)
        {
            OnInputDisabled();
        }
    }

    public static void TriggerSceneCleaned()
    {
        if (OnSceneCleaned != null)
        {
            OnSceneCleaned();
        }
    }

    public static void TriggerPlayButtonClicked()
    {
        if (OnPlayButtonClicked != null)
        {
            OnPlayButtonClicked();
        }
    }

    public static void TriggerRestartButtonClicked()
    {
        if (OnRestartButtonClicked != null)
        {
            OnRestartButtonClicked();
        }
    }

    public static void TriggerPauseButtonClicked()
    {
        if (OnPauseButtonClicked != null)
        {
            OnPauseButtonClicked();
        }
    }

    public static void TriggerHomeButtonClicked()
    {
        if (OnHomeButtonClicked != null)
        {
            OnHomeButtonClicked();
        }
    }
    public static void TriggerTutorialButtonClicked()
    {
        if (OnTutorialButtonClicked != null)
        {
            OnTutorialButtonClicked();
        }
    }

    public static void TriggerTutorialNextButtonClicked()
    {
        if (OnTutorialNextButtonClicked != null)
        {
            OnTutorialNextButtonClicked();
        }
    }

    public static void TriggerTutorialDoneButtonClicked()
    {
        if (OnTutorialDoneButtonClicked != null)
        {
            OnTutorialDoneButtonClicked();
        }
    }

    public static void TriggerSoundButtonClicked()
    {
        if (OnSoundButtonClicked != null)
        {
            OnSoundButtonClicked();
        }
    }
}
