/*
 * Initialises the Facebook SDK and records an app activation both on wake and whenever the app
 * resumes. If the SDK is not ready yet, activation waits for the Init callback.
 */
using UnityEngine;
using Facebook.Unity;

public class FacebookManager : MonoBehaviour {
    #region Unity Methods
    void Awake() {
        CheckInitialize();
    }

    void OnApplicationPause(bool isPause) {
        if (!isPause) {
            CheckInitialize();
        }
    }

    #endregion

    #region Private Variables
    static InitDelegate onFacebookSDKInitialized=delegate() {
        FB.ActivateApp();
    };
    #endregion

    #region Methods
    void CheckInitialize() {
        if (FB.IsInitialized) {
            FB.ActivateApp();
        } else {
            FB.Init(onFacebookSDKInitialized);
        }
    }
    #endregion
}
