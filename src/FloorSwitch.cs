/*
 * Swaps which of two floor objects is active, leaving exactly one of mainFloor and dummyFloor on
 * after either call.
 */
using UnityEngine;

public class FloorSwitch : MonoBehaviour {

	public GameObject mainFloor;
	public GameObject dummyFloor;
	void Start () {
		
	}
	
	 public void SwitchToDummy () {
	 	mainFloor.SetActive (false);
	 	dummyFloor.SetActive (true);
	 }

	 public void SwitchToMain () {
	 	mainFloor.SetActive (true);
	 	dummyFloor.SetActive (false);
	 }
}
