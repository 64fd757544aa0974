/*
 * Stand-in for the Unity engine's static services (Application, Time, Screen, PlayerPrefs, Input,
 * Debug, JsonUtility) and its scene manager. Members marked as the stand-in's own are the host's
 * surface: the start and the tests set them; the game's scripts only read them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// The stand-in's own: the host sets the network state.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// Loads the scene at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			Host.RequestScene(name, new AsyncOperation());
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation operation = new AsyncOperation();
			Host.RequestScene(name, operation);
			return operation;
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Host.FrameTime; } }

		/// <summary>
		/// Game time, which advances a fixed step a frame.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)Host.time; } }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	/// <summary>
	/// Kept in a plain text file, one "key, type, value" line each, written on every set.
	/// </summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// The stand-in's own: where the file is kept; the working folder unless the host says.
		/// </summary>
		public static string FilePath = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string value;
			return Values.TryGetValue(key, out value) && value.StartsWith("i\t") ? int.Parse(value.Substring(2), CultureInfo.InvariantCulture) : defaultValue;
		}

		public static string GetString(string key)
		{
			string value;
			return Values.TryGetValue(key, out value) && value.StartsWith("s\t") ? value.Substring(2) : string.Empty;
		}

		public static void SetInt(string key, int value) { Set(key, "i\t" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s\t" + value); }

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int tab = line.IndexOf('\t');
							values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
					}
				}
				return values;
			}
		}

		private static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
			{
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	/// <summary>
	/// The pointer as the host fed it for this frame; only button 0 exists.
	/// </summary>
	public static class Input
	{
		internal static bool held, down, up;

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class JsonUtility
	{
		/// <summary>
		/// The object's public fields as JSON.
		/// </summary>
		public static string ToJson(object obj)
		{
			StringBuilder json = new StringBuilder("{");
			foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = field.GetValue(obj);
				json.Append(json.Length > 1 ? "," : string.Empty).Append('"').Append(field.Name).Append("\":");
				if (value is bool)
				{
					json.Append((bool)value ? "true" : "false");
				}
				else if (value is IConvertible && !(value is string) && !(value is Enum))
				{
					json.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
				}
				else
				{
					json.Append('"').Append(Convert.ToString(value, CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\"", "\\\"")).Append('"');
				}
			}
			return json.Append('}').ToString();
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
	using UnityEngine.Events;

	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		private readonly string sceneName;
		private readonly int index;

		internal Scene(string name, int buildIndex)
		{
			sceneName = name;
			index = buildIndex;
		}

		public string name { get { return sceneName; } }
		public int buildIndex { get { return IsValid() ? index : -1; } }
		public string path { get { return IsValid() ? "Assets/Scenes/" + sceneName + ".unity" : string.Empty; } }
		public bool IsValid() { return sceneName != null; }
	}

	/// <summary>
	/// One scene is loaded at a time.
	/// </summary>
	public static class SceneManager
	{
		public static event UnityAction<Scene, Scene> activeSceneChanged;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		public static int sceneCount { get { return Host.activeScene.IsValid() ? 1 : 0; } }
		public static Scene GetActiveScene() { return Host.activeScene; }

		public static Scene GetSceneAt(int index)
		{
			if (index != 0 || sceneCount == 0)
			{
				throw new ArgumentException("Invalid scene index " + index);
			}
			return Host.activeScene;
		}

		internal static void Changed(Scene previous, Scene loaded)
		{
			if (previous.IsValid() && sceneUnloaded != null)
			{
				sceneUnloaded(previous);
			}
			if (sceneLoaded != null)
			{
				sceneLoaded(loaded, LoadSceneMode.Single);
			}
			if (activeSceneChanged != null)
			{
				activeSceneChanged(previous, loaded);
			}
		}
	}
}
