// The host's part: builds what the game's scenes and prefabs would hold, runs frames and shows what a
// screen would. No game rule lives here. Art is blank placeholders.
using System;
using System.Linq;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Ability = NetworkCharacter.Ability;

public class Scene
{
    public static readonly Color[] Colors =
        { new Color(0f, 0.578f, 1f, 1f), new Color(0.148f, 0.496f, 0f, 1f), new Color(1f, 0.852f, 0f, 1f), new Color(1f, 0.297f, 0.332f, 1f) };
    static readonly string[] Languages = { "en", "ru" };

    public NetworkGameManager Manager;
    public NetworkSpaceship[] Ships;
    public NetworkSpaceship Human => Ships[0];
    public CharacterList Characters;
    public LangBox Lang;
    public FieldsContainer Fields;
    public Transform Plate, Rig;
    public GameObject Klad, Bullet, Mine;

    public static Scene Build()
    {
        Host.Clear();
        NetworkClient.active = true;
        var s = new Scene();
        var fx = Host.Prefab("fx");
        var m = s.Manager = Make("NetworkGameManager", null, typeof(AudioSource), typeof(NetworkGameManager)).GetComponent<NetworkGameManager>();
        m.isServer = true;

        // Board: 7 x 7 cubes, four start cubes, two bot starts, hidden walls and the treasure.
        s.Plate = Make("Plate", null).transform;
        s.Plate.localScale = Vector3.one * 4;
        m.Plate = new[] { s.Plate };
        for (int x = 0; x < 7; x++)
            for (int z = 0; z < 7; z++)
                Make("Cube" + x + z, s.Plate, typeof(BoxCollider), typeof(MeshRenderer), typeof(CubeBeh)).transform.localPosition = new Vector3(x, 0, z);
        foreach (var c in s.Plate.GetComponentsInChildren<CubeBeh>()) c.tag = "planecube";
        m.CubeRed = s.Cube(0, 0);
        m.CubeBlue = s.Cube(6, 0);
        m.CubeGreen = s.Cube(0, 6);
        m.CubePurpl = s.Cube(6, 6);
        m.CubeGreen.startdir = m.CubePurpl.startdir = s.Cube(3, 6).startdir = new Vector3(0, 180, 0);
        s.Cube(3, 0).isBotStart = s.Cube(3, 6).isBotStart = true;
        var wall = Host.Prefab("WallH", typeof(BoxCollider), typeof(MeshRenderer), typeof(WallBeh));
        wall.GetComponent<WallBeh>().walldieeffect = fx;
        wall.GetComponent<Collider>().enabled = wall.GetComponent<Renderer>().enabled = false;
        m.WallH = new[] { wall };
        foreach (var (x1, z1, x2, z2) in new[] { (0, 2, 0, 3), (4, 3, 5, 3), (3, 4, 3, 5) })
        {
            var w = UnityEngine.Object.Instantiate(wall, s.Plate).transform;
            w.localPosition = new Vector3((x1 + x2) / 2f, 1, (z1 + z2) / 2f);
            w.localScale = x1 != x2 ? new Vector3(0.1f, 1, 1) : new Vector3(1, 1, 0.1f);
        }
        s.Klad = Make("klad", s.Plate, typeof(BoxCollider), typeof(MeshRenderer), typeof(box));
        s.Klad.tag = "klad";
        s.Klad.transform.localPosition = new Vector3(3, 1, 3);
        s.Klad.GetComponent<Collider>().isTrigger = true;
        s.Klad.GetComponent<Collider>().size = Vector3.one * 0.5f;
        s.Klad.GetComponent<box>().selflife = 60;

        // Canvas: portrait slots, the "ava" cards of the four colours, controls and the end panel.
        var canvas = m.mCanvas = Make("Canvas", null, typeof(RectTransform), typeof(Canvas));
        for (int i = 1; i <= 4; i++) Make("AvaSlot" + i, canvas.transform, typeof(RectTransform));
        for (int i = 0; i < 4; i++)
        {
            var card = Make("ava" + i, canvas.transform, typeof(RectTransform), typeof(Image));
            card.tag = "ava";
            card.GetComponent<Image>().color = Colors[i];
            Label("name", card.transform);
            Label("count", Make("circle", card.transform, typeof(RectTransform)).transform, "0");
        }
        var panel = Make("PanelDown", Make("UserControl", canvas.transform, typeof(RectTransform)).transform, typeof(RectTransform));
        foreach (var n in new[] { "Up", "Left", "Right", "Pass", "Fire" })
            Make(n, panel.transform, typeof(RectTransform), typeof(Image), typeof(Button)).tag = "forblock";
        Label("timertoexit", Make("Stat", Make("PanelFinish", canvas.transform, typeof(RectTransform)).transform, typeof(RectTransform)).transform);
        m.AbilIcon = Sprites("abil", 5);
        m.smiles = Sprites("smile", 3);
        m.smile = Host.Prefab("MySmile", typeof(SpriteRenderer));

        // Menu: two languages of texts and sprites, the labels, the setting images.
        var lb = s.Lang = m.langBox = Make("LangBox", null, typeof(LangBox)).GetComponent<LangBox>();
        foreach (var f in typeof(LangBox).GetFields())
            if (f.FieldType == typeof(string[])) f.SetValue(lb, Languages.Select(l => f.Name + " " + l).ToArray());
            else if (f.FieldType == typeof(Sprite[])) f.SetValue(lb, Sprites(f.Name, 2));
            else if (f.FieldType == typeof(Text[])) f.SetValue(lb, Languages.Select(l => Label(f.Name, lb.transform, f.Name + " " + l)).ToArray());
        var menu = Make("Menu", null, typeof(RectTransform)).transform;
        foreach (var tag in new[] { "flag", "sfx_vol", "hints", "music_vol", "music_vol_menu" })
            Make(tag, menu, typeof(RectTransform), typeof(Image)).tag = tag;
        var fc = s.Fields = Make("FieldsContainer", menu, typeof(RectTransform), typeof(FieldsContainer)).GetComponent<FieldsContainer>();
        fc.langBox = lb;
        foreach (var f in typeof(FieldsContainer).GetFields().Where(f => f.FieldType == typeof(Text)))
            f.SetValue(fc, Label(f.Name, fc.transform));
        fc.hint1 = Make("hint1", fc.transform, typeof(RectTransform), typeof(Image));
        fc.hint2 = Make("hint2", fc.transform, typeof(RectTransform), typeof(Image));
        fc.startflag = Make("startflag", fc.transform, typeof(RectTransform), typeof(Image)).GetComponent<Image>();

        s.Rig = Make("CameraRig", null).transform;
        Make("Main Camera", s.Rig, typeof(Camera), typeof(AudioSource), typeof(MainCameraBeh)).tag = "MainCamera";

        // Prefabs: the shot, the mine, the stat card and the heroes.
        s.Bullet = Host.Prefab("bullet", typeof(BoxCollider), typeof(Rigidbody), typeof(MeshRenderer), typeof(BulletBeh));
        s.Mine = Host.Prefab("mine", typeof(BoxCollider), typeof(MeshRenderer), typeof(BulletBeh));
        s.Bullet.tag = "bullet";
        s.Mine.tag = "mine";
        s.Bullet.GetComponent<Collider>().size = Vector3.one * 0.25f;
        s.Mine.GetComponent<Collider>().size = new Vector3(0.3f, 0.1f, 0.3f);
        foreach (var b in new[] { s.Bullet, s.Mine })
        {
            b.GetComponent<Collider>().isTrigger = true;
            var bb = b.GetComponent<BulletBeh>();
            bb._Options = new[] { BulletBeh.Options.JustKill };
            bb.dieeffect = fx;
            bb.bang = bb.shot = new AudioClip { name = "bang" };
        }
        var stat = Host.Prefab("PlayerStat", typeof(RectTransform), typeof(PlayerStat)).GetComponent<PlayerStat>();
        Make("AvaFront", Make("AvaBack", stat.transform, typeof(RectTransform), typeof(Image)).transform, typeof(RectTransform), typeof(Image));
        stat._deathtoshow = Label("death", stat.transform);
        stat._killtoshow = Label("kill", stat.transform);
        stat._nametoshow = Label("name", stat.transform);
        stat._scoretoshow = Label("score", stat.transform);
        var controller = new RuntimeAnimatorController();
        foreach (var (state, length, conditions) in new[] { ("death", 0.2f, "death"), ("bingo", 0.2f, "bingo"), ("shoot", 0.2f, "fire far"),
                     ("swing", 0.2f, "fire"), ("falling", 0.1f, "fall"), ("TakeDamage", 0.1f, "takedamage"), ("walk", 0.8f, "walk") })
            controller.states.Add(new AnimatorState { name = state, length = length, conditions = conditions.Split(' ') });
        s.Characters = Make("CharacterList", null, typeof(CharacterList)).GetComponent<CharacterList>();
        s.Characters.Models = new[]
        {
            Hero("Knight", controller, fx, null, Ability.SwingAttack),
            Hero("Gunner", controller, fx, s.Bullet, Ability.RandgeAttack),
            Hero("Miner", controller, fx, s.Mine, Ability.RandgeAttack, Ability.MineCube),
            Hero("Pyro", controller, fx, null, Ability.SwingAttack, Ability.FireCubes),
        };

        // Ships as the lobby hands them over: the human first, then the bots, all local on this host.
        s.Ships = new NetworkSpaceship[4];
        for (int i = 0; i < 4; i++)
        {
            var g = Make("Ship" + i, null, typeof(RectTransform), typeof(Image));
            Make("color", g.transform, typeof(RectTransform), typeof(Image));
            var ship = s.Ships[i] = g.AddComponent<NetworkSpaceship>();
            ship.color = Colors[i];
            ship.playerName = i == 0 ? "You" : "Bot" + i;
            ship._numchar = new[] { 1, 0, 2, 3 }[i];
            ship.characterList = s.Characters;
            ship._PlayerStat = stat.gameObject;
            ship.AmIBot = i > 0;
            ship.isServer = ship.isLocalPlayer = true;
            ship.SettingsChange(3, 1, 30, 0);
        }
        return s;
    }

