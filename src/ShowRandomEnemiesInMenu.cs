/*
 * When the stored game-play preference equals 1, reveals the listed enemies one at a time in
 * random order, every 0.9 to 1.9 seconds, setting "isSkeleton" on skeletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShowRandomEnemiesInMenu : MonoBehaviour {

	public List<GameObject> enemies;
	private bool flag = true;
	void Start () {
		if (PreferenceManager.getGamePlayFirstTwoLevels () == 1) {
			StartCoroutine (ShowRandomEnemies());
			
		}
	}
	
	void Update () {
	
	}

	IEnumerator ShowRandomEnemies () {
		yield return new WaitForEndOfFrame ();
		while (flag) {
			
		if (enemies.Count > 0) {
		yield return new WaitForSeconds(Random.Range(0.9f, 1.9f));
		int enemyNum = Random.Range (0, enemies.Count);
		enemies[enemyNum].SetActive (true);
		if (enemies [enemyNum].GetComponent<EnemiesType> ().isSkeleton) {
			enemies [enemyNum].GetComponent<Animator> ().SetFloat ("isSkeleton", 1f);

		}
		// Removing each shown enemy keeps it from being picked twice; with 3 entries the loop
		// shows 3 and then stops on the empty list.
		enemies.RemoveAt (enemyNum);
		}
		else {
			flag = false;
		}
			
		}
	}
}
