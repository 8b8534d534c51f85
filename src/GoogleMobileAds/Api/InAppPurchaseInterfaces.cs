#if UNITY_ANDROID
#endif

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface represents the result of a purchase, where the onInAppPurchaseFinished callback is called.
    /// </summary>
	public interface IInAppPurchaseResult
	{
        /// <summary>
        /// Consumes the purchase in the in-app billing system so that the item can be purchased again by the player. 
        /// </summary>
		void FinishPurchase();


		string ProductId
		{
			get;
		}
	}

    /// <summary>
    /// Interface to handle in-app purchases on the ads banner and interstitials
    /// </summary>
	public interface IInAppPurchaseHandler
	{
		void OnInAppPurchaseFinished(IInAppPurchaseResult result);

		bool IsValidPurchase(string sku);

		string AndroidPublicKey
		{
			get;
		}
	}
}
