/*
 * Stand-in for the Tapjoy Unity plug-in: the API binding, the scene hooks that TapjoyUnityInit sets
 * (each scene event is printed with the scene's name and build index) and the runtime callbacks
 * class. No Tapjoy service is asked.
 */
using System;
using TapjoyUnity.Internal.UnityCompat;
using UnityEngine;

namespace TapjoyUnity
{
	public abstract class TapjoyRuntimeCallbacks
	{
		public abstract string GetFyberUserId();
	}
}

namespace TapjoyUnity.Internal
{
	public static class ApiBindingAndroid
	{
		public static void Install()
		{
			Debug.Log("[tapjoy] API binding installed");
		}
	}

	public static class UnityDependency
	{
		public static Func<int> sceneCount;
		public static Func<SceneCompat> GetActiveScene;
		public static Func<int, SceneCompat> GetSceneAt;
		public static Func<object, string> ToJson;

		public static void OnActiveSceneChanged(SceneCompat previous, SceneCompat active)
		{
			Debug.Log("[tapjoy] active scene changed: " + previous + " -> " + active);
		}

		public static void OnSceneLoaded(SceneCompat scene, int mode)
		{
			Debug.Log("[tapjoy] scene loaded: " + scene + ", mode " + mode);
		}

		public static void OnSceneUnloaded(SceneCompat scene)
		{
			Debug.Log("[tapjoy] scene unloaded: " + scene);
		}
	}
}

namespace TapjoyUnity.Internal.UnityCompat
{
	public class SceneCompat
	{
		public readonly bool isValid;
		public readonly int buildIndex;
		public readonly string name, path;

		public SceneCompat(object scene, bool isValid, int buildIndex, string name, string path)
		{
			this.isValid = isValid;
			this.buildIndex = buildIndex;
			this.name = name;
			this.path = path;
		}

		public override string ToString()
		{
			return isValid ? name + " (" + buildIndex + ")" : "none";
		}
	}
}
