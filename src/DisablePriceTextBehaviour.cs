using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the localized price for removing ads on a UI Text.
/// </summary>
public class DisablePriceTextBehaviour : MonoBehaviour
{
    private Text _text;

    void Start()
    {
        _text = GetComponent< Text >();
        // When no IAP manager exists, the text keeps whatever the scene set.
        if(SingletonMonoBehaviour<IapManager>.IsInstantiated)
        {
            _text.text = SingletonMonoBehaviour<IapManager>.Instance.DisableAdsLocalizedPrice;
            // The price may arrive only once IAP initializes, so the text updates then too.
            SingletonMonoBehaviour<IapManager>.Instance.IapInitialized += OnIapInitialized;
        }
    }

    void OnDestroy()
    {
        if (SingletonMonoBehaviour<IapManager>.IsInstantiated)
            SingletonMonoBehaviour<IapManager>.Instance.IapInitialized -= OnIapInitialized;
    }

    void OnIapInitialized()
    {
        _text.text = SingletonMonoBehaviour<IapManager>.Instance.DisableAdsLocalizedPrice;
    }

    /// <summary>
    /// OnEnable runs before Start, when _text is still null the first time; the empty catch
    /// swallows that case.
    /// </summary>
    void OnEnable()
    {
        if (SingletonMonoBehaviour<IapManager>.IsInstantiated)
        {
            try
            { 
            _text.text = SingletonMonoBehaviour<IapManager>.Instance.DisableAdsLocalizedPrice;
            }
            catch {}
        }
    }
}
