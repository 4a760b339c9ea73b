using UnityEngine;

/// <summary>
/// The vampire's AI once it has left its coffin: its nav agent follows the target.
/// </summary>
public class AIController : MonoBehaviour {
	public NavMeshAgent agent;
	public GameObject target;

	void Update () {
		agent.SetDestination (target.transform.position);
	}
}
