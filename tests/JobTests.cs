/*
 * Tests each job of the level scripts on the scene that the example builds. Each test starts from
 * a cleared Host, builds the scene and runs Start. It then moves game time to absolute times and
 * checks which named objects are active in the hierarchy. Host keeps static shared state, so
 * parallel test runs are turned off for the whole assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, each on the example's scene, driven through Host as the example drives it.
/// </summary>
public class JobTests
{
    static PlayerLevelManager Start(int levelNum)
    {
        // The scene, timers and time left by the previous test or loop pass are cleared before
        // building.
        Host.Clear();
        var level = Program.Build(levelNum);
        Host.Advance(0);
        return level;
    }

    /// <summary>
    /// Takes an absolute time: for example, At(3) after At(2.5) advances by 0.5 seconds.
    /// </summary>
    static void At(float time) => Host.Advance(time - Host.time);

    static GameObject Find(string name) => Host.Scene.Find(o => o.name == name);

    /// <summary>
    /// An object that is not in the scene, such as a destroyed one, counts as off.
    /// </summary>
    static bool On(string name) => Find(name)?.activeInHierarchy == true;

    /// <summary>
    /// Only the given body's set (body, camera, UI) is on; null: none is.
    /// </summary>
    static void AssertSet(string body)
    {
        foreach (var set in new[] { "Bike", "Car", "Shooter" })
        {
            foreach (var part in new[] { "", "Cam", "UI" })
            {
                // Checks all nine parts; with body null, every expected value is false.
                Assert.Equal(set == body, On(set + part));
            }
        }
    }

    /// <summary>
    /// The level-complete panel is off just before the given time and on at it.
    /// </summary>
    static void AssertPanelShownAt(float time)
    {
        // The panel must be off 0.25 seconds before the time and on at the time itself, which pins
        // its timer inside that window.
        At(time - 0.25f);
        Assert.False(On("LevelCompletePanel"));
        At(time);
        Assert.True(On("LevelCompletePanel"));
    }

    [Fact]
    public void LevelStartSwitchesToTheLevelsBody()
    {
        // In this scene, level 0 uses the bike, 1 the shooter and 2 the car. Level 10 below leaves
        // every set off and gives the map no target.
        foreach (var (levelNum, body) in new[] { (0, "Bike"), (2, "Car"), (1, "Shooter") })
        {
            var level = Start(levelNum);
            AssertSet(body);
            Assert.Same(Find(body).transform, level.map.playerTransform);
            Assert.Same(Find("PlayerHolder").transform, Find(body).transform.parent);
        }
        var outside = Start(10);
        AssertSet(null);
        Assert.Null(outside.map.playerTransform);
    }

    [Fact]
    public void CarBoardingUnlocksDrivingAfterFourSeconds()
    {
        var car = Start(2).Car.GetComponent<RCC_CarControllerV3>();
        // Right after Start at level 2, the mobile UI is hidden, driving is locked and only
        // OpenDoor and LaraENter show among the doors.
        Assert.False(On("MobileUI") || car.canControl || On("RealDoor") || On("CloseDoor"));
        Assert.True(On("OpenDoor") && On("LaraENter"));
        // Timeline from time 0: CloseDoor is still off at 2.5 and on at 3, and RealDoor and
        // control return at 4, not yet at 3.5.
        At(2.5f);
        Assert.False(On("CloseDoor"));
        At(3);
        Assert.True(On("CloseDoor") && On("LaraENter"));
        Assert.False(On("OpenDoor"));
        At(3.5f);
        Assert.False(On("RealDoor") || car.canControl);
        At(4);
        Assert.False(On("LaraENter") || On("CloseDoor"));
        Assert.True(On("RealDoor") && car.canControl);
    }

    [Fact]
    public void FinishFreezesTheCarThenCompletesTheLevel()
    {
        var car = Start(2).Car;
        var body = car.GetComponent<Rigidbody>();
        // Touching getBike while in the car neither freezes it nor completes the level up to time
        // 10.
        Host.Touch(car, Find("getBikeTrigger"));
        At(10);
        Assert.False(body.isKinematic || On("LevelCompletePanel"));
        // Finish touched at 10 freezes the car between 10.25 and 10.5 and shows the panel 3.5
        // seconds after the touch, at 13.5.
        Host.Touch(car, Find("FinishTrigger"));
        At(10.25f);
        Assert.False(body.isKinematic);
        At(10.5f);
        Assert.True(body.isKinematic);
        AssertPanelShownAt(13.5f);
    }

    [Fact]
    public void ExitCarCompletesTheLevelAfterFourSeconds()
    {
        Host.Send(Start(2).Car, "OnExitCar");
        AssertPanelShownAt(4);
    }

    [Fact]
    public void SpellsSpawnTheirEffectThenClearMagic()
    {
        // Each entry gives the spell method, the Animator triggers it must set, the effect name,
        // the spawn time and the time magic clears, all counted from time 0. For example,
        // SwordSpell sets SwordMagic, spawns at 1.5 and clears magic at 6.5.
        var casts = new[]
        {
            ("JumpSpell", new string[0], "JumpEffect", 2f, 5f),
            ("SwordSpell", new[] { "SwordMagic" }, "SwordEffect", 1.5f, 6.5f),
            ("comboAttack", new[] { "Combo" }, "ComboEffect", 0.1f, 5.1f),
        };
        foreach (var (spell, triggers, effect, spawn, reset) in casts)
        {
            var shooter = Start(1).Shooter;
            Host.Send(shooter, spell);
            Assert.True(PlayerManager.magic);
            Assert.Equal(triggers, shooter.GetComponent<Animator>().triggers);
            At(spawn - 0.05f);
            // Stub copies are named with "(Clone)", so none may exist before the spawn time and
            // exactly one after it, at the shooter's position.
            Assert.DoesNotContain(Host.Scene, o => o.name.EndsWith("(Clone)"));
            At(spawn);
            var clone = Assert.Single(Host.Scene, o => o.name.EndsWith("(Clone)"));
            Assert.Equal((effect + "(Clone)", shooter.transform.position), (clone.name, clone.transform.position));
            At(reset - 0.05f);
            Assert.True(PlayerManager.magic);
            At(reset);
            Assert.False(PlayerManager.magic);
        }
        // JumpSpell's reset still clears magic at 5, even though SwordSpell was sent at 4.
        var player = Start(1).Shooter;
        Host.Send(player, "JumpSpell");
        At(4);
        Host.Send(player, "SwordSpell");
        At(5);
        Assert.False(PlayerManager.magic);
    }

    [Fact]
    public void PickupsSwapTheShooterForTheVehicle()
    {
        foreach (var vehicle in new[] { "Bike", "Car" })
        {
            var level = Start(1);
            var pickup = Find("get" + vehicle + "Trigger");
            Host.Touch(level.Shooter, pickup);
            // Runs Start on the scripts that the swap switched on, so the car's boarding begins;
            // the OpenDoor and LaraENter check after the loop relies on this.
            Host.Advance(0);
            AssertSet(vehicle);
            // The vehicle takes the shooter's position, (10, 0, 5).
            Assert.Equal(level.Shooter.transform.position, Find(vehicle).transform.position);
            Assert.Same(Find(vehicle).transform, level.map.playerTransform);
            // The used pickup is destroyed, so it converts to false.
            Assert.False(pickup);
        }
        Assert.True(On("OpenDoor") && On("LaraENter"));
    }
}
