/*
 * Holds one static instance per derived type T, which subclasses register by assigning Me.
 */
using IxlaVel.Gaming.Engine;
using System;
using System.Reflection;
using UnityEngine;

// A generic Singleton template for MonoBehaviours
// To create a singleton, derive from this class

/// <summary>
/// Singleton.
/// </summary>
/// <typeparam name='T'>
/// The 1st type parameter.
/// </typeparam>
public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	#region Private members

	private static T _instance;

	#endregion

	#region Public members

	/// <summary>
	/// Instance.
	/// </summary>
	public static T Me
	{
		get
		{
			Type _me = typeof(T);

			// Reading Me before a subclass assigns it throws a NullReferenceException that names
			// the type.
			if (_instance == null)
			{
				throw new System.NullReferenceException(_me + " not present in scene");
			}

			return _instance;
		}
		protected internal set
		{
			Type _me = typeof(T);
			// Assigning null destroys the whole GameObject of the current instance, then clears
			// the reference.
			if (value == null)
			{
				if (_instance && _instance.gameObject)
				{
					Destroy(_instance.gameObject);
				}
				
				_instance = null;
			}
			else
			{
				// A non-null value replaces the reference without destroying any earlier instance.
				_instance = value;
				
				// If T carries a SignletonSetting attribute with Persistent true, the new
				// instance's GameObject survives scene loads.
				SignletonSetting _attribute = Attribute.GetCustomAttribute(_me, typeof(SignletonSetting)) as SignletonSetting;
				
				if (_attribute != null && _attribute.Persistent == true)
				{
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
		}
	}
	#endregion

}
