/*
 * Settings that Singleton reads from the class it holds.
 */
using System;

namespace IxlaVel.Gaming.Engine
{
	[AttributeUsage(AttributeTargets.Class)]
	public class SignletonSetting : Attribute
	{
		/// <summary>
		/// When true, the instance's GameObject is kept across scene loads.
		/// </summary>
		public bool Persistent;
	}
}
