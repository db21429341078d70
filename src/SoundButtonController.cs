/*
 * Toggles sound effects each time SceneEventManager reports a sound-button click. Each toggle
 * switches the AudioProducer2D effects flag and sets every assigned button image to the matching
 * on or off sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonController : MonoBehaviour {

    #region Private Variables
    [SerializeField] Image[] soundButtons;
    bool isSoundOn;
    #endregion

    void OnEnable() {
        SceneEventManager.OnSoundButtonClicked+=OnSoundButtonClicked;
    }
    void OnDisable() {
        SceneEventManager.OnSoundButtonClicked-=OnSoundButtonClicked;
    }

    void Start() {
        // Only decides what the first click does, which is turn effects off. Start runs once per
        // component, so the flag survives disabling and re-enabling.
        isSoundOn=true;
    }

    #region Event Handler
    void OnSoundButtonClicked() {
        if (isSoundOn) {
            isSoundOn=false;
            DisableSound();
        } else {
            isSoundOn=true;
            EnableSound();
        }
    }
    #endregion

    #region Methods
    void EnableSound() {
        GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.SetSfxOn(true);

        foreach (Image soundButton in soundButtons) {
            soundButton.sprite=GenericSingletonMonoBehaviour<AssetReferences>.Instance.soundButtonOn;
        }
    }

    void DisableSound() {
        GenericSingletonMonoBehaviour<AudioProducer2D>.Instance.SetSfxOn(false);

        foreach (Image soundButton in soundButtons) {
            soundButton.sprite=GenericSingletonMonoBehaviour<AssetReferences>.Instance.soundButtonOff;
        }
    }
    #endregion
}
