using UnityEngine;

/// <summary>
/// The screen shown when play begins, after the opening cinematic.
/// </summary>
public class BeginScreen : MonoBehaviour {
	public void InAnimation () {
		gameObject.SetActive (true);
	}
}
