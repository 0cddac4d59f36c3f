/*
 * Logs each step and reports success on every cache request, so AdIsReady becomes true as soon as
 * CacheAd runs.
 */
using UnityEngine;

public class TestNetwork : AdNetwork
{
	protected override void OnInit()
	{
		Debug.Log("Test ad network initialized!");
	}

	protected override void OnCacheRequested(string location = null)
	{
		Debug.Log ("Test ad network: cache requested!");
		CacheSuccess();
	}
		
	protected override void OnShowAd(string location = null)
	{
		Debug.Log("Test ad network: showing an ad now!");
	}
}
