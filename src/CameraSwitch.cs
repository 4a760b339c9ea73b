/*
 * Moves the one camera transform cam between two anchor transforms with iTween, and jams or
 * releases the player's joystick through playerCOntroller. Going to first person jams input and
 * tweens over 6 seconds. Going back tweens over 3 seconds, and ReleasePlayer is the only method
 * here that clears the jam. The delayed returns use Invoke by method name, so they follow
 * Time.timeScale, and renaming the target method breaks them silently.
 */
using UnityEngine;
using System.Collections;

public class CameraSwitch : MonoBehaviour {

	public AudioSource changeClothSound;
	public Controller3DExample playerCOntroller;

	public Transform thirdPersonCam;
	public Transform firstPersonCam;
	public Transform lookAtPos;
	public static bool is1stPersonView = false;
	public Transform cam;
	public GameObject sneakPad;
	public GameObject joystick;
	public Animator playerAnimator;
	public GameObject arrow;
	private GameObject[] cameras_switch;
	public GameObject player;
	public GameObject playerShadow;
	public GameObject scoreUI;
	public GameObject kickButton, punchButton,joystickButton, avoidSideRayCast;

	public GameObject particleButton;

	public AnimateTweenUsingPositionArray Tray;

	private float thirdPersonCamDistance;
	private float firstPersonCamDistance;
	public GameObject lockScreen;
	private bool move, startLerp;

	void Start () {
		// Replaces any inspector value with the AudioSource on this same GameObject, which
		// ChangeClothSFX then plays.
		changeClothSound = GetComponent<AudioSource> ();

		particleButton = GameObject.FindGameObjectWithTag ("switchCam");
	}

	void Update () {
	}

	public void SwitchCamera()
	{
		thirdPersonCamDistance = Vector3.Distance (cam.position, thirdPersonCam.position);
		firstPersonCamDistance = Vector3.Distance (cam.position, firstPersonCam.position);
		SwitchTo1stPersonView();
	}

	public void DelayInCameraSwitch () {
		Invoke ("SwitchTo3rdPersonView",0.4f);
	}

	public void BackButtonTray () {

		SwitchTo3rdPersonView ();

	}

	public void ChangeClothSFX () {
		changeClothSound.Play ();
	}
	public void ShowStickManDance(){
		SwitchTo1stPersonView ();
		// With Time.timeScale at 1 the view stays in first person for 4 seconds; at the scale of 2
		// that other scripts set, it is 2 seconds.
		Invoke ("SwitchTo3rdPersonView", 4);
	}

	public void SwitchTo3rdPersonView()
	{
		iTween.MoveTo(cam.gameObject, iTween.Hash("position", thirdPersonCam.position, "time", 3));
		// Local angles are copied at once, so the view snaps to the anchor's orientation while the
		// position is still gliding.
		cam.localEulerAngles = thirdPersonCam.localEulerAngles;
	}

	/// <summary>
	/// Each frame moves cam's rotation deltaTime × 1.5 of the way toward firstPersonCam, about 2.5
	/// percent of the remaining angle per frame at 60 fps.
	/// </summary>
	IEnumerator rotateCameraAngle () {
		startLerp = true;
		float speed = 1.5f;
		while (startLerp) {
			cam.rotation = Quaternion.Lerp (cam.rotation, firstPersonCam.rotation, Time.deltaTime * speed);
			yield return new WaitForEndOfFrame ();
		}
	}

	public void ReleasePlayer () {
		playerCOntroller.JamJoystick = false;
	}

	public void SwitchTo1stPersonView()
	{
		playerCOntroller.JamJoystick = true;

		iTween.MoveTo(cam.gameObject, iTween.Hash("position", firstPersonCam.position, "time", 6));
		cam.localEulerAngles = firstPersonCam.localEulerAngles;
	}

	public void StopTween () {
		// Cancels any tween still running on cam, so a following MoveTo does not compete with it.
		iTween.Stop (cam.gameObject);
	}
	void Delay () {
	}
}
