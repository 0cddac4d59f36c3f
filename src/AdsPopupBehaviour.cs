using System.Collections;
using UnityEngine;

/// <summary>
/// Holds the low energy (watch an ad), buy hints and disable ads popups as children; this object
/// stays active so the popups can be opened from any script.
/// </summary>
public class AdsPopupBehaviour : SingletonPerSceneMonoBehaviour<AdsPopupBehaviour>
{
    [SerializeField] private GameObject _adPopup;
    [SerializeField] private GameObject _buyHintsPopup;
    [SerializeField] private GameObject _disableAdPopup;

    private void Start()
    {
        _adPopup.SetActive(false);
        _buyHintsPopup.SetActive(false);
        _disableAdPopup.SetActive(false);
    }

    public void ShowAdPopup()
    {
        ShowPopup(_adPopup);
    }

    public void ShowBuyHintsPopup()
    {
        ShowPopup(_buyHintsPopup);
    }

    public void ShowDisableAdPopup()
    {
        ShowPopup(_disableAdPopup);
    }

    /// <summary>
    /// Hides the buy hints popup alone; whoever opened it clears the screen fade.
    /// </summary>
    public void HideBuyHintsPopup()
    {
        _buyHintsPopup.SetActive(false);
    }

    /// <summary>
    /// Closes whichever popup is open, fading the screen back in.
    /// </summary>
    public void ClosePopup()
    {
        if (!_adPopup.activeSelf && !_buyHintsPopup.activeSelf && !_disableAdPopup.activeSelf)
            return;

        _adPopup.SetActive(false);
        _buyHintsPopup.SetActive(false);
        _disableAdPopup.SetActive(false);
        AudioManager.Instance.PlayActionSound(ActionSoundType.PopupHide);
        StartCoroutine(ScreenFadePanelBehaviour.Instance.FadeOut(0.3f, 0.5f));
    }

    private void ShowPopup(GameObject popup)
    {
        // Repeated calls while shown are ignored, which keeps a second fade from starting.
        if (popup.activeSelf)
            return;

        popup.SetActive(true);
        AudioManager.Instance.PlayActionSound(ActionSoundType.PopupShow);
        StartCoroutine(ScreenFadePanelBehaviour.Instance.FadeIn(0.3f, 0.5f));
    }
}
