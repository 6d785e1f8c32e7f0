using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player's card on the statistics panel, filled by NetworkSpaceship.CreateStat.
/// </summary>
public class PlayerStat : MonoBehaviour
{
    [HideInInspector]
    public NetworkSpaceship ava;
    public Text _deathtoshow;
    public Text _killtoshow;
    public Text _nametoshow;
    public Text _scoretoshow;
}
