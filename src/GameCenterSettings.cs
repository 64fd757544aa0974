/*
 * Empty MonoBehaviour, so attaching it to an object adds no behavior.
 */
using UnityEngine;
using IxlaVel.Gaming.Engine;

public class GameCenterSettings : MonoBehaviour
{
}
