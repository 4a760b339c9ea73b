/*
 * On the go-to-sleep level, the player entering this trigger loses control. After 0.4 seconds it
 * is placed at standPosition's X and Z, keeping its own height, faced toward the rotation marker
 * and given the "goToBed" trigger. Three seconds later the level is completed through HudScript,
 * if one exists.
 */
using UnityEngine;
using System.Collections;

public class GoToSleep : MonoBehaviour {
	public GameObject bed;
	public GameObject standPosition;
	public GameObject rotation;

	void OnTriggerEnter (Collider other) {

		if (Constants.Selected_Level == Constants.goToSleepLevel)
		{
		if (other.gameObject.CompareTag (Constants.TANK3D_TAG_PLAYER)) {
		// Disabling this object's own BoxCollider keeps the sequence from starting twice.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		other.gameObject.GetComponent<Controller3DExample>().DisableControls();
		StartCoroutine (PerformGoToSleepAction(other.gameObject));
			
			}
		}
	}

	IEnumerator PerformGoToSleepAction(GameObject obj)
	{
		yield return new WaitForSeconds (0.4f);
		obj.transform.position = new Vector3 (standPosition.transform.position.x, obj.transform.position.y, standPosition.transform.position.z);
		obj.transform.LookAt (rotation.transform.position);
		obj.GetComponent<Animator> ().SetTrigger ("goToBed");
		Invoke ("CallLevelComplete",3f);
	}

	void CallLevelComplete () {
		HudScript hud = FindObjectOfType<HudScript> ();
		if (hud) {
			hud.lvlComplete ();
		}
	}



}
