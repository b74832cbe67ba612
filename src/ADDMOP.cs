/*
 * Creates a top banner and an interstitial ad when the object starts, loads both with one shared
 * request and shows the banner; hide and show toggle the banner afterwards.
 */
using UnityEngine;

using GoogleMobileAds.Api;

public class ADDMOP : MonoBehaviour 
{
	private BannerView bannerView;
	private InterstitialAd interstitial;
	void Start()
    {
		interstitial = new InterstitialAd("ca-app-pub-0000000000000000/0000000000");
		bannerView = new BannerView("ca-app-pub-0000000000000000/0000000000", AdSize.Banner, AdPosition.Top);

		// One built request is reused for both ad loads.
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		interstitial.LoadAd(request);

		bannerView.Show();
	}
	void hide()
    {
		bannerView.Hide();
	}
	void show()
    {
		bannerView.Show();
	}
	// The native ads outlive the scene unless they are destroyed with it.
	void OnDestroy()
    {
		bannerView.Destroy();
		interstitial.Destroy();
	}
}
