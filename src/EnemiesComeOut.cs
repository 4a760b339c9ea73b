/*
 * At Start, fires the "comeOutOfGround" animator trigger on each listed enemy whose EnemiesType
 * component has enemyComeOutOfGround set, and the coffin trigger method is public for other
 * callers. Every entry must carry both EnemiesType and Animator components.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemiesComeOut : MonoBehaviour {

    public List<GameObject> enemies = new List<GameObject>();
    public List<GameObject> coffin = new List<GameObject>();

	void Start () {
        ComeOut();
	}
	
	void Update () {
        
	}

    void ComeOut()
    {
        foreach (GameObject enemy in enemies)
        {
        if(enemy.GetComponent<EnemiesType>().enemyComeOutOfGround)
         ComeOutFromGround(enemy);

        }
    }
    public void ComeOutFromGround(GameObject enemy)
    {
        enemy.GetComponent<Animator>().SetTrigger("comeOutOfGround");
    }

    public void ComeOutFromCoffin(GameObject enemy)
    {
        enemy.GetComponent<Animator>().SetTrigger("vampireComeOutFromCoffin");
    }
}
