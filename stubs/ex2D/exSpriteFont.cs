/*
 * Stand-in for ex2D's exSpriteFont: a component that holds the text a screen sets. Nothing is
 * drawn; the start prints the text when it shows the screen.
 */
using UnityEngine;

public class exSpriteFont : MonoBehaviour
{
	public string text = string.Empty;
}
