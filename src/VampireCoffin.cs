/*
 * Each coffin swings its door open, releases bats and walks its vampire out. OpenCoffinDoor,
 * started by VampireComeOutFromCoffin, eases the door's Z angle toward angle and schedules the
 * bats once, 0.6 to 2 seconds later. The vampire then tweens to target over vampireWalkOutTime. On
 * completion it is unparented and handed to its AI, with the health bar and sight shown.
 */
using UnityEngine;
using System.Collections;

public class VampireCoffin : MonoBehaviour {
    public GameObject Vampire;
    public Animator vampireAnimator;
    public GameObject target;
    public GameObject coffinDoor;
    public float angle = 90;
    public GameObject vampireHealthBar;
    public GameObject vampireSight;
    public GameObject batsParticle;
    public AIController vampireAi;
    public float vampireWalkOutTime = 10f;
    private float randDelayBats;
    private bool showBats;

    bool lerpCoBool = true;
    bool lockBool = true;
    private float timer = 200f;

    void Start () {
        vampireAnimator.SetTrigger ("vampireComeOutFromCoffin");
	}
	
	void Update () {
	
	}

    public IEnumerator OpenCoffinDoor()
    {
        yield return new WaitForEndOfFrame();
        if (lockBool)
        {
            // Ends when Z is within 1 degree of angle or after 200 frames. At 60 fps, opening from
            // 0 toward 90 closes about 1.7 percent of the gap per frame, so the cap ends it with
            // roughly 3 degrees left.
            while (lerpCoBool && timer > 0f) {
                Vector3 rot = coffinDoor.transform.localEulerAngles;
                rot = new Vector3(rot.x, rot.y, Mathf.LerpAngle(rot.z, angle, Time.deltaTime));

                coffinDoor.transform.localEulerAngles = rot;
                if (coffinDoor.transform.localEulerAngles.z >= angle - 1)
                {
                    if (coffinDoor.transform.localEulerAngles.z <= angle + 1)
                    {
                        lerpCoBool = false;
                    }
                }

                timer--;
                if (!showBats) {
                    showBats = true;
                    randDelayBats = Random.Range (0.6f, 2f);
                    Invoke ("ShowBats", randDelayBats);
                }

                yield return new WaitForEndOfFrame();
            }
            // Resetting lerpCoBool lets a later call animate the door again.
            lerpCoBool = true;
        }

        yield return new WaitForEndOfFrame ();

        MoveVampireOut ();
    }

    public void ShowBats () {
        batsParticle.SetActive (true);
    }

    public void MoveVampireOut () {

      LeanTween.move (Vampire, target.transform.position, vampireWalkOutTime).setOnComplete (VampireWalk);
    }

    public void VampireWalk () {
        Vampire.transform.parent = null;
        vampireAi.enabled = true;
        vampireAnimator.SetTrigger ("vampireWalk");
        vampireHealthBar.SetActive (true);
        vampireSight.SetActive (true);
    }
}
