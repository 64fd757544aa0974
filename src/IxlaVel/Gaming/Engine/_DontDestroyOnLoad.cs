/*
 * Keeps the object alive across scene loads from Awake. Subclasses that override Awake must call
 * base.
 */
using UnityEngine;
namespace IxlaVel.Gaming.Engine
{
	public abstract class _DontDestroyOnLoad : MonoBehaviour 
	{
		#region engine methods

		protected virtual void Awake ()
		{
			if (gameObject)
			{
				DontDestroyOnLoad(this);
			}
		}
		#endregion

	}

}
