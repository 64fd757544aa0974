/*
 * Stand-in for Prime31's Android plug-ins (Chartboost, Play Game Services, Etcetera, Google In-App
 * Billing). It prints what the phone would show. Play Game Services signs a local player in and
 * keeps the score last submitted to each board (the game submits only a new best). The billing
 * stand-in answers unpaid: an inventory query finds no purchases and one sku for each asked id,
 * and every purchase fails. Nothing in it can make a purchase succeed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInCache)
		{
			Debug.Log("[chartboost] set up for app " + appId);
		}
	}

	public static class PlayGameServices
	{
		private static string player;
		private static Dictionary<string, long> boards = new Dictionary<string, long>();

		public static bool isSignedIn()
		{
			return player != null;
		}

		/// <summary>
		/// Signs in at once with no dialog, unlike the plug-in, which runs Google's sign-in flow.
		/// </summary>
		public static void authenticate()
		{
			player = "Local player";
			Debug.Log("[play games] signed in: " + player);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			if (!isSignedIn())
			{
				Debug.Log("[play games] not signed in, score not submitted");
				return;
			}
			boards[leaderboardId] = score;
			Debug.Log("[play games] " + score + " submitted to " + leaderboardId);
		}

		public static void showLeaderboards()
		{
			Debug.Log("[play games] leaderboards:" + (boards.Count == 0 ? " none yet" : string.Empty));
			foreach (KeyValuePair<string, long> board in boards)
			{
				Debug.Log("[play games]   " + board.Key + ": " + board.Value);
			}
		}
	}

	public static class EtceteraAndroid
	{
		public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle)
		{
			Debug.Log("[share] " + chooserTitle + " (" + subject + "): " + text);
		}

		public static void showAlert(string title, string message, string positiveButton)
		{
			Debug.Log("[alert] " + title + ": " + message + " [" + positiveButton + "]");
		}

		/// <summary>
		/// Does nothing here, while the plug-in's call dismisses the native progress dialog.
		/// </summary>
		public static void hideProgressDialog()
		{
		}
	}

	public class GooglePurchase
	{
		public string productId;

		public override string ToString()
		{
			return "purchase " + productId;
		}
	}

	public class GoogleSkuInfo
	{
		public string productId;

		public override string ToString()
		{
			return "sku " + productId;
		}
	}

	public static class GoogleIAB
	{
		public static void init(string publicKey)
		{
			Debug.Log("[billing] set up");
		}

		public static void queryInventory(string[] skus)
		{
			List<GoogleSkuInfo> found = new List<GoogleSkuInfo>();
			foreach (string sku in skus)
			{
				found.Add(new GoogleSkuInfo { productId = sku });
			}
			GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(), found);
		}

		/// <summary>
		/// Always reports failure at once with response 6, whereas the plug-in opens the Play Store
		/// purchase flow and reports its outcome later.
		/// </summary>
		public static void purchaseProduct(string sku)
		{
			Debug.Log("[billing] purchase of " + sku + " asked: no payment is taken");
			GoogleIABManager.PurchaseFailed("Payment declined", 6);
		}
	}

	public static class GoogleIABManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string, int> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			if (queryInventorySucceededEvent != null)
			{
				queryInventorySucceededEvent(purchases, skus);
			}
		}

		internal static void PurchaseFailed(string error, int response)
		{
			if (purchaseFailedEvent != null)
			{
				purchaseFailedEvent(error, response);
			}
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable items = obj as IEnumerable;
			if (items == null || obj is string)
			{
				Debug.Log(obj);
				return;
			}
			List<string> parts = new List<string>();
			foreach (object item in items)
			{
				parts.Add(Convert.ToString(item));
			}
			Debug.Log("[" + string.Join(", ", parts) + "]");
		}
	}
}
