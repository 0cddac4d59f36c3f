/*
 * Shows and hides the credits popup together with the scene's screen fade panel. Start caches the
 * animator and deactivates the object; ShowPopup activates it and fades the backdrop up to half
 * alpha over 0.3 seconds. ClosePopup fires the Hide trigger and starts a coroutine that waits out
 * the clip, fades the backdrop down and deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class CreditsPopupBehaviour : SingletonPerSceneMonoBehaviour<CreditsPopupBehaviour>
{
    private Animator _popupAnimator;

    private void Start()
    {
        _popupAnimator = GetComponent<Animator>();
        gameObject.SetActive(false);
    }


    public void ShowPopup()
    {
        // Guards against a second show restarting the fade while the popup is already open.
        if(gameObject.activeSelf)
            return;
        
        gameObject.SetActive(true);
        StartCoroutine(ScreenFadePanelBehaviour.Instance.FadeIn(0.3f, 0.5f));
    }

    public void ClosePopup()
    {
        if(!gameObject.activeSelf)
            return;

        
        _popupAnimator.SetTrigger("Hide");
        StartCoroutine(DisableDelayed());
    }

    private IEnumerator DisableDelayed()
    {
        // Waits briefly so the animator has switched to the Hide clip before its length is read
        // below.
        yield return new WaitForSeconds(0.1f);
        float delay = _popupAnimator.GetCurrentAnimatorClipInfo(0)[0].clip.length;
        // The fade-out lasts as long as the Hide clip and starts from alpha 0.5, the level FadeIn
        // reached in ShowPopup.
        yield return StartCoroutine(ScreenFadePanelBehaviour.Instance.FadeOut(delay, 0.5f));
        gameObject.SetActive(false);
    }
}
