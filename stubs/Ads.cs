// Stand-in for the ad service: says through Debug.Log what it is asked to prepare and show.
using UnityEngine;

public class Ads
{
  public static readonly Ads instance = new Ads();
  private bool bannerReady;
  private bool interstitialReady;

  public void PrepareBanner()
  {
    bannerReady = true;
    Debug.Log( "ads: banner prepared" );
  }

  public void PrepareInterstitial()
  {
    interstitialReady = true;
    Debug.Log( "ads: interstitial prepared" );
  }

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
