/*
 * Registers this object with the first KillBonusManager found, every time the object is enabled.
 */
using UnityEngine;

public class SpawnAbleEnemies : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
	void OnEnable()
	{
		FindObjectOfType<KillBonusManager> ().addEnemy(gameObject);
	}
}
