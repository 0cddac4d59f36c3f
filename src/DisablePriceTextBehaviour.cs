/*
 * Shows the ads-removal price from IapManager in the attached Text, refreshing it on start, on
 * each enable and when IAP finishes initializing.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisablePriceTextBehaviour : MonoBehaviour
{
    private Text _text;

    void Start()
    {
        _text = GetComponent< Text >();
        if(IapManager.IsInstantiated)
        {
            _text.text = IapManager.Instance.DisableAdsLocalizedPrice;
            // The price may arrive only once IAP initializes, so the text updates then too.
            IapManager.Instance.IapInitialized += OnIapInitialized;
        }
    }

    void OnDestroy()
    {
        if (IapManager.IsInstantiated)
            IapManager.Instance.IapInitialized -= OnIapInitialized;
    }

    void OnIapInitialized()
    {
        _text.text = IapManager.Instance.DisableAdsLocalizedPrice;
    }

    void OnEnable()
    {
        if (IapManager.IsInstantiated)
        {
            try
            { 
            // On the first activation OnEnable runs before Start, so _text is still null here; the
            // empty catch absorbs that and Start sets the text instead.
            _text.text = IapManager.Instance.DisableAdsLocalizedPrice;
            }
            catch {}
        }
    }
}
