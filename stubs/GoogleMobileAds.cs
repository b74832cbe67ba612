// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api). It serves no ad and calls no server: it keeps
// what was loaded and whether the banner is shown, and Last holds the newest ad of each kind for a run to read.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top
    }

    public class BannerView
    {
        public static BannerView Last;
        public AdRequest Loaded;
        public bool Shown;
        public bool Destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => Last = this;

        public void LoadAd(AdRequest request) => Loaded = request;
        public void Show() => Shown = true;
        public void Hide() => Shown = false;
        public void Destroy() => Destroyed = true;
    }

    public class InterstitialAd
    {
        public static InterstitialAd Last;
        public AdRequest Loaded;
        public bool Destroyed;

        public InterstitialAd(string adUnitId) => Last = this;

        public void LoadAd(AdRequest request) => Loaded = request;
        public void Destroy() => Destroyed = true;
    }
}
