/*
 * Runs the car level's opening and closing sequence through timed Invoke calls. On Start it hides
 * the "mobile"-tagged UI if one exists, locks car control and shows the open door, then chains
 * LaraSitting, closeDoorActivate and realDoorActivate over about four seconds before handing
 * control to the driver. Touching a "Finish" trigger, or calling OnExitCar, schedules
 * completeLevel on the GameManager found in Start.
 */
using UnityEngine;

public class PlayerCarManager : MonoBehaviour
{
    public GameManager mGameManager;
    public GameObject OpenDoor;
    public GameObject CloseDoor;
    public GameObject RealDoor;
    public GameObject LaraENter;
    public GameObject mobShooterUI;
    // Start is called before the first frame update
    void Start()
    {
        mobShooterUI = GameObject.FindGameObjectWithTag("mobile");
        if (mobShooterUI)
        {
            mobShooterUI.SetActive(false);
        }
        
        mGameManager = FindObjectOfType<GameManager>();
        // Control stays off until realDoorActivate, so the player can't drive during the door
        // animation.
        GetComponent<RCC_CarControllerV3>().canControl = false;
        RealDoor.SetActive(false);
        OpenDoor.SetActive(true);
        LaraSitting();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void LaraSitting()
    {
        LaraENter.SetActive(true);   
        // Invoke finds methods by their string name, so renaming closeDoorActivate or
        // realDoorActivate silently breaks the sequence.
        Invoke("closeDoorActivate",3f);     
    }
    public void closeDoorActivate()
    {
        CloseDoor.SetActive(true);
        OpenDoor.SetActive(false);
        Invoke("realDoorActivate",1f);
    }
    public void realDoorActivate()
    {
        LaraENter.SetActive(false);
        CloseDoor.SetActive(false);
        RealDoor.SetActive(true);
        // Control returns about 4 seconds after Start (3s in LaraSitting plus 1s here).
        GetComponent<RCC_CarControllerV3>().canControl = true;
    }
    public void OnTriggerEnter(Collider col)
    {
        if (col.transform.CompareTag("Finish"))
        {
            // Each Finish contact schedules another stop, so repeated contacts can call
            // levelComplete more than once.
            Invoke("StopTheCar",0.5f);
        }
        
    }

    public void StopTheCar()
    {
        // Making the body kinematic freezes the car; levelComplete follows 3s later, 3.5s after
        // the finish contact.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        Invoke("completeLevel",3f);
    }
    public void OnExitCar()
    {
        Invoke("completeLevel",4f);
    }
    public void completeLevel()
    {
        mGameManager.levelComplete();
    }
}
