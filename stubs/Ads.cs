// Stand-in for the ad service: says through Debug.Log what it is asked to show.
using UnityEngine;

public class Ads
{
  public static readonly Ads instance = new Ads();
  private bool bannerReady;
  private bool interstitialReady;

  public void PrepareBanner() { bannerReady = true; }
  public void PrepareInterstitial() { interstitialReady = true; }

  public void ShowBanner()
  {
    Debug.Log( bannerReady ? "ads: banner shown" : "ads: no banner prepared" );
  }

  public void ShowInterstitial()
  {
    Debug.Log( interstitialReady ? "ads: interstitial shown" : "ads: no interstitial prepared" );
    interstitialReady = false;
  }
}
