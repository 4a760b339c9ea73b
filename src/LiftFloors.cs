/*
 * Floor choices for the lift, with NotSelected first so it is the default value 0.
 */
using UnityEngine;

public class LiftFloors : MonoBehaviour {

	public enum Floors {
		NotSelected,
		GroundFloor,
		FirstFloor,
		SecondFloor,
		ThirdFloor
	}
}
