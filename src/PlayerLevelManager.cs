/*
 * Chooses which of three player modes (bike, car or on-foot shooter) is live for the current
 * level. Start finds the MapCanvasController and PlayerPositionManager first, because every mode
 * method writes to the map and parents its player under playerHolder. It then passes the static
 * PlayerPositionManager.currentLevel to PlayerSwitch. Each mode method turns on its own player,
 * camera and UI, turns off the other six objects, and points the minimap at the chosen player.
 */
using UnityEngine;

public class PlayerLevelManager : MonoBehaviour
{
    public MapCanvasController map;
    public GameObject Bike;
    public GameObject BikeCam;
    public GameObject BikeUi;
    public GameObject Car;
    public GameObject CarCam;
    public GameObject CarUI;
    public GameObject Shooter;
    public GameObject ShooterCam;
    public GameObject ShooterUI;
    public PlayerPositionManager playerPositionManager;

    // Start is called before the first frame update
    void Start()
    {
        map = FindObjectOfType<MapCanvasController>();
        playerPositionManager = FindObjectOfType<PlayerPositionManager>();
        // This must run after both lookups above, since the mode methods dereference map and
        // playerPositionManager.
        PlayerSwitch(PlayerPositionManager.currentLevel);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Levels 0 and 6 use the bike, 2 and 5 use the car, and 1, 3, 4, 7, 8 and 9 use the shooter;
    /// for example, level 5 reaches CarPlayer. Any other number matches no case, so every object
    /// keeps its scene state and the map target is left unset.
    /// </summary>
    public void PlayerSwitch(int levelNum)
    {
        switch (levelNum)
        {
            case 0:
            {
                BikePlayer();
                break;
            }
            case 1:
            {
                ShooterPlayer();
                break;
            }
            case 2:
            {
                CarPlayer();
                break;
            }
            case 3:
            {
                ShooterPlayer();
                break;
            }
            case 4:
            {
                ShooterPlayer();
                break;
            }
            case 5:
            {
                CarPlayer();
                break;
            }
            case 6:
            {
                BikePlayer();
                break;
            }
            case 7:
            {
                ShooterPlayer();
                break;
            }
            case 8:
            {
                ShooterPlayer();
                break;
            }
            case 9:
            {
                ShooterPlayer();
                break;
            }
        }
    }
    public void BikePlayer()
    {
        // The minimap follows whichever transform is assigned here, so it must be the active
        // player.
        map.playerTransform = Bike.gameObject.transform;
        // Parenting under playerHolder makes the bike take the spawn position managed by
        // PlayerPositionManager.
        Bike.transform.SetParent(playerPositionManager.playerHolder.transform);
        Bike.SetActive(true);
        BikeCam.SetActive(true);
        BikeUi.SetActive(true);
        Car.SetActive(false);
        CarCam.SetActive(false);
        CarUI.SetActive(false);
        Shooter.SetActive(false);
        ShooterCam.SetActive(false);
        ShooterUI.SetActive(false);
    }
    public void CarPlayer()
    {
        map.playerTransform = Car.gameObject.transform;
        Car.transform.SetParent(playerPositionManager.playerHolder.transform);
        Car.SetActive(true);
        CarCam.SetActive(true);
        CarUI.SetActive(true);
        Bike.SetActive(false);
        BikeCam.SetActive(false);
        BikeUi.SetActive(false);
        Shooter.SetActive(false);
        ShooterCam.SetActive(false);
        ShooterUI.SetActive(false);
    }
    public void ShooterPlayer()
    {
        map.playerTransform = Shooter.gameObject.transform;
        Shooter.transform.SetParent(playerPositionManager.playerHolder.transform);
        Shooter.SetActive(true);
        ShooterCam.SetActive(true);
        ShooterUI.SetActive(true);
        Bike.SetActive(false);
        BikeCam.SetActive(false);
        BikeUi.SetActive(false);
        Car.SetActive(false);
        CarCam.SetActive(false);
        CarUI.SetActive(false);
    }
}
