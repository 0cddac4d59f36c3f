using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Interface for Custom Native Template client in ad loader flow.
    internal interface ICustomNativeTemplateClient
    {
        // Returns the template id for this custom native template ad.
        string GetTemplateId();

        // Returns the image asset for the given asset key.
        byte[] GetImageByteArray(string key);

        // Returns all available asset names.
        List<string> GetAvailableAssetNames();

        // Returns a string asset for the given asset key.
        string GetText(string key);

        // Lets the client decide what to do for performing a click on this
        // native ad's asset with the specified assetName.
        void PerformClick(string assetName);

        // Lets the client decide what to do for recording an impression for
        // this native ad.
        void RecordImpression();
    }
}
