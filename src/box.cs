using UnityEngine;

/// <summary>
/// The treasure (klad). Each passed turn adds to selflifecount; at selflife it is gone.
/// </summary>
public class box : MonoBehaviour
{
    public int selflife;        // сколько пропусков хода живёт клад
    public int selflifecount;   // сколько уже прожил
}
