/*
 * Exposes one static purchase-success flag that starts as true.
 */
using UnityEngine;


public  class InAppsSettings :MonoBehaviour  {
	public static bool IsPurchasSuccessful = true;
}
