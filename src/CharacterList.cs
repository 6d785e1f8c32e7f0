using UnityEngine;

/// <summary>
/// The hero models to choose from, indexed by NetworkSpaceship._numchar.
/// </summary>
public class CharacterList : MonoBehaviour
{
    public NetworkCharacter[] Models;
}
