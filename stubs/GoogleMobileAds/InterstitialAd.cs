/*
 * Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): an interstitial for an ad unit
 * id. Loading succeeds for any id but an empty one, and is reported at once through OnAdLoaded or
 * OnAdFailedToLoad. Show prints the ad instead of drawing it. No ad server is asked.
 */
using System;
using UnityEngine;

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

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request)
		{
			loaded = !string.IsNullOrEmpty(adUnitId);
			if (loaded && OnAdLoaded != null)
			{
				OnAdLoaded(this, EventArgs.Empty);
			}
			else if (!loaded && OnAdFailedToLoad != null)
			{
				OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (loaded)
			{
				loaded = false;
				Debug.Log("[ads] interstitial shown: " + adUnitId);
			}
		}
	}
}
