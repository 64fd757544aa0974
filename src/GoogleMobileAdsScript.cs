/*
 * Loads and shows the game's interstitial ads through the Google Mobile Ads API, one for each ad
 * unit, and hands each ad's loaded and failed events on to GS on the same object.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using IxlaVel.Gaming.Engine;
using UnityEngine;

[SignletonSetting(Persistent = true)]
public class GoogleMobileAdsScript : Singleton<GoogleMobileAdsScript>
{
    #region Variables
    public string gameStartAdID = "YOUR_GAME_START_AD_UNIT_ID";
    public string changeModeAdID = "YOUR_CHANGE_MODE_AD_UNIT_ID";
    public string gameOverAdID = "YOUR_GAME_OVER_AD_UNIT_ID";

    private Dictionary<string, InterstitialAd> interstitials = new Dictionary<string, InterstitialAd>();
    #endregion

    void Awake()
    {
        Me = this;
    }

    public void RequestInterstitial(string adUnitID)
    {
        InterstitialAd interstitial = new InterstitialAd(adUnitID);
        interstitial.OnAdLoaded += HandleAdLoaded;
        interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
        interstitials[adUnitID] = interstitial;
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows the ad unit's interstitial once it has loaded, then loads the next one.
    /// </summary>
    public void ShowInterstitial(string adUnitID)
    {
        InterstitialAd interstitial;
        if (interstitials.TryGetValue(adUnitID, out interstitial) && interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial(adUnitID);
        }
    }

    #region EventHandlers
    void HandleAdLoaded(object sender, EventArgs args)
    {
        SendMessage("interstialAdRecived");
    }

    void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        SendMessage("interstialFailed", args.Message);
    }
    #endregion
}
