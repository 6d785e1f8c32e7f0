using UnityEngine;

/// <summary>
/// A hidden wall midway between two neighbouring cubes; it is shown when a hero runs into it.
/// </summary>
public class WallBeh : MonoBehaviour
{
    public GameObject walldieeffect;    // эффект на герое, разбившемся о стену
}