    static NetworkCharacter Hero(string name, RuntimeAnimatorController controller, GameObject fx, GameObject bullet, params Ability[] abilities)
    {
        var g = Host.Prefab(name, typeof(Animator), typeof(AudioSource), typeof(CapsuleCollider));
        g.tag = "hero";
        g.GetComponent<Animator>().runtimeAnimatorController = controller;
        g.GetComponent<Collider>().center = new Vector3(0, 0.5f, 0);
        g.GetComponent<Collider>().size = new Vector3(0.5f, 1, 0.5f);
        var bone = Make("Armature", g.transform).transform;
        foreach (var n in "hips/spine/chest/shoulder.L/upper_arm.L/forearm.L/hand.L/hand.L_end".Split('/')) bone = Make(n, bone).transform;
        bone.localPosition = new Vector3(0, 0.5f, 0.3f);
        Make("Body", g.transform, typeof(MeshRenderer)).GetComponent<Renderer>().sharedMaterials =
            new[] { new Material { name = "TeamColor" }, new Material { name = "Skin" } };
        var c = g.AddComponent<NetworkCharacter>();
        c._Ability = abilities;
        c.bullet = bullet;
        c.particlefire = c.particlecast = c.dieeffect = fx;
        c.AvaIcon = new Sprite { name = name + " icon" };
        c.AvaIconColor = new Sprite { name = name + " icon colour" };
        c.CharacterName = new[] { name };
        foreach (var f in typeof(NetworkCharacter).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            f.SetValue(c, new AudioClip { name = f.Name });
        return c;
    }

    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components.Where(t => t == typeof(RectTransform)).ToArray());
        g.transform.SetParent(parent, false);
        foreach (var t in components.Where(t => t != typeof(RectTransform))) g.AddComponent(t);
        return g;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var t = Make(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    public CubeBeh Cube(int x, int z) => Plate.Find("Cube" + x + z).GetComponent<CubeBeh>();

    public void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Host.Frame();
    }

