/*
 * Flashes a "no connection" popup whenever AdsManager raises NoConnectionAvailableEvent. The popup
 * is the first Image object among the children, toggled six times at half-second steps and then
 * forced off; _active drops events that arrive while a flash is running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NoConnectionPopupBehaviour : MonoBehaviour
{
    private GameObject _noConnectionPopup;

    private bool _active;
    /// <summary>
    /// One cached wait object is reused for every step of every flash.
    /// </summary>
    private WaitForSeconds _flashWaitForSeconds = new WaitForSeconds(0.5f);

    void Start ()
    {
        _noConnectionPopup = GetComponentInChildren<Image>(true).gameObject;
        AdsManager.Instance.NoConnectionAvailableEvent += Instance_NoConnectionAvailableEvent;
	    
	}

    private void OnDestroy()
    {
        if (AdsManager.IsInstantiated)
            AdsManager.Instance.NoConnectionAvailableEvent -= Instance_NoConnectionAvailableEvent;
    }

    private void Instance_NoConnectionAvailableEvent()
    {
        StartCoroutine(FlashCoroutine());
    }

    private IEnumerator FlashCoroutine()
    {
        if(_active)
            yield break;

        _active = true;
	    // Starting from hidden, six toggles give on, off, on, off, on, off over about three
	    // seconds.
	    for(int i = 0; i < 6 ; i++)
	    {
            _noConnectionPopup.SetActive(!_noConnectionPopup.activeSelf);
            yield return _flashWaitForSeconds;
	    }

        // Forces the popup off even if it was already visible before the flash began.
        _noConnectionPopup.SetActive(false);
        _active = false;
    }
}
