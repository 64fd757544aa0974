/*
 * Shared state and helpers of the touch UI: the layer whose buttons react, a button's rectangle
 * on the screen, and whether the network can be reached.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public static class GameEngine
	{
		#region Public members

		/// <summary>
		/// Only buttons that list this layer react.
		/// </summary>
		public static string CurrentLayer = "Base";
		#endregion

		/// <summary>
		/// The screen rectangle (pixels, origin bottom-left, as Input.mousePosition) of the object's
		/// renderer as the camera sees it, grown on each side by the given percentages of its size:
		/// x left, y bottom, width right, height top.
		/// </summary>
		public static Rect GetBoundingRect(Transform transform, Camera camera, Rect touchBufferPercent)
		{
			Bounds bounds = transform.GetComponent<Renderer>().bounds;
			Vector3 min = camera.WorldToScreenPoint(bounds.min);
			Vector3 max = camera.WorldToScreenPoint(bounds.max);
			float width = max.x - min.x, height = max.y - min.y;
			return new Rect(min.x - width * touchBufferPercent.x / 100, min.y - height * touchBufferPercent.y / 100,
				width * (1 + (touchBufferPercent.x + touchBufferPercent.width) / 100),
				height * (1 + (touchBufferPercent.y + touchBufferPercent.height) / 100));
		}

		public static bool IsInternetConnection()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}
}
