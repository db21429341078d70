using UnityEngine;

/// <summary>
/// Instance is the live component of type T in the scene, found on first use, so it works from any
/// script's Awake.
/// </summary>
public class GenericSingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed component compares equal to null, so a reloaded scene finds its own.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
