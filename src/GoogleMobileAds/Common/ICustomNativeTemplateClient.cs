using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// The interface of the instantiated custom native template.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the template Id of this custom native ad template.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets the image byte array for the image asset of the specified key.
        /// </summary>
        byte[] GetImageByteArray(String key);

        /// <summary>
        /// Gets the list of asset names of this custom native ad template.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Gets the text asset of the specified key.
        /// </summary>
        String GetText(string key);

        /// <summary>
        /// Performs a click on the native ad.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records impression.
        /// </summary>
        void RecordImpression();
    }
}
