/*
 * Concrete form of _DontDestroyOnLoad, so it can be attached as a component.
 */
using IxlaVel.Gaming.Engine;
using UnityEngine;

public class DontDestroyOnLoad : _DontDestroyOnLoad
{ }
