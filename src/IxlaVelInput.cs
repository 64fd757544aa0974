using UnityEngine;
using IxlaVel.Gaming.Engine;

/// <summary>
/// IxlaVel input.
/// </summary>
public class IxlaVelInput : _IxlaVelInput
{
}
