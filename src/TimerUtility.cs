using System;
using System.Collections;
using UnityEngine;

public class TimerUtility : GenericSingletonMonoBehaviour<TimerUtility>
{
    /// <summary>
    /// Calls the callback once, with the scope's name, when that much game time has passed.
    /// </summary>
    public void RegisterTimer(float seconds, CountdownScope countdownScope, Action<string> callback)
    {
        StartCoroutine(TimerCoroutine(seconds, countdownScope, callback));
    }

    private IEnumerator TimerCoroutine(float seconds, CountdownScope countdownScope, Action<string> callback)
    {
        yield return new WaitForSeconds(seconds);
        callback(countdownScope.ToString());
    }
}
