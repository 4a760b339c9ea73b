using UnityEngine;

/// <summary>
/// The player's controller: the switches that the lift, camera and sleep scripts use.
/// </summary>
public class Controller3DExample : MonoBehaviour {
	public Animator playerAnim;
	public bool JamJoystick;
	public bool controlsEnabled = true;

	public void DisableControls () {
		controlsEnabled = false;
		Debug.Log (name + ": controls off");
	}

	public void EnableControls () {
		controlsEnabled = true;
		Debug.Log (name + ": controls on");
	}
}
