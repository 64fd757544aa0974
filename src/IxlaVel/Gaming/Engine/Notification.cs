/*
 * Message object handed to NotificationCentre. It carries the sending component, a function name
 * string and an optional payload.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
public class Notification
{
	#region Public members

	public Component Sender;
	public string FunctionName;
	public object Data;
	#endregion

	/// <summary>
	/// Initializes a new instance of the <see cref="IxlaVel.Gaming.Engine.Notification"/> class.
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	/// <param name='functionName'>
	/// Function name.
	/// </param>
	public Notification(Component sender, string functionName)
	{
		this.Sender = sender;
		this.FunctionName = functionName;
		// The two-argument form leaves Data null, so receivers can get a null payload.
		this.Data = null;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="IxlaVel.Gaming.Engine.Notification"/> class.
	/// </summary>
	/// <param name='sender'>
	/// Sender.
	/// </param>
	/// <param name='functionName'>
	/// Function name.
	/// </param>
	/// <param name='data'>
	/// Data.
	/// </param>
	public Notification(Component sender, string functionName, object data)
	{
		this.Sender = sender;
		this.FunctionName = functionName;
		this.Data = data;
	}

}

}
