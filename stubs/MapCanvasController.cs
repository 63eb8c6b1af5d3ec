// Stand-in for the bought minimap asset's controller: only the transform that the map follows.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}
