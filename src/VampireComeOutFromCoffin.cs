/*
 * Opens each listed coffin in turn, waiting 0.2 to 0.4 seconds between starts; the door coroutines
 * then run side by side and belong to this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VampireComeOutFromCoffin : MonoBehaviour {
	public VampireCoffin[] coffin;

	void Start () {
		StartCoroutine (VampireWakeUp ());
	}
	
	void Update () {
	
	}

	public IEnumerator VampireWakeUp () {
		foreach (VampireCoffin vam in coffin) {
			
			yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
			StartCoroutine (vam.OpenCoffinDoor());
		}
	}
}
