/*
 * The pointer as the touch buttons read it, taken from UnityEngine.Input whenever a button reads
 * it, so every button sees this frame's values. TouchDown and TouchUp hold the pointer's position
 * only in the frame of the press or release, TouchPressed only while it is held; otherwise each
 * holds a position far off the screen that no rect contains.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public abstract class _IxlaVelInput : MonoBehaviour
	{
		#region Public members

		public static bool IsTouchDown { get { return Input.GetMouseButtonDown(0); } }
		public static bool IsTouchUp { get { return Input.GetMouseButtonUp(0); } }
		public static Vector2 TouchDown { get { return IsTouchDown ? MousePosition : OffScreen; } }
		public static Vector2 TouchUp { get { return IsTouchUp ? MousePosition : OffScreen; } }
		public static Vector2 TouchPressed { get { return Input.GetMouseButton(0) ? MousePosition : OffScreen; } }

		/// <summary>
		/// The pointer's last position.
		/// </summary>
		public static Vector2 MousePosition { get { return Input.mousePosition; } }
		#endregion

		private static Vector2 OffScreen { get { return new Vector2(-100000, -100000); } }
	}
}
