using UnityEngine;

public class PurchaseRestoreBehaviour : MonoBehaviour
{
    // Use this for initialization
	void Start ()
	{
	    // Before the store finishes initializing, this call returns early and sets no marker.
	    IapManager.Instance.RestorePurchases();
	}
}
