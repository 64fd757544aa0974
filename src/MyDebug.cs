/*
 * Log writes to the Unity console, prefixing each message with a tag and the local long time.
 */
using System;
using UnityEngine;

// Generic custom logging class

public class MyDebug{

	static public void Log(object data)
	{
		Debug.Log("LOG-M - " + System.DateTime.Now.ToLongTimeString() + ": " + data);
	}
	static public void LogError(object data)
	{
	}
	static public void LogWarning(object data)
	{
	}

}
