using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using Prototype.NetworkLobby;

/// <summary>
/// Runs the match on the server: creates the heroes, hands the move from ship to ship with its steps
/// and timer, and knows the board's cubes and hidden walls.
/// </summary>
public class NetworkGameManager : NetworkBehaviour
{
    static public NetworkGameManager sInstance = null;
    static public List<NetworkSpaceship> sShips = new List<NetworkSpaceship>();

    public bool netLog = true;
    public GameObject mCanvas;
    public Sprite[] AbilIcon;               // иконки атак по ActiveAbil
    public LangBox langBox;
    public Transform[] Plate;               // доска каждого уровня
    public GameObject[] WallH;              // префаб стены каждого уровня
    public int _numlevel;
    public float InAirLevel = 1f;           // высота, с которой герой падает на куб
    public Sprite[] smiles;
    public GameObject smile;
    public CubeBeh CubeRed;
    public CubeBeh CubeBlue;
    public CubeBeh CubeGreen;
    public CubeBeh CubePurpl;
    public int roundsteps = 3;              // шагов за ход

    [HideInInspector]
    public float roundstart;                // секунд до конца хода, -99 ход остановлен

    bool _started = false;
    int _curship = 0;
    [HideInInspector]
    public Coroutine _timertick;           // таймер хода, его останавливает пропуск хода

    void Awake()
    {
        sInstance = this;
    }

    void FixedUpdate()
    {
        if (isServer)
        {
            RoundNAdForAll();
        }
    }

    // Раздача ходов: в первый раз создаём героев, потом передаём ход следующему, когда текущий готов
    public void RoundNAdForAll()
    {
        if (sShips.Count == 0)
        {
            return;
        }

        if (!_started)
        {
            foreach (NetworkSpaceship ship in sShips)
            {
                ship.CreateCharacter();
                ship.MyChar.MakeStart();
            }
            _started = true;
            GiveMove(sShips[0]);
            return;
        }

        // Ход получает только тот, чей герой уже может действовать: воскрешение снимает ход с героя
        _curship %= sShips.Count;
        NetworkSpaceship next = sShips[(_curship + 1) % sShips.Count];
        if (sShips[_curship].IsReadyToPass && next.MyChar.CanDo())
        {
            sShips[_curship].IsReadyToPass = false;
            _curship = (_curship + 1) % sShips.Count;
            GiveMove(next);
        }
    }

    void GiveMove(NetworkSpaceship ship)
    {
        ship.IsMyMove = true;
        ship.step = roundsteps;
        roundstart = ship._timer;
        foreach (NetworkSpaceship s in sShips)
        {
            s.RpcInitTimer(ship._timer);
        }

        if (_timertick != null)
        {
            StopCoroutine(_timertick);
        }
        _timertick = StartCoroutine(ServerTimerTick());

        if (ship.isLocalPlayer && !ship.AmIBot)
        {
            BlockUI(false);
        }
    }

    // Раз в секунду уменьшаем таймер хода и рассылаем его; останавливается на 0 или на -99
    public IEnumerator ServerTimerTick()
    {
        yield return new WaitForSeconds(1f);
        while (roundstart > 0)
        {
            roundstart--;
            foreach (NetworkSpaceship s in sShips)
            {
                s.RpcUpdateTimer((int)roundstart);
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void BlockUI(bool block)
    {
        foreach (GameObject comm in GameObject.FindGameObjectsWithTag("forblock"))
        {
            comm.GetComponent<Button>().interactable = !block;
        }
    }

    // Стена посередине между двумя соседними кубами, если она есть
    WallBeh WallBetween(CubeBeh from, CubeBeh to)
    {
        Vector3 mid = (from.transform.localPosition + to.transform.localPosition) / 2;
        foreach (WallBeh wall in Plate[_numlevel].GetComponentsInChildren<WallBeh>())
        {
            if (Mathf.Abs(wall.transform.localPosition.x - mid.x) < 0.01f && Mathf.Abs(wall.transform.localPosition.z - mid.z) < 0.01f)
            {
                return wall;
            }
        }
        return null;
    }

    public bool CanImove(CubeBeh from, CubeBeh to)
    {
        return WallBetween(from, to) == null;
    }

    public void DrawWall(CubeBeh from, CubeBeh to)
    {
        WallBeh wall = WallBetween(from, to);
        if (wall != null)
        {
            wall.GetComponent<Renderer>().enabled = true;
            wall.GetComponent<Collider>().enabled = true;
        }
    }

    public void DestroyWall(CubeBeh from, CubeBeh to)
    {
        WallBeh wall = WallBetween(from, to);
        if (wall != null)
        {
            Destroy(wall.gameObject);
        }
    }

    // Кратчайший путь по соседним кубам до куба под target, не через показанные стены; null, если пути нет
    public CubeBeh[] CalcMyWay(Vector3 target, CubeBeh from)
    {
        CubeBeh[] cubes = Plate[_numlevel].GetComponentsInChildren<CubeBeh>();
        Dictionary<CubeBeh, CubeBeh> prev = new Dictionary<CubeBeh, CubeBeh>();
        Queue<CubeBeh> open = new Queue<CubeBeh>();
        prev[from] = null;
        open.Enqueue(from);

        while (open.Count > 0)
        {
            CubeBeh cur = open.Dequeue();
            Vector3 p = cur.transform.localPosition;
            if (Mathf.Abs(p.x - target.x) < 0.5f && Mathf.Abs(p.z - target.z) < 0.5f)
            {
                List<CubeBeh> way = new List<CubeBeh>();
                for (CubeBeh c = cur; c != null; c = prev[c])
                {
                    way.Insert(0, c);
                }
                return way.ToArray();
            }

            foreach (CubeBeh next in cubes)
            {
                Vector3 d = next.transform.localPosition - p;
                if (prev.ContainsKey(next) || Mathf.Abs(Mathf.Abs(d.x) + Mathf.Abs(d.z) - 1f) > 0.01f)
                {
                    continue;
                }
                WallBeh wall = WallBetween(cur, next);
                if (wall != null && wall.GetComponent<Renderer>().enabled)
                {
                    continue;
                }
                prev[next] = cur;
                open.Enqueue(next);
            }
        }
        return null;
    }
}
