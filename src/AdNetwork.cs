/*
 * Base class that tracks one ad provider's readiness and completion. Subclasses implement OnInit,
 * OnCacheRequested and OnShowAd, and report back through CacheSuccess, CacheFail and
 * FinishShowingAd. Callers run Init once, run CacheAd as a coroutine, call ShowAd when AdIsReady
 * is true, and poll AdFinishedShowing.
 */
using UnityEngine;
using System.Collections;

public abstract class AdNetwork : MonoBehaviour
{
	public enum CacheStatus
	{
		NotStarted,
		Success,
		Failure
	}



	public bool AdFinishedShowing { get { return adFinishedShowing; } }
	public bool AdIsReady { get { return adIsReady; } }

    protected bool adFinishedShowing = false;
    protected bool adIsReady = false;

    public CacheStatus cacheStatus;

    public void Init()
	{
		DontDestroyOnLoad(this);

		OnInit();
	}

	public IEnumerator CacheAd()
	{
		// Returns at once, leaving cacheStatus unchanged, if an ad is already cached.
		if (AdIsReady)
		{
			Debug.Log("ADS: ad from " + this.GetType().Name + " is already cached, exiting cache method.");
			yield break;
		}

		cacheStatus = CacheStatus.NotStarted;

		OnCacheRequested();
	}

	public void ShowAd(string location = null)
	{
		adFinishedShowing = false;
		OnShowAd(location);
	}

	protected void FinishShowingAd(string message = null)
	{
		adFinishedShowing = true;
		// Clearing adIsReady lets the next CacheAd request a fresh ad.
		adIsReady = false;
	}

	protected void CacheSuccess(string message = null)
	{
		adIsReady = true;
		cacheStatus = CacheStatus.Success;
	}

	protected void CacheFail(string message = null)
	{
		adIsReady = false;
        cacheStatus = CacheStatus.Failure;
        OnCacheFail();
	}

    protected virtual void OnCacheFail()
    {
        // By default a failed cache immediately starts another request, and subclasses can
        // override this.
        StartCoroutine(CacheAd());
    }

    protected abstract void OnInit();
	protected abstract void OnCacheRequested(string location = null);
	protected abstract void OnShowAd(string location = null);
}
