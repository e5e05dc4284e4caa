using UnityEngine;

/// <summary>
/// Empty component; the game's code uses it only as a type.
/// </summary>
public class Enemy3Controller : MonoBehaviour
{
}
