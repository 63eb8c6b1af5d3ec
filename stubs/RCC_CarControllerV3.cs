// Stand-in for the bought car-physics asset's controller: only the flag that src/ sets and reads.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}
