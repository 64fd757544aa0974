/*
 * Loads the "GamePlay" scene asynchronously as soon as this object starts.
 */
using UnityEngine;
using System.Collections;

public class WaitSecne : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {

		AsyncOperation op = Application.LoadLevelAsync("GamePlay");
		yield return op ;
	}
	
}
