/*
 * Each instance drives one lift door. Start and the trigger both check whether the selected level
 * is in levelToUse. On such a level floorCollider is enabled, and the player entering disables it,
 * loses control, switches the camera to first person and starts OpenLiftDoors. That coroutine
 * opens the doors, hands off to the player's PlayerLiftController to start the ride, then closes
 * them; PlayerLiftController also runs it on the arrival floor's lift.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LiftController : MonoBehaviour
{

    public AudioSource openLiftDoor;

    public Collider floorCollider;
    public int[] levelToUse;
    public GameObject liftLeftDoor;

    public GameObject liftRightDoor;

    private PlayerLiftController playerLiftController;

    public CameraSwitch camSwitch;



    void Start()
    {

        UseLift();
    }

    void Update()
    {
        
    }

    public void UseLift()
    {
        foreach (int level in levelToUse)
        {
            if (level == Constants.Selected_Level)
            {
                floorCollider.enabled = true;


            }

        }
    }

    public IEnumerator OpenLiftDoors()
    {
        if (openLiftDoor != null)
        {
        openLiftDoor.Play ();

        }
        yield return new WaitForSeconds(0.3f);

        if (liftLeftDoor != null && liftRightDoor != null){

        // Each frame shrinks both doors' X scale by 0.02 from the left door's value; from 1.0 this
        // takes about 45 frames to reach 0.1.
        while (liftLeftDoor.transform.localScale.x > 0.1f)
        {

            yield return new WaitForEndOfFrame();
            Vector3 temp = liftLeftDoor.transform.localScale;
            temp.x -= 0.02f;
            liftLeftDoor.transform.localScale = temp;
            liftRightDoor.transform.localScale = temp;
        }
    }
        yield return new WaitForSeconds(1f);
        // Only set when the player boarded through this lift's trigger, so a lift opened just for
        // arrival only animates its doors.
        if (playerLiftController != null)
        {
            playerLiftController.MoveLift();
        }
        yield return new WaitForSeconds(1f);
        StartCoroutine(CloseLiftDoor());


    }


    public IEnumerator CloseLiftDoor()
    {
        if (openLiftDoor != null)
        {
        openLiftDoor.Play();
        }
        yield return new WaitForSeconds(0.3f);

        if (liftLeftDoor != null && liftRightDoor != null)
        {
        while (liftLeftDoor.transform.localScale.x < 1f)
        {
            yield return new WaitForEndOfFrame();
            Vector3 temp = liftLeftDoor.transform.localScale;
            temp.x += 0.02f;
            liftLeftDoor.transform.localScale = temp;
            liftRightDoor.transform.localScale = temp;
        }
        }

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
        {
            // A level listed twice in levelToUse runs this body twice, starting two door
            // coroutines.
            foreach (int level in levelToUse)
            {
                if (Constants.Selected_Level == level)
                {

                    floorCollider.enabled = false;
                    playerLiftController = col.gameObject.GetComponent<PlayerLiftController>();
                    col.gameObject.GetComponent<Controller3DExample>().DisableControls();
                    StartCoroutine(OpenLiftDoors());
                    camSwitch.SwitchTo1stPersonView();// show lift camera
                }
            }
        }

    }

}
