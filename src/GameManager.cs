using UnityEngine;

/// <summary>
/// Ends the level: levelComplete shows the level-complete panel.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject levelCompletePanel;

    public void levelComplete()
    {
        levelCompletePanel.SetActive(true);
    }
}