    /// <summary>Runs frames until the human may act again on its own turn (or a cap is reached).</summary>
    public void Settle(int max = 10000)
    {
        for (int i = 0; i < max; i++)
        {
            Host.Frame();
            var h = Human.MyChar;
            if (Human.IsMyMove && Human.step > 0 && h && h.CanDo() && Human.actions.Count == 0) return;
        }
    }

    static string Facing(NetworkCharacter c) => c.v > 0 ? "north" : c.v < 0 ? "south" : c.h > 0 ? "east" : "west";

    public string Show()
    {
        var mover = Ships.FirstOrDefault(x => x && x.IsMyMove);
        var lines = new System.Collections.Generic.List<string>
        {
            $"move: {(mover ? mover.playerName : "-")}  timer {Manager.roundstart}"
        };
        foreach (var ship in Ships.Where(x => x && x.MyChar))
        {
            var p = ship.MyChar.transform.localPosition;
            var smile = ship.MyChar.transform.Find("MySmile(Clone)");
            lines.Add($"{ship.playerName,-5} {ship.MyChar.CharacterName[0],-6} cube ({Math.Round(p.x)},{Math.Round(p.z)}) facing {Facing(ship.MyChar)}" +
                      $"  steps {ship.step}  score {ship.score}  kills {ship.kill}  deaths {ship.dies}" +
                      (ship.freezround > 0 ? $"  frozen {ship.freezround}" : "") + (smile ? "  smile " + smile.GetComponent<SpriteRenderer>().sprite : ""));
        }
        var klad = GameObject.FindWithTag("klad");
        lines.Add(klad ? $"treasure: ({klad.transform.localPosition.x},{klad.transform.localPosition.z})  life {klad.GetComponent<box>().selflifecount}/{klad.GetComponent<box>().selflife}" : "treasure: gone");
        lines.Add("walls shown: " + string.Join(" ", Plate.GetComponentsInChildren<WallBeh>().Where(w => w.GetComponent<Renderer>().enabled).Select(w => w.transform.localPosition)));
        lines.Add("overlay: " + string.Join(" | ", GUI.drawn) + $"  camera turned {Rig.rotation.eulerAngles.y:0.#}");
        lines.Add($"menu: {Fields.newgame.text} | {Fields.langset.text} | flag {GameObject.FindWithTag("flag").GetComponent<Image>().sprite ?? Fields.startflag.sprite}" +
                  $"  sfx {Lang.ActiveSFX}  hints {Lang.ActiveHints}  music {Lang.ActiveMusic}  menu music {Lang.ActiveMusicMenu}" +
                  (Camera.main.GetComponent<AudioSource>().isPlaying ? " (playing)" : ""));
        return string.Join(Environment.NewLine, lines);
    }
}
