/*
 * Runs a logo scene that loads a banner and an interstitial ad, asks a server whether to show the
 * banner, and spins the logo while it waits. Change repeats itself, trying to show the
 * interstitial on each pass, and the showed flag keeps it to one showing. Closing the interstitial
 * loads scene 1; if none was shown by the third pass, scene 1 is loaded directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class Logo : MonoBehaviour {
	public GoogleAnalyticsV4 googleAnalytics;
	private bool showed;
	private BannerView mBanner;
	private InterstitialAd mInterstitialAd;
	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 30;
		googleAnalytics = GameObject.Find ("GAv4").GetComponent<GoogleAnalyticsV4> ();

		mBanner = new BannerView("YOUR_BANNER_AD_UNIT_ID", AdSize.Banner, AdPosition.Top);
		mInterstitialAd = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
		AdRequest request = new AdRequest.Builder().Build();
		mBanner.LoadAd(request);
		mInterstitialAd.LoadAd (request);
		// When the interstitial is shown, closing it is the only way to scene 1, and both ads are
		// released first.
		mInterstitialAd.AdClosed += (object sender, System.EventArgs args) => {
			googleAnalytics.LogEvent (new EventHitBuilder()
				.SetEventAction ("InterstitialAd Closed")
				.SetEventCategory ("Ads"));
			mBanner.Hide ();
			mBanner.Destroy ();
			mInterstitialAd.Destroy ();
			SceneManager.LoadScene (1);
		};

		StartCoroutine (WWW_Ads ());
		speed = 7.5F;
		StartCoroutine (Change ());


		googleAnalytics.LogEvent (new EventHitBuilder()
			.SetEventCategory("App opened")
			.SetEventAction("Opened"));
	}
	IEnumerator WWW_Ads(){
		WWW www = new WWW ("minecart.example/vrminecart/ads.html");
		yield return www;
		// The banner is shown only when the response text is exactly "true".
		if(www.text == "true"){
			googleAnalytics.LogEvent (new EventHitBuilder()
				.SetEventAction ("Banner Showed")
				.SetEventCategory ("Ads"));
			mBanner.Show();
		}
	}
	int times;
	float speed;
	/// <summary>
	/// Each pass waits 2.5 seconds; times counts finished passes. The first two passes spin the
	/// logo by speed degrees per frame to 330, then ease it toward a fixed rotation; the third pass
	/// leaves for scene 1 unless the ad is still showable.
	/// </summary>
	IEnumerator Change(){
		if (mInterstitialAd.IsLoaded() && !showed) {
			showed = true;
			mInterstitialAd.Show();
			googleAnalytics.LogEvent (new EventHitBuilder()
				.SetEventAction ("InterstitialAd Showed")
				.SetEventCategory ("Ads"));
		}
		yield return new WaitForSeconds (2.5F);
		if (mInterstitialAd.IsLoaded() && !showed) {
			showed = true;
			mInterstitialAd.Show();
			googleAnalytics.LogEvent (new EventHitBuilder()
				.SetEventAction ("InterstitialAd Showed")
				.SetEventCategory ("Ads"));
		}
		if (times >= 2) {
			if (mInterstitialAd.IsLoaded () && !showed) {
				showed = true;
				mInterstitialAd.Show ();
				googleAnalytics.LogEvent (new EventHitBuilder()
					.SetEventAction ("InterstitialAd Showed")
					.SetEventCategory ("Ads"));
			} else {
				mBanner.Hide ();
				mBanner.Destroy ();
				SceneManager.LoadScene (1);
			}
		}else{
			while (transform.localEulerAngles.y < 330) {
				transform.Rotate (Vector3.up * speed);
				yield return new WaitForEndOfFrame ();
			}
			if (mInterstitialAd.IsLoaded() && !showed) {
				showed = true;
				mInterstitialAd.Show();
				googleAnalytics.LogEvent (new EventHitBuilder()
					.SetEventAction ("InterstitialAd Showed")
					.SetEventCategory ("Ads"));
			}
			while (transform.localEulerAngles.y > 330) {
				yield return new WaitForEndOfFrame ();
				transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.Euler (324, 0, 0), speed * Time.deltaTime);
			}
		}
		times++;
		StartCoroutine (Change ());
	}
}
