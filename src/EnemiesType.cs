/*
 * Two per-object flags; the example scenes always set both together.
 */
using UnityEngine;

public class EnemiesType : MonoBehaviour {
	public bool enemyComeOutOfGround;
	public bool isSkeleton;
}
