/*
 * Swaps the on-foot shooter for a bike or car when it walks into a pickup tagged "getBike" or
 * "getCar". The vehicle is moved to the shooter's position and the minimap is pointed at it. The
 * pickup is destroyed so it can't fire again. Then the shooter's player, camera and panel are
 * turned off and the vehicle's set is turned on. The map reference is found in Start, and that
 * must happen before any trigger arrives.
 */
using UnityEngine;

public class PlayerShooterManager : MonoBehaviour
{
    public MapCanvasController map;
    public GameObject BikePlayer;
    public GameObject bikeCam;
    public GameObject bikePanel;
    public GameObject CarPlayer;
    public GameObject carCam;
    public GameObject CarPanel;
    public GameObject ShooterPlayer;
    public GameObject ShooterCam;
    public GameObject ShooterPanel;
    
    // Start is called before the first frame update
    void Start()
    {
        map = FindObjectOfType<MapCanvasController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.CompareTag("getBike"))
        {
            // The position is copied before the shooter is deactivated, so the vehicle appears
            // where the player stood.
            BikePlayer.transform.position = ShooterPlayer.transform.position;
            map.playerTransform = BikePlayer.gameObject.transform;
            // Destroying the pickup keeps a second contact from teleporting the vehicle again.
            Destroy(col.gameObject);
            bikePlayerActivator();
        }
        if (col.gameObject.CompareTag("getCar"))
        {
            CarPlayer.transform.position = ShooterPlayer.transform.position;
            map.playerTransform = CarPlayer.gameObject.transform;
            Destroy(col.gameObject);
            carPlayerActivator();
        } 
    }
    /// <summary>
    /// This only touches the shooter and bike objects; the car's set is left in whatever state it
    /// already had.
    /// </summary>
    public void bikePlayerActivator()
    {
        ShooterPlayer.SetActive(false);
        ShooterCam.SetActive(false);
        ShooterPanel.SetActive(false);
        BikePlayer.SetActive(true);
        bikeCam.SetActive(true);
        bikePanel.SetActive(true);
    }
    public void carPlayerActivator()
    {
        ShooterPlayer.SetActive(false);
        ShooterCam.SetActive(false);
        ShooterPanel.SetActive(false);
        CarPlayer.SetActive(true);
        carCam.SetActive(true);
        CarPanel.SetActive(true);

    }
}
