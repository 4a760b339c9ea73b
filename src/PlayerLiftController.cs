/*
 * Rides the player between floors in a lift car. MoveLift, called from LiftController once the
 * doors open, disables control and floor colliders, finds the target and current car by child name
 * under floorParent, and walks the NavMesh agent into the current car. Update detects arrival and
 * calls StopPlayer, which parents the player's grandparent to the car. One second later the car
 * tweens to the target while dummy floors and the lift camera are shown. On completion the player
 * camera returns, and 3 seconds later LiftReachSpecificFloor re-enables everything and opens the
 * target floor's doors.
 */
using UnityEngine;

public class PlayerLiftController : MonoBehaviour
{

    private GameObject targetFloor;
    public GameObject[] buttonList;
    public GameObject firingJoystick;
    public GameObject superMoveButton;
    public GameObject gunSwitchButton;

    public GameObject arrow;
    public Collider[] floorsCollider;

    public GameObject FwdButton;
    public int fastForwardLiftSpeed = 1;
    public GameObject floorParent;
    public GameObject[] floors;
    public GameObject player;
    public NavMeshAgent playerAgent;
    public GameObject liftCam;
    public GameObject playerCam;
    public Controller3DExample playerController;
    public string currentFloor;
    public GameObject currenFloorGameObject;
    public GameObject playerGrandParent;
    public Rigidbody playerRigidbody;
    public string floorSelected;
    public bool useLiftAllow;
    public GameObject[] UiButtons;
    private float upTime = 20f;
    private bool isPlayerEntering = false;
    public CameraSwitch camSwitch;
    public GameObject[] liftCarpet;

    public GameObject liftDoor;
    public AudioSource openLiftDoor, liftMoveSFX;

    void Start()
    {

    }

    void Update()
    {
        if (isPlayerEntering)
        {
            // pathPending is checked first so that a path still being computed is not read as
            // already arrived.
            if (!playerAgent.pathPending && playerAgent.remainingDistance < 1f)
            {
                isPlayerEntering = false;
                playerAgent.enabled = false;
                StopPlayer();
            }
        }
    }

    public void ButtonsStatus(bool status)
    {
        foreach (GameObject buttons in buttonList)
        {
            buttons.SetActive(status);
        }
        // Extra controls are only toggled on levels past their tutorial thresholds, so earlier
        // levels never get them switched on here.
        if (Constants.Selected_Level > Constants.superMoveTutorial)
        {
            firingJoystick.SetActive(status);
        }
        if (Constants.Selected_Level > 8)
        {
            gunSwitchButton.SetActive(status);
        }
        if (Constants.Selected_Level > Constants.MagicMoveTutorial)
        {
            superMoveButton.SetActive(status);
        }

    }

    public void ColliderOnOff(bool status)
    {
        foreach (Collider col in floorsCollider)
        {
            col.enabled = status;

        }
    }



    public void MoveLift()
    {
        arrow.SetActive(false);
        ColliderOnOff(false);
        playerController.DisableControls();
        playerController.enabled = false;
        // The assignment replaces all constraints and drops any rotation freeze;
        // LiftReachSpecificFloor restores FreezeRotation.
        playerRigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        GetAllTargets();


        MovePlayerInLift();
    }

    public void MovePlayerInLift()
    {
        transform.LookAt(currenFloorGameObject.transform);
        playerController.playerAnim.SetFloat("Translate", 3f);
        playerAgent.SetDestination(currenFloorGameObject.transform.position);
        isPlayerEntering = true;
    }


    public void StopPlayer()
    {
        playerController.playerAnim.SetFloat("Translate", 0f);
        // Keeping the world position makes the player ride along with the car without jumping.
        playerGrandParent.transform.SetParent(currenFloorGameObject.transform, true);
        Invoke("MoveLiftToTargetFloor", 1);
    }

    public void GetAllTargets()
    {
        // With "NotSelected", targetFloor and currenFloorGameObject keep whatever they already
        // held; floorSelected and currentFloor must match child names under floorParent.
        if (floorSelected != "NotSelected")
        {
            targetFloor = floorParent.transform.FindChild(floorSelected).gameObject;
            currenFloorGameObject = floorParent.transform.FindChild(currentFloor).gameObject;

            // Layer 0 is Unity's Default layer; LiftReachSpecificFloor sets the carpet back to
            // layer 28 on arrival.
            currenFloorGameObject.transform.FindChild("carpet").gameObject.layer = 0;

        }
    }

    public void MoveLiftFast()
    {
        Time.timeScale = 2f;
    }
    public void MoveLiftSlow()
    {
        Time.timeScale = 1f;
    }

    public void MoveLiftToTargetFloor()
    {
        liftMoveSFX.Play();
        ButtonsStatus (false);
        FwdButton.SetActive(true);
        // Ride time is upTime × fastForwardLiftSpeed, 20 × 1 = 20 seconds by default, so raising
        // fastForwardLiftSpeed lengthens the ride.
        LeanTween.move(currenFloorGameObject, targetFloor.transform.position, upTime * fastForwardLiftSpeed).setOnComplete(ShowPlayerCam);
        FloorOn();

        Invoke("ShowLiftCam", 0.2f);

    }

    public void LiftReachSpecificFloor()
    {
        arrow.SetActive(true);
        FwdButton.SetActive(false);
        ButtonsStatus(true);
        ColliderOnOff(true);
        OpenDoor();

        playerRigidbody.constraints = RigidbodyConstraints.FreezeRotation;

        playerGrandParent.transform.SetParent(null);
        playerAgent.enabled = true;
        playerController.EnableControls();
        playerController.enabled = true;

        currenFloorGameObject.transform.FindChild("carpet").gameObject.layer = 28;
    }

    public void ShowLiftCam()
    {
        liftCam.SetActive(true);
        playerCam.SetActive(false);
    }

    public void ShowPlayerCam()
    {
        liftCam.SetActive(false);
        playerCam.SetActive(true);
        FloorOff();
        camSwitch.StopTween();
        camSwitch.SwitchTo3rdPersonView();
        liftMoveSFX.Stop();
        Invoke("LiftReachSpecificFloor", 3);
    }

    public void FloorOn()
    {
        foreach (GameObject floor in floors)
        {
            floor.SetActive(true);
            floor.GetComponent<FloorSwitch>().SwitchToDummy();
        }
    }

    public void FloorOff()
    {
        foreach (GameObject floor in floors)
        {
            // Matching by name keeps the target floor active, while every floor, target included,
            // goes back to its main version.
            if (floor.name != targetFloor.name)
            {
                floor.SetActive(false);

            }
            floor.GetComponent<FloorSwitch>().SwitchToMain();

        }
    }

    public void OpenDoor()
    {
        // MoveLiftSlow resets Time.timeScale to 1, undoing MoveLiftFast, one second after arrival.
        Invoke("MoveLiftSlow", 1);
        // The door is the child of liftDoor named like the target floor, and its LiftController
        // opens and then closes it.
        StartCoroutine(liftDoor.transform.FindChild(targetFloor.name).GetComponent<LiftController>().OpenLiftDoors());
    }



}
