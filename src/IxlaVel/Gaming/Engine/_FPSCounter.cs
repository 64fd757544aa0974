/*
 * Counts frames over half a second and writes the frame rate into the TextMesh on its object.
 */
using System.Globalization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public abstract class _FPSCounter : MonoBehaviour
	{
		#region Public members

		public float UpdateInterval = 0.5f;
		#endregion

		#region Private members

		private TextMesh textMesh;
		private float elapsed;
		private int frames;
		#endregion

		void Start()
		{
			textMesh = GetComponent<TextMesh>();
		}

		void Update()
		{
			frames++;
			elapsed += Time.deltaTime;
			if (elapsed >= UpdateInterval)
			{
				textMesh.text = (frames / elapsed).ToString("F1", CultureInfo.InvariantCulture) + " FPS";
				frames = 0;
				elapsed = 0;
			}
		}
	}
}
