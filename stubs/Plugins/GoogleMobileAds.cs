// Stand-in for the Google Mobile Ads plug-in (no ad network): a loaded request counts as filled,
// Show and Hide print what the screen would show, and Close (the user's tap) raises AdClosed.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        readonly AdPosition position;
        bool loaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void Show()
        {
            if (loaded)
            {
                UnityEngine.Engine.Print("ad: banner shown at " + position);
            }
        }

        public void Hide()
        {
            UnityEngine.Engine.Print("ad: banner hidden");
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class InterstitialAd
    {
        /// <summary>
        /// The interstitial on the screen, if any.
        /// </summary>
        public static InterstitialAd shown;

        bool loaded;

        public event System.EventHandler<System.EventArgs> AdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            shown = this;
            UnityEngine.Engine.Print("ad: interstitial shown");
        }

        public void Close()
        {
            shown = null;
            UnityEngine.Engine.Print("ad: interstitial closed");
            AdClosed?.Invoke(this, System.EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
