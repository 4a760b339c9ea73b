/*
 * Gives one enemy its entrance at Start. For each of the skeleton, vampire and mummy flags that is
 * set, in that order, it waits a random 1 to 1.9 seconds and then starts that entrance, so with
 * two flags set the waits add up. Skeletons show their mesh and chase target 3 seconds later.
 * Vampires walk to target and swap their bats for the mesh and shoes after 5 seconds, and mummies
 * walk at once. The enemy destroys itself on entering a trigger tagged "enemyEnter".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyTypes : MonoBehaviour {

	public GameObject target;
	public bool skeleton;
	public bool vampire;
	public bool mummy;
	public GameObject mySelf;
	public Animator myAnimator;
	public GameObject vampireMesh;
	public GameObject skeletonMesh;
	public NavMeshAgent agent;
	public GameObject bats;
	public GameObject vampireLeftShoe;
	public GameObject vampireRightShoe;
	void Start () {
		StartCoroutine (SpawnEnemies());
	}
	
	void Update () {
	
	}

	IEnumerator SpawnEnemies () {
		if (skeleton) {
		yield return new WaitForSeconds(Random.Range(1f, 1.9f));
		SkeletonComeOutFromGround ();
		}

		yield return new WaitForEndOfFrame ();
		if (vampire) {
		yield return new WaitForSeconds(Random.Range(1f, 1.9f));
		MoveVampire ();
		
		}

		yield return new WaitForEndOfFrame ();
		if (mummy) {
		yield return new WaitForSeconds(Random.Range(1f, 1.9f));
		MoveMummies ();
		
		}

	}

	public void SkeletonComeOutFromGround () {
		skeletonMesh.SetActive (true);
		myAnimator.SetTrigger ("skeletonComeOut");
		Invoke ("SkeletonTarget",3);
	}

	public void SkeletonTarget () {
		agent.SetDestination (target.transform.position);
	}

	public void BatsTransformToVampire () {
		vampireMesh.SetActive (true);
		vampireLeftShoe.SetActive (true);
		vampireRightShoe.SetActive (true);
		bats.SetActive (false);
	}
	public void MoveMummies () {
		myAnimator.SetTrigger ("mummyWalk");
		agent.SetDestination (target.transform.position);
	}

	public void MoveVampire () {
		myAnimator.SetTrigger ("vampireWalk");
		agent.SetDestination (target.transform.position);
		Invoke ("BatsTransformToVampire",5f);
	}

	public void OnTriggerEnter (Collider col) {
		if (col.gameObject.tag.Equals("enemyEnter")) {
			Destroy (gameObject);
		}
	}
}
