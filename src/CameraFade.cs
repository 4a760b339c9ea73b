using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen colour from the current one to another over a time.
/// </summary>
public class CameraFade : MonoBehaviour {
	public Color currentColor = Color.clear;

	public void StartFade (Color newColor, float seconds) {
		Debug.Log (name + ": fade to " + newColor + " over " + seconds + " s");
		StartCoroutine (Fade (currentColor, newColor, seconds));
	}

	IEnumerator Fade (Color from, Color to, float seconds) {
		for (float t = 0; t < seconds; t += Time.deltaTime) {
			currentColor = Color.Lerp (from, to, t / seconds);
			yield return null;
		}
		currentColor = to;
	}
}
