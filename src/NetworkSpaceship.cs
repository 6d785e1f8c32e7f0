/*
 * Each player's ship is an avatar on the UI canvas that owns a hero on the board and replays a
 * shared queue of one-character commands. Awake adds the ship to NetworkGameManager.sShips and
 * OnDestroy removes it; Start calls Init, which puts the avatar in the first free of four slots
 * and finds its name and counter labels by matching colour. CreateCharacter spawns the hero on its
 * start cube. The owner's keys add commands to the local actions list and send them through
 * CmdInputCommand to the server, whose RpcInputCommand adds them on every other peer, so each peer
 * drains the same queue in FixedUpdate, one command per step when the hero can act. Clients get
 * the turn timer through RpcInitTimer and RpcUpdateTimer, and -99 in roundstart marks a turn that
 * has ended.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public partial class NetworkSpaceship : NetworkBehaviour
{
    [HideInInspector]
    public int step;     // 0 клетка, 1 идём, -1 не можем идти
    [HideInInspector]
    public NetworkCharacter MyChar;    // объект
    [HideInInspector]
    public int score;
    public bool IsMyMove;   // прослка, можем ли мы атаковать

    [SyncVar]
    [HideInInspector]
    public string playerName; //имя
    [SyncVar]
    public Color color;     // цвет игрока
    [SyncVar (hook = nameof (OnLifeChanged))]
    [HideInInspector]
    public int Num;        // 0 1 2 3 номер
    [SyncVar]
    [HideInInspector]
    public bool AmIBot;     // бот?

    [SyncVar]
    [HideInInspector]
    public int _countwalls; // кол-во стен
    [SyncVar]
    [HideInInspector]
    public int _countbox; // кол-во клада
    [SyncVar]
    [HideInInspector]
    public int _numlevel;      // номер уровня
    [SyncVar]
    [HideInInspector]
    public int _numchar;        // номер персонажа
    [SyncVar]
    [HideInInspector]
    public int _timer;
    [HideInInspector]
    public int _botbeh;

    [HideInInspector]
    public List<char> actions = new List<char>();

    [HideInInspector]
    public Transform AvaSlot1;                              // ячейка для отображения порграммки
    [HideInInspector]
    public Transform AvaSlot2;                              // ячейка для отображения порграммки
    [HideInInspector]
    public Transform AvaSlot3;                              // ячейка для отображения порграммки
    [HideInInspector]
    public Transform AvaSlot4;                              // ячейка для отображения порграммки
    [HideInInspector]
    public int lifeCount;               // для отображения хп в ава

    /// <summary>
    /// Set at the end of Init so that any later call does nothing, whether it comes from Start or
    /// from outside.
    /// </summary>
    public bool _wasInit = false;


    /// <summary>
    /// Turns the ship still has to sit out. IamFreez lowers it by one for each turn it cancels.
    /// </summary>
    public int freezround;                      // ветряк на заморозку корабля

    [HideInInspector]
    public bool IsReadyToPass = false;          // факт досрочного перехода
    [HideInInspector]
    public bool IsReadyToStart = false;         // факт готовности при старте

    // НЕ СИНХРО ЭЛЕМЕНТЫ
    public Text avaname;                    // отображение ника
    public Text avacount;                   // отображение хп в ава
    public CharacterList characterList;     // список моделей
    public GameObject _PlayerStat;          // ячейка на экране с пользователем
    protected bool _canControl = true;

    [HideInInspector]
    public int IamReadyToPassInt;
    bool CheckMyReadyToPass = false;    // флажок того, что мы нажали уже кнопку о готовности перехода
    public bool netLog = true;

    public GameObject lobPlayer;

    public int win;
    [HideInInspector]
    public int dies;
    [HideInInspector]
    public int kill;


    ///////////////////////////////////////////////
    /////////    ВСЕ МЕТОДЫ БЕЗ HOOCK    /////////
    /////////////////////////////////////////////
    ///


    // метод для запуска через сервер
    void Awake()
    {
        // Добавляем кораблики в внутренний список
        NetworkGameManager.sShips.Add(this);
        // Every log line here ends with the ship colour, which tells the up to four ships apart.
        if (netLog)
        {
            Debug.Log("Добавляем себя в список " + color.ToString());
        }
    }

    // Метод для всех
    void Start()
    {
        // Устанавливаем цвет

        GetComponent<Image>().color = this.color;

        // Without a manager instance Init is not called here. Because of the _wasInit guard it can
        // run later, exactly once.
        if (NetworkGameManager.sInstance != null)
        {
            // Укладываем себя в картинку на канвасе
            Init();

            if (netLog)
            {
                Debug.Log("Если есть главная сущность, инит себя " + color.ToString());
            }
        }


    }

    // Доп инициализация для старта
    public void Init() {
        if (_wasInit)
        {
            return;
        }

        // Collected before the avatar moves, so the colour match further down looks at every
        // object tagged "ava" in the scene at this moment.
        GameObject[] AvaHolder = GameObject.FindGameObjectsWithTag("ava");      // ВСЕГДА ТОЛЬКО ЧТОБ ДОБАВИЛИ НОВУЮ ЯЧЕЙКУ

        // меняем модель аватарки
        this.GetComponent<Image>().sprite = characterList.Models[_numchar].AvaIcon;
        // The child named "color" gets the character's colour overlay sprite, and the ship's own
        // Image gets the base icon for the same _numchar.
        this.transform.Find("color").GetComponent<Image>().sprite = characterList.Models[_numchar].AvaIconColor;

        AvaSlot1 = GameObject.Find("AvaSlot1").transform;
        AvaSlot2 = GameObject.Find("AvaSlot2").transform;
        AvaSlot3 = GameObject.Find("AvaSlot3").transform;
        AvaSlot4 = GameObject.Find("AvaSlot4").transform;

        // для сервера ставим себя в слот один
        if (AvaSlot1.childCount == 0)
        {
            // The slots fill in order 1 to 4, so the first ship to initialise takes slot 1. If all
            // four slots already have a child, the avatar keeps its current parent.
            this.transform.SetParent(AvaSlot1);
        }
        else if (AvaSlot2.childCount == 0)
        {
            this.transform.SetParent(AvaSlot2);
        }
        else if (AvaSlot3.childCount == 0)
        {
            this.transform.SetParent(AvaSlot3);
        }
        else if (AvaSlot4.childCount == 0)
        {
            this.transform.SetParent(AvaSlot4);
        }

        // The offset and the 0.8 scale are applied after reparenting, so they are relative to
        // whichever slot was chosen.
        GetComponent<RectTransform>().localPosition = new Vector3(0, -15, 0);
        GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1f);

        for (int i = 0; i < AvaHolder.Length; i++)
        {    
            // Labels are bound by exact colour equality with the tagged object's Image. If several
            // match, the last one wins; if none match, avaname and avacount keep their earlier
            // references.
            if (this.color == AvaHolder[i].GetComponent<Image>().color)
            {
                avaname = AvaHolder[i].transform.Find("name").GetComponent<Text>();
                avacount = AvaHolder[i].transform.Find("circle/count").GetComponent<Text>();
            }
        }

        avaname.text = playerName;

        // Forces the canvas to lay out right away, so the reparented avatar and the new name text
        // are in place within the same frame.
        Canvas.ForceUpdateCanvases();
        _wasInit = true;
    }








    /// <summary>
    // метод для создания персонажа на карте всего одним игроком
    /// </summary>
    public void CreateCharacter()
    {


        // Создаём объект себя на карте напротив своего корабля
        MyChar = Instantiate(characterList.Models[_numchar], NetworkGameManager.sInstance.Plate[NetworkGameManager.sInstance._numlevel]);
        // The hero starts flagged as in the air and at height 0.5 plus InAirLevel above the plate.
        // The plate parent is picked by the manager's _numlevel, not by this ship's synced copy.
        MyChar.inair = true;
        // Back-reference so the hero can reach its owning ship.
        MyChar.HeadAva = this;
        // ставим позицию

        if (this.color == new Color(0f, 0.578f, 1f, 1f))
        {
            // если цвет корабля синий
            MyChar.transform.localPosition = new Vector3(NetworkGameManager.sInstance.CubeRed.transform.localPosition.x, (0.5f + NetworkGameManager.sInstance.InAirLevel), NetworkGameManager.sInstance.CubeRed.transform.localPosition.z);
            // Each of the four fixed ship colours maps to one start cube. The hero copies that
            // cube's x and z and remembers the cube for the direction read below.
            MyChar.StartCube = NetworkGameManager.sInstance.CubeRed.gameObject;
        }
        else if (this.color == new Color(0.148f, 0.496f, 0f, 1f))
        {
            MyChar.transform.localPosition = new Vector3(NetworkGameManager.sInstance.CubeBlue.transform.localPosition.x, (0.5f + NetworkGameManager.sInstance.InAirLevel), NetworkGameManager.sInstance.CubeBlue.transform.localPosition.z);
            MyChar.StartCube = NetworkGameManager.sInstance.CubeBlue.gameObject;
        }
        else if (this.color == new Color(1f, 0.852f, 0f, 1f))
        {
            MyChar.transform.localPosition = new Vector3(NetworkGameManager.sInstance.CubeGreen.transform.localPosition.x, (0.5f + NetworkGameManager.sInstance.InAirLevel), NetworkGameManager.sInstance.CubeGreen.transform.localPosition.z);
            MyChar.StartCube = NetworkGameManager.sInstance.CubeGreen.gameObject;
        }
        else if (this.color == new Color(1f, 0.297f, 0.332f, 1f))
        {
            MyChar.transform.localPosition = new Vector3(NetworkGameManager.sInstance.CubePurpl.transform.localPosition.x, (0.5f + NetworkGameManager.sInstance.InAirLevel), NetworkGameManager.sInstance.CubePurpl.transform.localPosition.z);
            MyChar.StartCube = NetworkGameManager.sInstance.CubePurpl.gameObject;
        }

        // Resets the scale to 1 under the plate parent and takes the world rotation from the start
        // cube's startdir.
        MyChar.transform.localScale = new Vector3(1f, 1f, 1f);
        MyChar.transform.rotation = Quaternion.Euler(MyChar.StartCube.GetComponent<CubeBeh>().startdir);

        // Facing is taken from the exact Y euler angle of the start direction: 0 gives v 1, 180
        // gives v -1, 90 gives h 1, 270 gives h -1. Any other angle leaves v and h unchanged.
        if (MyChar.transform.rotation.eulerAngles.y == 0f)
        {
            MyChar.v = 1;
            MyChar.h = 0;
        }
        else if (MyChar.transform.rotation.eulerAngles.y == 180f)
        {
            MyChar.v = -1;
            MyChar.h = 0;
        }
        else if (MyChar.transform.rotation.eulerAngles.y == 90f)
        {
            MyChar.v = 0;
            MyChar.h = 1;
        }
        else if (MyChar.transform.rotation.eulerAngles.y == 270f)
        {
            MyChar.v = 0;
            MyChar.h = -1;
        }

        if (netLog)
        {
            Debug.Log("Создали себя на карте " + color.ToString());
        }

        // Перекраска у моделек
        Renderer[] renderers = MyChar.GetComponentsInChildren<Renderer>();
        // Renderer.materials returns per-renderer material instances, so tinting every material
        // whose name contains "TeamColor" recolours only this hero.
        for (int j = 0; j < renderers.Length; j++)
        {
            Renderer rend = renderers[j];
            foreach (Material mat in rend.materials)
            {

                if (mat.name.Contains("TeamColor"))
                {
                    mat.color = this.color;
                }
            }
        }
    }

    // метод для выхода
    void OnDestroy()
    {


        // убираем себя из списка
        NetworkGameManager.sShips.Remove(this);
        if (netLog)
        {
            Debug.Log("Ой всё! " + color.ToString());
        }
        if (MyChar != null)
        {
            // The hero is a separate object under the plate, so it has to be destroyed explicitly
            // when the ship leaves.
            Destroy(MyChar.gameObject);
        }

    }

    // метод для всех
    // метод для локального фанкицонирования
    [ClientCallback]    // вместо проверки ниже работает
    void FixedUpdate()
    {
        // The [ClientCallback] attribute already skips this on a peer without a client. The check
        // also returns early whenever NetworkClient is not active.
        if (!NetworkClient.active)
        {
            return;
        }

        // At most one command runs per fixed step. The else-if chain tries the branches in order,
        // and a command that matches none of them stays at the head of the queue until its
        // conditions hold, for example a 'g' that waits for IsMyMove.
        if (IsMyMove && actions.Count > 0 && actions[0] == 'r' && MyChar.CanDo() && step > 0)
        {
            MyChar.isBlink = false;
            // Acting clears the hero's blink and sets both the hero highlight and the avatar tint
            // to the ship colour.
            MyChar.teamcolor.color = this.color; //ставим цвет-выделение персонажу
            this.GetComponent<Image>().color = this.color;      // ставим цвет-выделение для аватарки;
            MyChar.Rotate("right");
            // Pops the head: the tail is copied out, then the list is cleared and refilled. Count
            // > 0 is checked above, so Count - 1 is never negative. With [r, g, p] the list
            // becomes [g, p].
            List<char> temactions = actions.GetRange(1, actions.Count - 1);
            actions.Clear();
            actions.InsertRange(0, temactions);

            if (netLog)
            {
                Debug.Log("На право " + color.ToString());
            }


        }
        else if (IsMyMove && actions.Count > 0 && actions[0] == 'l' && MyChar.CanDo() && step > 0)
        {
            MyChar.isBlink = false;
            MyChar.teamcolor.color = this.color; //ставим цвет-выделение персонажу
            this.GetComponent<Image>().color = this.color;      // ставим цвет-выделение для аватарки;
            MyChar.Rotate("left");
            List<char> temactions = actions.GetRange(1, actions.Count - 1);
            actions.Clear();
            actions.InsertRange(0, temactions);

            if (netLog)
            {

                Debug.Log("На лево " + color.ToString());
            }


        }
        else if (IsMyMove && actions.Count > 0 && actions[0] == 'g' && MyChar.CanDo() && step > 0)
        {
            MyChar.isBlink = false;
            MyChar.teamcolor.color = this.color; //ставим цвет-выделение персонажу
            this.GetComponent<Image>().color = this.color;      // ставим цвет-выделение для аватарки;
            // Popped before Go, which may replace the queue (a blocked bot queues its swing).
            List<char> temactions = actions.GetRange(1, actions.Count - 1);
            actions.Clear();
            actions.InsertRange(0, temactions);
            MyChar.Go();
            
            if (netLog)
            {
                Debug.Log("Идём " + color.ToString());
            }

        }
        // стрелялка
        else if (IsMyMove && actions.Count > 0 && actions[0] == 'f' && MyChar.CanDo() && step > 0)
        {
            MyChar.isBlink = false;
            MyChar.teamcolor.color = this.color; //ставим цвет-выделение персонажу
            this.GetComponent<Image>().color = this.color;      // ставим цвет-выделение для аватарки;
            // The attack runs before the pop. This is the other way round from 'g', which pops
            // first.
            MyChar.UseAttackAbility();
            List<char> temactions = actions.GetRange(1, actions.Count - 1);
            actions.Clear();
            actions.InsertRange(0, temactions);
            
            if (netLog)
            {
                Debug.Log("Стреляем " + color.ToString());
            }

        }
        else if (actions.Count > 0 && actions[0] == 'z' && MyChar.CanDo())
        {

            List<char> temactions = actions.GetRange(1, actions.Count - 1);
            actions.Clear();
            actions.InsertRange(0, temactions);           
            
            if (netLog)
            {
                Debug.Log("Залепуха для перехода " + color.ToString());
            }
        }
        else if(actions.Count > 0 && (actions[0] == 'g' || actions[0] == 'l' || actions[0] == 'r' || actions[0] == 'f') && step == 0)
        {
            List<char> temactions = actions.GetRange(1, actions.Count - 1);
            actions.Clear();
            actions.InsertRange(0, temactions);

            if (netLog)
            {
                Debug.Log("Проматываем шаги " + color.ToString());
            }
        }
        // jump
        else if (actions.Count > 0 && actions[0] == 'p' && MyChar.CanDo())
        {

            // допиливаем кладик
            if (GameObject.FindWithTag("klad") && GameObject.FindWithTag("klad").GetComponent<box>().selflifecount < GameObject.FindWithTag("klad").GetComponent<box>().selflife)
            {



                // Each pass adds one to the tagged box's selflifecount until it reaches selflife.
                // The next check then destroys the box. For example, with selflife 3, the third
                // pass brings the count to 3 and removes the box.
                GameObject.FindWithTag("klad").GetComponent<box>().selflifecount += 1;

            }

            // проверяем достоен ли клад
            if (GameObject.FindWithTag("klad") && GameObject.FindWithTag("klad").GetComponent<box>().selflifecount >= GameObject.FindWithTag("klad").GetComponent<box>().selflife)
            {

                // уничтожаем клад, если он дошел до нужного количества "собранности"
                Destroy(GameObject.FindWithTag("klad"));
            }

            // останавливаем корутину, а потом уже все сбрасываем
            NetworkGameManager.sInstance.roundstart = -99;
            // roundstart = -99 stops the local countdown. Only the server also stops the manager's
            // _timertick coroutine.
            if (isServer)
            {
                NetworkGameManager.sInstance.StopCoroutine(NetworkGameManager.sInstance._timertick);
            }

            step = 0;       // говорим, что мы перешли
            IsMyMove = false;       // ставим маркер, что мы больше не ходим

            // The hero's path is removed, and the turn state is reset before the queue is cleared
            // below.
            MyChar.DropWay();       // удаляем линию, поддал по кусочку

            // устанавливаем, что мы готовы к переходу, важно - само переход делается в методе RoundNAdForAll 

            if (isLocalPlayer || (!isServer && !isLocalPlayer))
            {
                // This is true for the local player on any peer and for every ship on a pure
                // client. The only case left false here is a remote player's ship on the server.
                IsReadyToPass = true;
            }

            if (isLocalPlayer)
            {
                MyChar.isBlink = false;
                MyChar.teamcolor.color = this.color; //ставим цвет-выделение персонажу
                this.GetComponent<Image>().color = this.color;      // ставим цвет-выделение для аватарки;

                // On the local player's screen, every command button tagged "forblock" is disabled
                // and set back to white once the turn ends.
                foreach (GameObject comm in GameObject.FindGameObjectsWithTag("forblock"))
                {
                    comm.GetComponent<Button>().interactable = false;
                    comm.GetComponent<Image>().color = Color.white;
                }

            }

            // Anything queued after 'p' is discarded, so a pass always ends the whole program for
            // the turn.
            actions.Clear();

            if (netLog)
            {
                Debug.Log("Пропускаем ход " + color.ToString());
            }
        }


        // отсюда пойдут команды, которые могут быть выполнены только скомандующим
        if (!isLocalPlayer)
        {
            // Everything below reads keyboard input and the timer, so only the ship's owner runs
            // it.
            return;
        }

        if (IsMyMove && step > 0)
        {
            // CeilToInt rounds up, so the auto-pass fires once roundstart has fallen into (-1, 0].
            // For example, 0.3 gives 1 and waits, while -0.4 gives 0 and passes. Setting -99
            // afterwards keeps it from firing again.
            if (Mathf.CeilToInt(NetworkGameManager.sInstance.roundstart) == 0)
            {
                IsMyMove = false;

                if (isLocalPlayer)
                {
                    actions.Add('p');
                    CmdInputCommand('p');
                }
                

                if (netLog)
                {
                    Debug.Log("Команда автоперехода, кончилось время " + color.ToString());
                }

                NetworkGameManager.sInstance.roundstart = -99;

            }


            // RpcInputCommand skips the owner, so every key adds its command to the own queue too.
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                actions.Add('r');
                CmdInputCommand('r');
                if (netLog)
                {
                    Debug.Log("Команда направо " + color.ToString());
                }

            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                actions.Add('l');
                CmdInputCommand('l');
                if (netLog)
                {
                    Debug.Log("Команда налево " + color.ToString());
                }


            }
            if (Input.GetKeyDown(KeyCode.UpArrow))
            {
                actions.Add('g');
                CmdInputCommand('g');
                if (netLog)
                {
                    Debug.Log("Команда вперед " + color.ToString());
                }


            }
            if (Input.GetKeyDown(KeyCode.Space))
            {
                // Clearing IsMyMove here stops further key input for this turn. The 'p' branch
                // does not need IsMyMove, so the queued pass still runs.
                IsMyMove = false;
                actions.Add('p');
                CmdInputCommand('p');
                if (netLog)
                {
                    Debug.Log("Команда пропустить ход " + color.ToString());
                }
            }
            // Shooting ends the turn: 'f' is queued before 'p', so the shot runs first and the
            // pass follows once the hero can act again.
            if (Input.GetKeyDown(KeyCode.LeftControl))
            {
                // IsMyMove stays set here because the 'f' branch runs only while it is true. The
                // queued 'p' clears it afterwards.
                actions.Add('f');
                CmdInputCommand('f');

                actions.Add('p');
                CmdInputCommand('p');
                if (netLog)
                {
                    Debug.Log("Команда стрелять " + color.ToString());
                }

            }



        }

    }


    private void OnScoreChanged(int newValue)
    {
        score = newValue;
    }

    /// <summary>
    /// Sync hook for Num: stores the new value in lifeCount.
    /// </summary>
    private void OnLifeChanged(int newValue)
    {
        lifeCount = newValue;
    }

    
    // обертка для отправки ввода с клиента на сервер
    public void SendComand(char command)
    {
        // Public entry point that lets other components route a command through the same server
        // relay as the keyboard input.
        this.CmdInputCommand(command);
    }

    [Server]
    public void Kill()
    {
        
    }

    

    [Command]
    public void  CmdActClear()
    {
        // Runs on the server and fans out to all clients. Each client except the owner then clears
        // its copy of the queue.
        RpcActClear();

        if (netLog)
        {
            Debug.Log("Команда очистки на сервер " + color.ToString());
        }
    }

    [Command]
    public void CmdSetReadyToPass()
    {
        // Sets the flag only on the server's copy of this ship.
        IsReadyToPass = true;
        if (netLog)
        {
            Debug.Log("Команда готовности к переходу на сервер " + color.ToString());
        }
    }
    [Command]
    public void CmdSetReadyToStart()
    {
        IsReadyToStart = true;
        if (netLog)
        {
            Debug.Log("Команда готовности к старту " + color.ToString());
        }
    }

    [ClientRpc]
    public void RpcActClear()
    {
        // The owner is skipped, mirroring RpcInputCommand, where the owner has already changed its
        // own list.
        if (!isLocalPlayer)
        {
            actions.Clear();
        }

        if (netLog)
        {
            Debug.Log("Команда очистки на клиентов " + color.ToString());
        }
    }


    [Command]
    public void CmdInputCommand(char com)
    {
        // The server does not add the command itself. It only relays it, so every client, the
        // host's client included, gets it through RpcInputCommand.
        RpcInputCommand(com);
        if (netLog)
        {
            Debug.Log("Команда ввода на сервер " + com + " " + color.ToString());
        }
    }

    [ClientRpc]
    public void RpcInputCommand(char com)
    {
        // The owner added the command to its own list before sending, so adding it here too would
        // queue it twice.
        if (!isLocalPlayer)
        {
            actions.Add(com);
        }
        if (netLog)
        {
            Debug.Log("Команда ввода на клиента " + com + " " + color.ToString());
        }
    }

    [Command]
    public void CmdCreateSmile(int i)
    {
        // Indexes outside the manager's smiles array are dropped on the server before any RPC goes
        // out. Clients check again before using the index.
        if (!IsSmileIndex(i))
        {
            return;
        }
        RpcCreateSmile(i);
    }

    private bool IsSmileIndex(int i)
    {
        return NetworkGameManager.sInstance.smiles != null && i >= 0 && i < NetworkGameManager.sInstance.smiles.Count();
    }

    [ClientRpc]
    public void RpcCreateSmile(int i)
    {
        if (!IsSmileIndex(i))
        {
            return;
        }
        // Unity names a spawned copy after its prefab with "(Clone)" appended. An earlier smile
        // found under that name is destroyed, so a new one replaces it.
        if(MyChar.transform.Find("MySmile(Clone)") != null)
            Destroy(MyChar.transform.Find("MySmile(Clone)").gameObject);
        GameObject temsmile = Instantiate(NetworkGameManager.sInstance.smile, MyChar.transform);
        temsmile.GetComponent<SpriteRenderer>().sprite = NetworkGameManager.sInstance.smiles[i];
    }


    ////////////////////////////////////////////
    ///////      ПУБЛИЧНЫЕ МЕТОДЫ      /////////
    /////////////////////////////////////////

    public void SettingsChange(int walls, int box, int timer, int levelnum)
    {
        // эти переменные автоматически передадутся всем
        _countwalls = walls;
        // These are SyncVars, so values set on the server go out to every client's copy of this
        // ship.
        _timer = timer;
        _countbox = box;
        _numlevel = levelnum;

    }


    // создаём на этом же сервере ячейку в канвасе статистики
    public PlayerStat CreateStat()
    {
        // The panel is spawned with no parent, and the counters are copied into it once as text.
        // Later changes to dies, kill or score do not update it through this method.
        PlayerStat _stat = Instantiate(_PlayerStat, null).GetComponent<PlayerStat>();
        _stat.ava = this;

        _stat._deathtoshow.text = dies.ToString();
        _stat._killtoshow.text = kill.ToString();
        _stat._nametoshow.text = playerName.ToString();
        _stat._scoretoshow.text = score.ToString();
        _stat.transform.Find("AvaBack").GetComponent<Image>().sprite = characterList.Models[_numchar].AvaIcon;
        _stat.transform.Find("AvaBack/AvaFront").GetComponent<Image>().sprite = characterList.Models[_numchar].AvaIconColor;
        // The stat avatar uses the same icon pair as the canvas avatar and is tinted with the ship
        // colour.
        _stat.transform.Find("AvaBack").GetComponent<Image>().color = this.color;


        return _stat;
    }

    void IamFreez()
    {

        // Does something only when the ship is frozen and it is its turn. It then plays the hero's
        // cough clip, cancels the move, and on the owner queues and sends 'p' so that every peer
        // passes the turn.
        if (freezround > 0 && IsMyMove)
        {
            MyChar.audioSource.clip = MyChar.cough;
            MyChar.audioSource.Play();
            IsMyMove = false;
            if (isLocalPlayer)
            {
                actions.Add('p');
                CmdInputCommand('p');

            }
            freezround--;

            // When the last frozen turn is used up, the "freez" child under the hero's SwingFrom
            // is destroyed.
            if (freezround == 0)        // если это времья истекло
            {
                Destroy(MyChar.SwingFrom.Find("freez").gameObject);
            }
        }

    }

    [ClientRpc]
    public void RpcUpdateEndPanel(int countdown)
    {
        // A countdown above zero shows the localised match-ending text followed by the number.
        // Zero shows the return-to-lobby text in the active language.
        if (countdown != 0)
        {
            NetworkGameManager.sInstance.mCanvas.transform.Find("PanelFinish/Stat/timertoexit").GetComponent<Text>().text = NetworkGameManager.sInstance.langBox.MatchEnding[NetworkGameManager.sInstance.langBox.ActiveLang] + countdown;
        }
        else
        {
            NetworkGameManager.sInstance.mCanvas.transform.Find("PanelFinish/Stat/timertoexit").GetComponent<Text>().text = NetworkGameManager.sInstance.langBox.ReturnToLobby[NetworkGameManager.sInstance.langBox.ActiveLang];
        }




    }


    [ClientRpc]
    public void RpcUpdateTimer(int countdown)
    {
        // The host is skipped because it runs roundstart itself. Clients ignore updates once
        // roundstart is -99, so a turn that has ended does not start counting again.
        if(!isServer && NetworkGameManager.sInstance.roundstart != -99)
        {
            NetworkGameManager.sInstance.roundstart = countdown;
        }
    }

    [ClientRpc]
    public void RpcInitTimer(int countdown)
    {
        // Unlike RpcUpdateTimer, this overwrites roundstart even when it is -99, which is how a
        // client leaves the ended-turn state when a new countdown starts.
        if (!isServer)
        {
            NetworkGameManager.sInstance.roundstart = countdown;
        }
    }
}
