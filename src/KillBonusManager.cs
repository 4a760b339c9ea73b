using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the enemies that count for the kill bonus.
/// </summary>
public class KillBonusManager : MonoBehaviour {
	public List<GameObject> enemies = new List<GameObject> ();

	public void addEnemy (GameObject enemy) {
		enemies.Add (enemy);
		Debug.Log (name + ": addEnemy " + enemy.name);
	}
}
