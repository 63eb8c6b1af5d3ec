using UnityEngine;

/// <summary>
/// Holds the level chosen before the level's scene loads, and the object the player body is parented under.
/// </summary>
public class PlayerPositionManager : MonoBehaviour
{
    public static int currentLevel;
    public GameObject playerHolder;
}
