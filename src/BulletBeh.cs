using UnityEngine;

/// <summary>
/// A shot (tag "bullet") or a mine (tag "mine"). The hero it reaches reads its options.
/// </summary>
public class BulletBeh : MonoBehaviour
{
    public enum Options
    {
        JustKill,
        Through,
        Replace,
        Freez
    };

    public Options[] _Options;
    [HideInInspector]
    public NetworkSpaceship ava;    // кто выстрелил или поставил
    public AudioClip bang;
    public AudioClip shot;
    public GameObject dieeffect;

    public bool HaveAbility(Options op)
    {
        foreach (Options myop in _Options)
        {
            if (myop == op)
                return true;
        }
        return false;
    }

    void OnDestroy()
    {
        // Пули нет, попала она или истекла: стрелок снова может действовать
        if (tag == "bullet" && ava && ava.MyChar)
        {
            ava.MyChar.isfire = false;
            ava.MyChar.GetComponent<CapsuleCollider>().enabled = true;
        }
    }
}
