/*
 * Adds one AdNetwork component per entry in networkTypes to this object, keeps it alive across
 * scenes, and exposes static methods through the _singleton set in Awake. CacheAds and ShowAd read
 * _singleton, so Awake must have run before either is called. ShowAd is a coroutine: it shows the
 * first ready network's ad, waits until that network reports it finished, then recaches and counts
 * the ad against maxAdsPerSession.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class AdController : MonoBehaviour
{
	/// <summary>
	/// The bool is copied into networks and decides whether CacheAds requests ads for that network.
	/// </summary>
	private Dictionary<System.Type, bool> networkTypes = new Dictionary<System.Type, bool> { { typeof(TestNetwork), true } };

	private Dictionary<AdNetwork, bool> networks = new Dictionary<AdNetwork, bool> ();

    static bool isAdShowing = false;

	[SerializeField]
	private int maxAdsPerSession = 3;

    [HideInInspector]
    public static int adsShownThisSession = 0;

    public static bool IsAdShowing { get { return isAdShowing; } }
    public static int AdsShownThisSession { get { return adsShownThisSession; } }

	private static AdController _singleton;

	void Awake() 
	{

		foreach(KeyValuePair <System.Type, bool> network in networkTypes)
		{
			try 
			{
				// The cast throws InvalidCastException if the added component is not an AdNetwork,
				// and the catch then skips that type.
				AdNetwork adNetwork = (AdNetwork)gameObject.AddComponent(network.Key);
				adNetwork.Init();
				networks.Add(adNetwork, network.Value);
			} catch (InvalidCastException) {
				Debug.LogError("AD WRAPPER: Woah! Looks like your type " + network.Key + " doesn't inherit from the AdNetwork class. You should make sure that happens!");
			}
		}

		DontDestroyOnLoad(this.gameObject);

		_singleton = this;
	}

	// Use this for initialization
	void Start()
	{
        CacheAds();
        StartCoroutine(ShowAd());
	}
		
	public static void CacheAds()
	{
		foreach(KeyValuePair<AdNetwork, bool> network in _singleton.networks)
		{
			if (network.Value)
			{
				_singleton.StartCoroutine(network.Key.CacheAd());
			}
		}
	}

    public static IEnumerator ShowAd(string location = "")
	{
		// Once adsShownThisSession reaches the cap (3 by default), the call only logs and shows
		// nothing.
		if (adsShownThisSession < _singleton.maxAdsPerSession)
		{
			foreach(var network in _singleton.networks)
			{
				if(network.Key.AdIsReady)
				{
                    isAdShowing = true;
					network.Key.ShowAd ();

					// Checks once per frame because each yield of null resumes on the next frame.
					while (!network.Key.AdFinishedShowing) 
					{
						yield return null;
					}

                    isAdShowing = false;
					CacheAds ();
					// The count rises only after an ad finishes, so a call where no network is
					// ready uses none of the session's allowance.
					adsShownThisSession++;
					break;
				}
			}
		} else {
			Debug.Log ("AD WRAPPER: Max amount of ads already shown this session! No ad shown.");
		}
	}
}
