/*
 * Holds HUD screens; lvlComplete shows the assigned level-complete screen.
 */
using UnityEngine;

public class HudScript : MonoBehaviour {
	public BeginScreen beginScreen;
	public GameObject levelCompleteScreen;

	public void lvlComplete () {
		levelCompleteScreen.SetActive (true);
	}
}
