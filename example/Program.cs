/*
 * Builds one level's scene from plain named objects, wires the level scripts to them, and then
 * plays the command-line steps against it, printing the scene state after each step. Build creates
 * every object and script before any Start runs, and Host.Advance(0) then starts them. Each step
 * either moves game time, touches a tagged trigger or calls a method on the active body. Every
 * step ends with Advance(0), so scripts switched on by that step start before the print.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: builds the level's scene and drives it as the engine would.
/// Usage: dotnet run --project example -- LEVEL [STEP ...], where a step is a number of seconds,
/// a trigger the active body touches (getBike, getCar, Finish) or a button's method.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // args[0] must be an integer level number; int.Parse throws on anything else.
        var level = Build(int.Parse(args[0]));
        Host.Advance(0);
        Print(level);
        foreach (var step in args.Skip(1))
        {
            // The body is the first of Bike, Car and Shooter whose own active flag is on, checked
            // in that order, or null if none is.
            var body = new[] { level.Bike, level.Car, level.Shooter }.FirstOrDefault(b => b.activeSelf);
            // A step that parses as a float, such as 2.5, advances time by that many seconds and
            // fires the Invoke timers that fall due in that span, in time order.
            if (float.TryParse(step, out var seconds))
            {
                Host.Advance(seconds);
            }
            else if (step is "getBike" or "getCar" or "Finish")
            {
                // Finds the first active object with that tag and sends its Collider to
                // OnTriggerEnter on every component of the body.
                Host.Touch(body, GameObject.FindGameObjectWithTag(step));
            }
            else
            {
                // Calls the method with this name on each component of the body; components
                // without such a method are skipped.
                Host.Send(body, step);
            }
            Host.Advance(0);
            Print(level);
        }
    }

    /// <summary>
    /// Sets the level and builds the scene that the scripts expect, bodies, cameras and UIs inactive.
    /// </summary>
    public static PlayerLevelManager Build(int levelNum)
    {
        // Set before any script exists, as it would be before the scene loads.
        PlayerPositionManager.currentLevel = levelNum;
        Make("GameManager").AddComponent<GameManager>().levelCompletePanel = Make("LevelCompletePanel", false);
        Make("Map").AddComponent<MapCanvasController>();
        Make("PlayerPositionManager").AddComponent<PlayerPositionManager>().playerHolder = Make("PlayerHolder");
        Make("MobileUI").tag = "mobile";
        foreach (var tag in new[] { "getBike", "getCar", "Finish" })
        {
            var trigger = Make(tag + "Trigger");
            trigger.tag = tag;
            trigger.AddComponent<Collider>();
        }
        // Car, Shooter and every body, camera and UI start inactive. RealDoor is made active, but
        // as a child of the inactive car it counts as active only once the car is switched on.
        var car = Make("Car", false);
        car.AddComponent<Rigidbody>();
        car.AddComponent<RCC_CarControllerV3>();
        var boarding = car.AddComponent<PlayerCarManager>();
        boarding.OpenDoor = Make("OpenDoor", false, car);
        boarding.CloseDoor = Make("CloseDoor", false, car);
        boarding.RealDoor = Make("RealDoor", true, car);
        boarding.LaraENter = Make("LaraENter", false, car);
        var shooter = Make("Shooter", false);
        shooter.transform.position = new Vector3(10, 0, 5);
        shooter.AddComponent<Animator>();
        var spells = shooter.AddComponent<PlayerManager>();
        spells.SpellPrefab = Make("JumpEffect", false);
        spells.SwordPrefab = Make("SwordEffect", false);
        spells.comboPrefab = Make("ComboEffect", false);
        var pickup = shooter.AddComponent<PlayerShooterManager>();
        var level = Make("PlayerLevelManager").AddComponent<PlayerLevelManager>();
        // Each body, camera and UI is given to both the level manager and the pickup script, so
        // both scripts switch the same objects.
        level.Bike = pickup.BikePlayer = Make("Bike", false);
        level.BikeCam = pickup.bikeCam = Make("BikeCam", false);
        level.BikeUi = pickup.bikePanel = Make("BikeUI", false);
        level.Car = pickup.CarPlayer = car;
        level.CarCam = pickup.carCam = Make("CarCam", false);
        level.CarUI = pickup.CarPanel = Make("CarUI", false);
        level.Shooter = pickup.ShooterPlayer = shooter;
        level.ShooterCam = pickup.ShooterCam = Make("ShooterCam", false);
        level.ShooterUI = pickup.ShooterPanel = Make("ShooterUI", false);
        return level;
    }

    /// <summary>
    /// The new object registers itself in Host.Scene. Parenting only links the transforms and does
    /// not change the position.
    /// </summary>
    static GameObject Make(string name, bool active = true, GameObject parent = null)
    {
        var obj = new GameObject(name);
        obj.SetActive(active);
        if (parent)
        {
            obj.transform.SetParent(parent.transform);
        }
        return obj;
    }

    static void Print(PlayerLevelManager level)
    {
        // Names come out in creation order, because Scene keeps insertion order; only objects
        // active in the hierarchy are listed.
        var active = Host.Scene.Where(o => o.activeInHierarchy).Select(o => o.name);
        Console.WriteLine($"t={Host.time} map={level.map.playerTransform?.gameObject.name} "
            + $"drive={level.Car.GetComponent<RCC_CarControllerV3>().canControl} "
            + $"frozen={level.Car.GetComponent<Rigidbody>().isKinematic} magic={PlayerManager.magic} "
            + $"active: {string.Join(", ", active)}");
    }
}
