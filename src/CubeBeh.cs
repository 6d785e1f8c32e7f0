using UnityEngine;

/// <summary>
/// A cube of the board. Heroes stand on it; a start cube gives the facing of a hero that starts there.
/// </summary>
public class CubeBeh : MonoBehaviour
{
    [HideInInspector]
    public bool IsHeroThere = false;    // занят ли куб героем
    public Vector3 startdir;            // углы Эйлера, куда смотрит герой на старте
    public bool isBotStart = false;     // точка возрождения
}
