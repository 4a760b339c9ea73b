/*
 * Plays the opening cutscene as a chain of Invoke delays, coroutines and a LeanTween callback.
 * Start hides the player mesh and shows the exterior. Thirteen seconds later the camera path
 * appears, and 2 seconds after that the NavMesh agent walks toward playerTarget while the
 * cinematic camera tweens to camTarget. When that tween completes, the spark, glow and sign-drop
 * sequence runs and ends in FadeOut, which swaps to the player camera under black and fades back
 * in with the HUD. Every delay uses scaled time, so PlayTutorialFast's timeScale of 2 halves them
 * until HotelEntryEffect resets it to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Cinematic : MonoBehaviour {
	public AudioSource howling;
	public AudioSource sparkSound;
	public GameObject playerMesh;
	public EnemyTypes[] enemies;
	public GameObject exterior;
	public GameObject groundFloor;
	public GameObject cinematicCam;
	public GameObject playerCam;
	public GameObject HUD;
	public GameObject playerTarget;
	public GameObject camTarget;
	public NavMeshAgent playerAgent;
	public Animator playerAnimator;
	public Controller3DExample playerController;
	bool isPlayerMove=false;
	public float upTime;
	public CameraFade camFade;
	public HudScript hudScript;
	public bool camRotate=false;
	public GameObject camPath;
	public GameObject glow;
	public Animator motelName;
	public GameObject spark;
	public GameObject fastTutorial;
	bool lerpCoBool = true;
	bool lockBool = true;

	
	void Start () {
		playerMesh.SetActive (false);
		StartCinematic ();
		}
	
	void  Update () {

		// isPlayerMove only turns true in DelayMove, one second after SetDestination, and is
		// cleared here, so the idle trigger fires once per arrival within 1 unit.
		if (playerAgent.remainingDistance < 1 && isPlayerMove) {
			Debug.LogError ("stopPlayer");
			isPlayerMove = false;
			playerAnimator.SetTrigger ("playIdle");
		}

		if (camRotate) {
			CamRotateAroundPlayer ();
		}
	}

	public void StartCinematic()
	{
		groundFloor.SetActive (true);
		exterior.SetActive (true);
		HUD.SetActive (false);

		Invoke ("EnableCamMove",13);
		fastTutorial.SetActive (true);
		playerCam.SetActive (false);
	}

	public void PlayHowling()
	{
		howling.Play ();
	}

	/// <summary>
	/// Waits 2 seconds, then raises pitch by 0.04 degrees per frame until it passes 358; from x = 0
	/// that takes about 8950 frames. Each of the 20 passes re-reads the current angle first.
	/// </summary>
	public IEnumerator RotateCam()
	{
		yield return new WaitForSeconds (2f);
		for (int i = 0; i < 20; i++){
			Vector3 temp = cinematicCam.transform.localEulerAngles;
			while(temp.x <= 358f){
			temp.x += 0.04f; 
			cinematicCam.transform.localEulerAngles = temp;
			yield return new WaitForEndOfFrame ();
			}
		}
	}

	void DelayMove()
	{
		playerCam.SetActive (false);
		isPlayerMove = true;
	}

	void FadeOut()
	{
		// The 3-second fade to black is still running when CinematicsEnd swaps cameras at 2
		// seconds, and FadeInn starts the fade back at 4 seconds.
		camFade.StartFade (Color.black, 3f);
		Invoke ("CinematicsEnd",2f);
		Invoke ("FadeInn",4f);
	}

	void FadeInn()
	{
		camFade.StartFade (Color.clear, 3f);
		HUD.SetActive (true);
		hudScript.beginScreen.InAnimation ();
		gameObject.SetActive (false);
	}

	public void CinematicsEnd () {
		playerCam.SetActive (true);
		playerMesh.SetActive (true);
		cinematicCam.SetActive (false);
		exterior.SetActive (false);
			
	}
	/// <summary>
	/// RotateAround takes degrees, so this turns the cinematic camera about one degree per second
	/// around the vertical axis through the agent.
	/// </summary>
	public void CamRotateAroundPlayer () {
		cinematicCam.transform.RotateAround (playerAgent.transform.position,Vector3.up,Time.deltaTime);
	}

public void EnableCamMove () {
	camPath.SetActive (true);
	Invoke ("AllowPlayerToEnter",2);
}

public void AllowPlayerToEnter () {
		playerAnimator.enabled = true;
		playerAgent.SetDestination (playerTarget.transform.position);
		LeanTween.move (cinematicCam,camTarget.transform.localPosition,upTime).setOnComplete (HotelEntryEffect);
		Invoke ("DelayMove",1);
		Invoke ("PlayHowling",2f);
		StartCoroutine (RotateCam ());
	}

	public void HotelEntryEffect () {
		fastTutorial.SetActive (false);
		PlayTutorialNormal ();
		StartCoroutine (MotelNameDown ());
	}

	/// <summary>
	/// Spark on for 0.8 s, off for 0.8 s, then on again while the sign drop and glow blink start in
	/// parallel, and off 0.8 s later.
	/// </summary>
	public IEnumerator MotelNameDown ()
	{
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForEndOfFrame ();
		spark.SetActive (true);
		sparkSound.Play ();
		yield return new WaitForSeconds(0.8f);
		spark.SetActive (false);
		yield return new WaitForSeconds(0.8f);
		spark.SetActive (true);
		sparkSound.Play ();
		StartCoroutine (DropMotelName());
		StartCoroutine (BlinkGlow ());
		yield return new WaitForSeconds(0.8f);
		spark.SetActive (false);

}

	/// <summary>
	/// Ten cycles of 0.1 s on and 0.1 s off, about 2 seconds in all.
	/// </summary>
	public IEnumerator BlinkGlow ()
	{
		for (int i = 0; i < 10; i++)
		{
		
		yield return new WaitForSeconds(0.1f);
		glow.SetActive (true);
		yield return new WaitForSeconds(0.1f);
		glow.SetActive (false);
		}
		glow.SetActive (false);
	}

	/// <summary>
	/// FadeOut starts 1 second after the drop trigger.
	/// </summary>
	public IEnumerator DropMotelName () {
		yield return new WaitForEndOfFrame ();
		
		motelName.SetTrigger ("drop");
		yield return new WaitForSeconds(1f);
		FadeOut ();
	}

	public void PlayTutorialFast () {
		Time.timeScale = 2f;
	}

	public void PlayTutorialNormal () {
		Time.timeScale = 1f;
	}

}
