using IxlaVel.Gaming.Engine;
using UnityEngine;

///	<summary>
///	FPSCounter.cs 
///	Generic FPS Counter utility class
///	</summary>
public class FPSCounter : _FPSCounter
{ }
