/*
 * Drives one hero on a grid of cubes: every FixedUpdate runs a fixed chain of steps (freeze,
 * turning, stepping, ranged and melee attacks, death and respawn, animator sync, falling) and, for
 * a local bot with steps left, plans a path and replays it as commands. The shared state is a set
 * of flags (insectormove, rotate_left/right, readytofire, readytoswing, death, rise, bingo, inair
 * and others), which CanDo combines to gate new commands and PlayAnim copies into Animator
 * parameters. Attacks and respawn wait until the current animator state has run far enough.
 * Handing the turn over means clearing HeadAva.IsMyMove and, on the local player, adding 'p' to
 * actions and sending CmdInputCommand('p'). LookAround's raycasts supply the current cube, the
 * floor cube ahead and the blocker ahead that Go, the attacks and ChangeAbilityIcon read.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


//Отвечает за машину состояния UNITY
public partial class NetworkCharacter : MonoBehaviour
{
	public enum Body
	{
		RedMeat,
		GreenMeat,
		Iron
	};



	/// <summary>
	/// Abilities a hero may own; every check goes through HaveAbility against the _Ability array.
	/// </summary>
	public enum Ability
	{

		OneMoreStep,
		AwayFromBullet,
		AwayFromSwing,
		RangeNotDropSteps,
		RandgeAttack,
		SwingAttack,
		SwingNotDropSteps,
		OneLessStep,
		KillByStep,
		CheckWall,
		DestroyWalls,
		WallsJump,
		FireCubes,
		MineCube,
		AwayFromCast,
		GasImune,
		BlockSwing


	};






//КАСТОМИЗИРУЕМЫЕ ИНФЫ

//возможности 
public int ActiveAbil;
public Body body;
/// <summary>
/// Ability set queried by HaveAbility with a linear search; an empty array means no abilities, and
/// duplicates change nothing.
/// </summary>
public Ability[]_Ability;

//цвет тушки
[HideInInspector]
public Material MyColor;

//звуки эмоций и действий
public AudioClip scream;
public AudioClip joy;
public AudioClip bigjoy;
public AudioClip sad;
public AudioClip angry;
public AudioClip swordhit;
public AudioClip gunbang;
public AudioClip steps;
public AudioClip cough;

//точки на теле откуда исходят атаки
Transform BulletFrom;
/// <summary>
/// Set in Start to the chest bone; hit, replace and freeze effects are parented here, and IamFreez
/// looks up its "freez" child under it.
/// </summary>
public Transform SwingFrom;

//префабы
public GameObject bullet;
public GameObject particlefire;
public GameObject particlecast;
public GameObject dieeffect;

//параметры
public AudioClip MeleeDamage;
public AudioClip RangeDamage;

//иконки и описание персонажа
public Sprite AvaIcon;
public Sprite AvaIconColor;
public TextAsset Describe;
public string[] CharacterName;



//геймплейнные приблуды
bool takedamage;
/// <summary>
/// Direction of the green-channel blink in Update: true while the channel rises, false while it
/// falls.
/// </summary>
bool pingPong;
/// <summary>
/// Last 0/1 roll. It also divides the next seed, as lastrandom + 1 (1 or 2), so equal hero
/// positions can still give different seeds on successive rolls.
/// </summary>
private int lastrandom;

//Для информации для других скриптов
public bool isBlink = true;

//общие приблуды
[HideInInspector]
public GameObject StartCube;
private Animator m_Animator;
/// <summary>
/// Both turn speeds are 540, so the Lerp in ApplyExtraTurnRotation yields 540 whatever the forward
/// amount is.
/// </summary>
private float m_StationaryTurnSpeed = 540f;
private float m_MovingTurnSpeed = 540f;
private float m_ForwardAmount;
private float m_TurnAmount;
[HideInInspector]
public float v;
[HideInInspector]
public float h;
private float m_GroundCheckDistance = 5f;
/// <summary>
/// Length of the ray from the current cube to the floor cube ahead in LookAround; CastAttack also
/// uses it to hop from cube to cube.
/// </summary>
private float m_NextCubeCheckDistance = 5f;
/// <summary>
/// Length of the body-height ray in LookAround that finds heroes or other blockers ahead.
/// </summary>
private float m_BlockCheckDistance = 5f;
public float checkdist = 5f;
/// <summary>
/// FixedUpdate divides this by Time.deltaTime to get bullet velocity; with a 0.02 s step that is 2
/// / 0.02 = 100 units per second.
/// </summary>
private float bulletspeed = 2f;
//Текущий тайл, тайл перед нами падающий (в воздухе иногда), тайл который находится перед нами и мы можем пройти, если там не стена или не герой
[HideInInspector]
public RaycastHit hitInfo_curcube;
/// <summary>
/// frontstaycube is the floor cube next to the current one along look; frontcube is whatever stands
/// ahead at half the hero's height. Both are refreshed only by LookAround.
/// </summary>
private RaycastHit hitInfo_frontstaycube, hitInfo_frontcube;


//магии с которыми я пока не разобрался...

Vector3 BulletFromFix = new Vector3(-0.0001f, 0, 0.0003f);
/// <summary>
/// True while a step from startpos to endpos is in progress; MyHeroMove advances it and clears it
/// on arrival.
/// </summary>
private bool insectormove = false;
private bool death = false;
/// <summary>
/// Mine entered during a step, set in OnTriggerEnter; it is resolved (death, kill credit, destroy)
/// when the step arrives.
/// </summary>
private BulletBeh mineboom = null;
public float speed = 1f;
public float speedanim = 1f;
/// <summary>
/// Refreshed in FixedUpdate only after FireAttack, SwingAttack and DeadAndArise have run, so those
/// three read the previous tick's state.
/// </summary>
private AnimatorStateInfo stateInfo;
/// <summary>
/// Set on respawn so Falling lowers the hero to y = 0.5; CanDo stays false until it lands.
/// </summary>
public bool inair = false;
private bool rotate_right = false;
private bool rotate_left = false;
/// <summary>
/// Turn speed used by transform.Rotate; reset to 0 once the turn snaps into place.
/// </summary>
private float real_tern_speed = 0;
/// <summary>
/// Set when the step crosses a wall: the hero stops halfway, dies and does not claim the target
/// cube.
/// </summary>
private bool iswall = false;
/// <summary>
/// Set when a klad trigger is entered on a normal step; MyHeroMove turns it into score on arrival.
/// </summary>
private bool getklad = false;
public bool isfire = false;
private bool readytofire = false;
private bool readytoswing = false;
/// <summary>
/// Set instead of getklad when the klad trigger is reached during a wall step; cleared on respawn.
/// </summary>
private bool deathklad = false;
/// <summary>
/// Command letters made by SetDo ('G', 'L', 'R'). JustDoIt reads DO[curcom], and the first '\0'
/// marks the end.
/// </summary>
private char[] DO;
private int curcom = 0;
/// <summary>
/// Cube path returned by CalcMyWay. Together with DO it is cleared by DropWay, which makes the bot
/// plan again on its next turn.
/// </summary>
private CubeBeh[] Way;
public bool netLog = true;
/// <summary>
/// Set on respawn and cleared by CheckEndArise, which keeps CanDo false during the rise or falling
/// animation.
/// </summary>
private bool rise = false;
/// <summary>
/// Set when the klad is collected; CheckBingo clears it after the bingo clip finishes and shows the
/// score.
/// </summary>
private bool bingo = false;
public AudioSource audioSource;

[HideInInspector]
public NetworkSpaceship HeadAva;

//куда смотрим (из h, v) и то же в своих координатах, концы шага
Vector3 look;
/// <summary>
/// look in the hero's local space, flattened onto the horizontal plane; gives the turn angle and
/// the forward amount.
/// </summary>
Vector3 move2;
/// <summary>
/// Ends of the current step; endpos keeps the hero's own y so the step is horizontal. Both are
/// zeroed after arrival.
/// </summary>
Vector3 startpos;
Vector3 endpos;
//цвет своего корабля для логов
Color color { get { return HeadAva.color; } }


private void Awake()
{


}

// Use this for initialization
void Start ()
{
		//Companent who rool anim and achtung
		m_Animator = GetComponent<Animator>();

		// Shared by every hero sound, so each new clip replaces the one set before it.
		audioSource = GetComponent<AudioSource>();


		//Сохраняем точки на теле откуда исходит стрельба для перса и пули
		BulletFrom = transform.GetChild(0).Find("hips/spine/chest/shoulder.L/upper_arm.L/forearm.L/hand.L/hand.L_end");
		// The bullet hand and the chest are found by bone path under the first child; if a path is
		// missing, Find returns null.
		SwingFrom = transform.GetChild(0).Find("hips/spine/chest");


	// Reading materials gives per-renderer instances, which Unity names with an " (Instance)"
	// suffix, so the team material is matched by that name; if nothing matches, teamcolor keeps
	// what the inspector set.
	Renderer r = GetComponentInChildren<Renderer>();


	foreach (Material g in r.materials)
	{

		if (g.name == "TeamColor (Instance)")
			teamcolor = g;


	}

}

void OnDestroy()
{



}

/// <summary>
/// Instanced team material whose green channel Update blinks.
/// </summary>
public Material teamcolor;

//блинкаем выделенной станцией
void Update()
{

// Blinks only while it is this local player's move and isBlink is on.
if (isBlink&&HeadAva.IsMyMove&&HeadAva.isLocalPlayer)
{

		Color tc = teamcolor.color;

		if (pingPong == true)
			{
				// Green moves at 3 per second; with a 0.02 s frame it gains 0.06, so a full 0 to 1
				// sweep takes about a third of a second before the direction flips.
				tc.g += Time.deltaTime * 3;
				if (tc.g >= 1f)
					pingPong = false;
			}
		else
			{
				tc.g -= Time.deltaTime * 3;
				if (tc.g <= 0f)
					pingPong = true;
			}
			// Overshoot past 0 or 1 is clamped before the colour is written back.
			tc.g = Mathf.Clamp01(tc.g);
		
		teamcolor.color = tc;


			// The avatar Image gets the same blinking colour as the hero.
			HeadAva.GetComponent<Image>().color = tc;



}





}

//Этооо все заморозочки, ход хода, прыжочки угуу

void FixedUpdate()
{

		// Runs first, so a frozen hero passes its turn before any movement or attack code acts
		// this tick.
		IamFreez();

		// Turns toward look when a rotate flag is set; Rotate sets that flag from a command.
		ApplyExtraTurnRotation();

		MyHeroMove();

		FireAttack();

		SwingAttack();

		DeadAndArise();

		//просчет времени игры
		stateInfo = m_Animator.GetCurrentAnimatorStateInfo(0);

		// Must follow the stateInfo refresh above; CheckEndArise, CheckBingo and ResetDamage all
		// read the new state.
		CheckEndArise();

		CheckBingo();

		PlayAnim();

		ResetDamage();

		// The hero drops 0.2 units per fixed step while inair.
		Falling(0.2f);


//если ход бота то запускаем условия



		if (HeadAva.IsMyMove && HeadAva.AmIBot&&HeadAva.isLocalPlayer&&HeadAva.step>0)
		{


			//Работа бота:
			//Если бот обрабатывается командой непонятно чьей, бот в паре обрабатывается командой, и путь не создан,
			//И HUD существует то есть врубился локальный игрок то считаем путь			



			if (HeadAva.AmIBot && Way == null && DO == null )
			{

				// A path is planned once per turn, only when both Way and DO are null; without a
				// klad-tagged object, Way stays null and the turn is passed below.
				if ((GameObject.FindGameObjectWithTag("klad")))
				{
					// Path from the cube under the hero to the klad's local position; this needs
					// hitInfo_curcube to have a collider from an earlier LookAround.
					Way = NetworkGameManager.sInstance.CalcMyWay(GameObject.FindGameObjectWithTag("klad").transform.localPosition, hitInfo_curcube.collider.GetComponent<CubeBeh>());
				}
				else { Debug.Log("No klad"); }


				if (Way != null)
				{
					// Turns the cube path into turn and step letters for the hero's current
					// facing.
					DO = SetDo(Way);

				}
				else { Debug.Log("No way"); }


			}
		
			// Sends at most one command per tick, and only when CanDo allows it.
			if (HeadAva.AmIBot && DO != null)
			{


				JustDoIt();

			}else
				if (HeadAva.AmIBot && DO == null)
			{

				// With no command list the bot ends its turn at once.
				HeadAva.IsMyMove = false;

				if (HeadAva.isLocalPlayer)
				{

					HeadAva.actions.Add('p');
					HeadAva.CmdInputCommand('p');


				}


				Debug.Log("No do");

			}






		}



}






//Иконка активной способности
public void ChangeAbilityIcon()
{


// Chooses the fire-button mode in priority order: 1 swing (a hero directly ahead, or swing without
// ranged), then 2 shoot (no hero ahead and no MineCube), 4 mine (MineCube with a floor cube
// ahead), 3 FireCubes, else 0. Because && binds tighter than ||, each line is one alternative.
if (HaveAbility(Ability.SwingAttack) && hitInfo_frontcube.collider != null && hitInfo_frontstaycube.collider != null   && hitInfo_frontcube.collider.tag == "hero" ||
	HaveAbility(Ability.SwingAttack) && !HaveAbility(Ability.RandgeAttack) && hitInfo_frontstaycube.collider != null  )
	{
		ActiveAbil = 1;
			
	}else 
		if (HaveAbility(Ability.RandgeAttack) &&( hitInfo_frontcube.collider == null || hitInfo_frontcube.collider !=null && hitInfo_frontcube.collider.tag != "hero" )&& !HaveAbility(Ability.MineCube))
			{
			ActiveAbil = 2;
			}else
				if (HaveAbility(Ability.RandgeAttack) && (hitInfo_frontcube.collider == null && hitInfo_frontstaycube.collider != null  ||  hitInfo_frontcube.collider !=null && hitInfo_frontstaycube.collider != null && hitInfo_frontcube.collider.tag != "hero") && HaveAbility(Ability.MineCube))
				{
				ActiveAbil = 4;
				}else
					if (HaveAbility(Ability.FireCubes) && hitInfo_frontstaycube.collider != null  )
					{
						ActiveAbil = 3;
					}
					else
					{
						ActiveAbil = 0;
					}
		
// ActiveAbil indexes AbilIcon, so that array needs at least five sprites (indexes 0 to 4).
NetworkGameManager.sInstance.mCanvas.transform.Find("UserControl/PanelDown/Fire").GetComponent<Image>().sprite = NetworkGameManager.sInstance.AbilIcon[ActiveAbil];


}



/// <summary>
/// Modes 1 and 3 both arm the swing, because FireCubes is applied inside SwingAttack; modes 2 and 4
/// arm the shot. Without the matching NotDropSteps ability all steps are spent; with it only one
/// step is.
/// </summary>
public void UseAttackAbility()
{
		//swing
		if (ActiveAbil == 1 || ActiveAbil == 3 )
		{
			m_Animator.SetBool("far", false);

			if (!HaveAbility(Ability.SwingNotDropSteps))
			{
				HeadAva.step = 0;
				NetworkGameManager.sInstance.roundstart = -99; }
			else
				HeadAva.step--;
			readytoswing = true;
		}

		//shoot
		if (ActiveAbil == 2 || ActiveAbil == 4)
		{
			m_Animator.SetBool("far", true);

			if (!HaveAbility(Ability.RangeNotDropSteps))
			{
				HeadAva.step = 0;
				NetworkGameManager.sInstance.roundstart = -99;
			}
			else
				HeadAva.step--;

			readytofire = true;
		}
}




//Метод который умеет отвечать ассоциативно (не возвращает array[ability])
public bool HaveAbility(Ability ab)
{

// Linear scan over _Ability; returns true on the first match.
foreach (Ability myab in _Ability )
	{

		if (myab == ab)
		return true;


	}




return false;




}

private void SwingAttack()
{
if (readytoswing)
	{
	// The swing takes effect once the "swing" state has played 40% of its clip; until then
	// readytoswing keeps CanDo false.
	if (stateInfo.IsName("swing") && stateInfo.normalizedTime >= 0.40f)
		{

			audioSource.clip = swordhit;
			if (NetworkGameManager.sInstance.langBox.ActiveSFX==1)
				audioSource.Play();


				if (hitInfo_frontcube.collider != null)
				{
					if (hitInfo_frontcube.collider.tag == "hero")
					{

						// Only a hero-tagged collider directly ahead is hit.
						hitInfo_frontcube.collider.GetComponent<NetworkCharacter>().HitMe(HeadAva); 

					}




				}

				// The turn passes unless SwingNotDropSteps is owned and steps remain; in that case
				// a human local player just gets the UI unblocked.
				if (!HaveAbility(Ability.SwingNotDropSteps) || HeadAva.step==0)
				{

				HeadAva.IsMyMove = false;
				if (HeadAva.isLocalPlayer)
				{

					HeadAva.actions.Add('p');
					HeadAva.CmdInputCommand('p');

				}

				}else
				if (HeadAva.isLocalPlayer&&!HeadAva.AmIBot)
					NetworkGameManager.sInstance.BlockUI(false);


				// The cast chain starts on the floor cube ahead.
				if (HaveAbility(Ability.FireCubes) )
					CastAttack(hitInfo_frontstaycube.collider);

				if (HaveAbility(Ability.DestroyWalls))
				{

					// A wall between the current cube and the cube ahead, reported by CanImove, is
					// removed.
					if (!NetworkGameManager.sInstance.CanImove(hitInfo_curcube.collider.GetComponent<CubeBeh>(), hitInfo_frontstaycube.collider.GetComponent<CubeBeh>()))
					{
						NetworkGameManager.sInstance.DestroyWall(hitInfo_curcube.collider.GetComponent<CubeBeh>(), hitInfo_frontstaycube.collider.GetComponent<CubeBeh>() );

					}

				}


				readytoswing = false;


		}

		}

}




/// <summary>
/// Walks from the given cube along look to the next cube, recursing until a raycast finds no cube.
/// At each cube it spawns a 3-second effect and hits whatever stands above it: a hero gets CastMe,
/// a klad is destroyed. Three cubes in a row then open space give three casts, and the end of the
/// chain returns null.
/// </summary>
private Collider CastAttack(Collider from)
{
	if (from != null)
		{

		RaycastHit hitInfo_nextcastcube;
		// The next cube is found before this cube's effects run, so the recursion target does not
		// depend on them.
		Physics.Raycast(from.transform.position, look, out hitInfo_nextcastcube, m_NextCubeCheckDistance);




				RaycastHit hitInfo_cast;

				GameObject g = Instantiate(particlecast, from.transform);
				g.transform.localPosition = new Vector3(0, 0.5f, 0);
				Destroy(g, 3);

				// Looks straight up from the cube's centre, up to checkdist, for a hero or a klad
				// standing on it.
				Physics.Raycast(from.transform.position, Vector3.up, out hitInfo_cast, checkdist);

				if (hitInfo_cast.transform != null)
				{

					if (hitInfo_cast.transform.tag == "hero")
					{
						// null is passed as the effect, so CastMe spawns no death effect for this
						// hit.
						hitInfo_cast.transform.GetComponent<NetworkCharacter>().CastMe(HeadAva, null);

					}

					if (hitInfo_cast.transform.tag == "klad")
					{
						Destroy(hitInfo_cast.transform.gameObject);


					}



				}








				return CastAttack(hitInfo_nextcastcube.collider);
		}



return null;










}



/// <summary>
/// Melee hit. The roll is seeded from the sum, over all heroes, of (int)(x + z + yaw). Example:
/// heroes at (1, 2) with yaw 90 and at (3, 0) with yaw 0 give 93 + 3 = 96; the seed is 96 if
/// lastrandom was 0, or 48 if it was 1. Range(0, 2) then yields 0 or 1.
/// </summary>
public void HitMe(NetworkSpaceship ss)
{

		int s = 0;

	foreach (GameObject g in GameObject.FindGameObjectsWithTag("hero"))
	{
		s+= (int)(g.transform.localPosition.x + g.transform.localPosition.z + g.transform.localRotation.eulerAngles.y);

	}

		Random.InitState(s / (lastrandom + 1));

		Debug.Log(s / (lastrandom + 1) + "_sema");
		lastrandom = Random.Range(0, 2);
		Debug.Log(lastrandom);


		takedamage = true;
		m_Animator.SetBool("takedamage", takedamage);





		// BlockSwing only plays the damage sound; whether the hit kills is decided below.
		if (HaveAbility(Ability.BlockSwing))
			{
			NetworkGameManager.sInstance.GetComponent<AudioSource>().clip = MeleeDamage;
			if (NetworkGameManager.sInstance.langBox.ActiveSFX==1)
				NetworkGameManager.sInstance.GetComponent<AudioSource>().Play();
			}



			// Kills when the hero has neither BlockSwing nor AwayFromSwing, or has AwayFromSwing
			// and rolled 0. BlockSwing alone therefore always survives; BlockSwing with
			// AwayFromSwing dies on a roll of 0.
			if ((!HaveAbility(Ability.BlockSwing) && !HaveAbility(Ability.AwayFromSwing)) || (HaveAbility(Ability.AwayFromSwing) && lastrandom == 0) )
			{


			NetworkGameManager.sInstance.GetComponent<AudioSource>().clip = MeleeDamage;
			if (NetworkGameManager.sInstance.langBox.ActiveSFX==1)
				NetworkGameManager.sInstance.GetComponent<AudioSource>().Play();



				if (dieeffect != null)
				{
					GameObject g = Instantiate(dieeffect, SwingFrom);
					g.transform.rotation = transform.rotation;
					
				}

				audioSource.clip = scream;
				if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
					audioSource.Play();
				// Kill credit goes to the attacker's ship; DeadAndArise then handles the respawn.
				ss.kill++;
				death = true;
			}


	}





/// <summary>
/// The dieeffect parameter hides the field of the same name, so only the caller's prefab is
/// spawned.
/// </summary>
public void CastMe(NetworkSpaceship ss, GameObject dieeffect)
{




		takedamage = true;
		m_Animator.SetBool("takedamage", takedamage);

		// AwayFromCast avoids cast deaths completely; there is no roll.
		if (!HaveAbility(Ability.AwayFromCast))
		{


			if (dieeffect != null)
			{
				GameObject g = Instantiate(dieeffect, SwingFrom);
				g.transform.rotation = transform.rotation;
				
			}


			audioSource.clip = scream;
			if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
				audioSource.Play();


			ss.kill++;
			death = true;
		}


}







//Кончилась анимация прицеливания?

private void FireAttack()
{

if (readytofire)
	{
	// The bullet is fired once the "shoot" state passes 40%; MineCube heroes use the mine branch
	// below instead.
	if (stateInfo.IsName("shoot") && stateInfo.normalizedTime >= 0.4f  && !HaveAbility(Ability.MineCube))
		{

			//ВЫстрелим пулю

				isfire = true;


				GetComponent<CapsuleCollider>().enabled = false;

				//Перелетает сначала через себя
				GameObject MyBullet = Instantiate(bullet);
				// The shooter's ship is recorded on the bullet, so OnTriggerEnter can credit kills
				// and the Replace swap.
				MyBullet.GetComponent<BulletBeh>().ava = HeadAva;


				audioSource.clip = gunbang;
				if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
					audioSource.Play();

				// Spawns at the hand bone plus a small fixed offset.
				MyBullet.transform.position = BulletFrom.position + BulletFromFix;



				if (particlefire != null)
					{
						 Destroy(Instantiate(particlefire, BulletFrom.position, this.transform.rotation), 2.0f);
					}
				MyBullet.transform.rotation = transform.rotation;



				// Velocity along the hero's facing; the prefab's own vertical velocity is kept.
				Vector3 shift = transform.forward.normalized * bulletspeed/Time.deltaTime;
				shift.y = MyBullet.GetComponent<Rigidbody>().velocity.y;
				MyBullet.GetComponent<Rigidbody>().velocity = shift;






				// The bullet is destroyed after 2 seconds if nothing has destroyed it earlier.
				Destroy(MyBullet, 2.0f);
				readytofire = false;

			// A human local player with RangeNotDropSteps and steps left gets the UI back; the
			// shot does not pass the turn here.
			if (HaveAbility(Ability.RangeNotDropSteps) && HeadAva.step>0&&HeadAva.isLocalPlayer && !HeadAva.AmIBot)
				NetworkGameManager.sInstance.BlockUI(false);







		}


		// Mine branch: toggles a mine on the floor cube ahead, which needs hitInfo_frontstaycube
		// to have hit a cube.
		if (stateInfo.IsName("shoot") && stateInfo.normalizedTime >= 0.4f && HaveAbility(Ability.MineCube))
		{

			isfire = true;


			// A cube that already holds a mine as its first child gets that mine removed and its
			// renderer shown again; otherwise a new mine is placed on it.
			if (hitInfo_frontstaycube.transform.Find("mine(Clone)") != null && hitInfo_frontstaycube.transform.GetChild(0).tag == "mine")
			{
				hitInfo_frontstaycube.transform.GetComponent<MeshRenderer>().enabled = true;
				Destroy(hitInfo_frontstaycube.transform.GetChild(0).gameObject);
			}
			else
			{
				GameObject PutMine = Instantiate(bullet, hitInfo_frontstaycube.transform);
				PutMine.GetComponent<BulletBeh>().ava = HeadAva;


				audioSource.clip = PutMine.GetComponent<BulletBeh>().bang;
				if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
					audioSource.Play();

				// The mine sits 0.5 above the cube's origin, as a child of the cube.
				PutMine.transform.localPosition = new Vector3(0, 0.5f, 0);

				// On other clients the new mine's renderer is hidden.
				if (!HeadAva.isLocalPlayer)
					PutMine.GetComponent<MeshRenderer>().enabled = false;
				
			}

			// Same turn-passing rule as the swing, here keyed on RangeNotDropSteps.
			if (!HaveAbility(Ability.RangeNotDropSteps) || HeadAva.step==0 )
			{
				HeadAva.IsMyMove = false;
				if (HeadAva.isLocalPlayer)
				{

					HeadAva.actions.Add('p');
					HeadAva.CmdInputCommand('p');


				}


			}
			else
				if (HeadAva.isLocalPlayer&&!HeadAva.AmIBot)
			NetworkGameManager.sInstance.BlockUI(false);


				// The mine action ends within one tick, so isfire is cleared here, unlike in the
				// bullet branch.
				readytofire = false;
				isfire = false;


		}
		}



}


//Ах да это наш диспетчер
public void Go()
{

//Это текущий трогающий, и следующий трогаюший, вот здесь дилемма нужно не прыгать пока пустота



if ((hitInfo_frontstaycube.collider && !hitInfo_frontcube.collider && !hitInfo_frontstaycube.collider.GetComponent<CubeBeh>().IsHeroThere )||
	(hitInfo_frontstaycube.collider && !hitInfo_frontstaycube.collider.GetComponent<CubeBeh>().IsHeroThere && hitInfo_frontcube.collider && hitInfo_frontcube.collider.gameObject.tag != "hero" ) 
	)
{





			// A step starts only if the floor cube ahead is free and nothing stands ahead, or the
			// thing ahead is not a hero.
			startpos = transform.position;
			// endpos takes the target cube's x and z but the hero's own y.
			endpos = hitInfo_frontstaycube.transform.position; endpos.y = transform.position.y;


			insectormove = true;
			


			m_Animator.SetBool("walk", insectormove);
			// The current cube is freed now; the target is claimed only on arrival, and only when
			// the step did not cross a wall.
			hitInfo_curcube.transform.GetComponent<CubeBeh>().IsHeroThere = false;



		// CanImove reports a wall between the two cubes; DrawWall shows it, and the step becomes a
		// wall step unless WallsJump rolls 0.
		if (!NetworkGameManager.sInstance.CanImove(hitInfo_curcube.collider.GetComponent<CubeBeh>(), hitInfo_frontstaycube.collider.GetComponent<CubeBeh>()))
			{
				if (HaveAbility(Ability.WallsJump))
				{

				// Same position-based seed as HitMe, rolled only for WallsJump owners.
				int s = 0;

				foreach (GameObject g in GameObject.FindGameObjectsWithTag("hero"))
				{
					s += (int)(g.transform.localPosition.x + g.transform.localPosition.z + g.transform.localRotation.eulerAngles.y);

				}

				Random.InitState(s / (lastrandom + 1));

					Debug.Log(s / (lastrandom + 1) + "_sema");
					lastrandom = Random.Range(0, 2);
					Debug.Log(lastrandom);



				}

				NetworkGameManager.sInstance.DrawWall(hitInfo_curcube.collider.GetComponent<CubeBeh>(), hitInfo_frontstaycube.collider.GetComponent<CubeBeh>());


			// Without WallsJump the first test fails, so any wall gives iswall = true whatever
			// lastrandom holds.
			if (HaveAbility(Ability.WallsJump) && lastrandom ==0)
					iswall = false;
					else
					iswall = true;

			
			}

		// Each started step costs one step, including a wall step.
		HeadAva.step--;

		if (netLog)
			Debug.Log("Идём " + color);

		audioSource.clip = steps;
		if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
			audioSource.Play();

		}else  if (HeadAva.isLocalPlayer&&!HeadAva.AmIBot)
					NetworkGameManager.sInstance.BlockUI(false);

				else
				 if (hitInfo_frontcube.collider && hitInfo_frontcube.collider.gameObject.tag == "hero" && HeadAva.AmIBot)
			{
			

					// A bot blocked by a hero drops its queued actions, and then asks for a swing
					// ('f') if it owns SwingAttack.
					if (HeadAva.isLocalPlayer)
					{
						HeadAva.actions.Clear();
						HeadAva.CmdActClear();


					}


				if (HaveAbility(Ability.SwingAttack))
				{

					if (HeadAva.isLocalPlayer)
					{

						HeadAva.actions.Clear();
						HeadAva.CmdActClear();


						// The 'f' command is both queued locally and sent to the server.
						HeadAva.actions.Add('f');
						HeadAva.CmdInputCommand('f');

					}




				}



			}

}


/// <summary>
/// Per-tick displacement of the current step.
/// </summary>
private Vector3 newmove;

//Двигаем тушку
void MyHeroMove()
{




		if (insectormove)
		{
			// distall is the length of the whole step; curpos is how far the hero has travelled
			// from startpos.
			float distall = (endpos - startpos).magnitude;
			float curpos = (transform.position - startpos).magnitude;


			//Если пройденное > того что нужно пройти, И стена не появляется



			if (distall > curpos && !iswall  || (iswall && distall/2 > curpos))
			{


				// A step is split into 40 ticks at speed 1: a 1-unit step moves 0.025 per tick. A
				// wall step stops at half the distance, so it ends after about 20 ticks, and the
				// last tick is cut short so the hero never passes endpos.
				newmove = (endpos - startpos) / 40 * speed;


				//Если пройденное + то что нужно прейти меньше прибывшего пути то аккуратно доходим
				if ((distall - curpos) > newmove.magnitude)
					transform.position += newmove;
				else
					transform.position += endpos - transform.position;

			}
			//Приехали если пройденное > того что нужно прейти по дороге, И допустимо даже чтобы стена была
			else
				if (distall <= curpos && !iswall || (iswall && distall / 2 <= curpos))
			{

				//Если бы стена появилась вновь стоящие не топчимся на месте
					if (!iswall)
						hitInfo_frontstaycube.transform.GetComponent<CubeBeh>().IsHeroThere = true;



				//свержения стенки бехауриальная
				if (iswall)
				{
						// Wall death: shows the level's wall-death effect, screams, spends the
						// round, clears the path and passes the turn.
						m_Animator.SetBool("wall", iswall);

						// The effect is taken from the WallBeh on WallH at the current level index
						// and removed after 2 seconds.
						Destroy(Instantiate(NetworkGameManager.sInstance.WallH[NetworkGameManager.sInstance._numlevel].GetComponent<WallBeh>().walldieeffect, transform), 2.0f);



						audioSource.clip = scream;
						if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
							audioSource.Play();

					NetworkGameManager.sInstance.roundstart = -99;
					death = true;


					DropWay();

					HeadAva.IsMyMove = false;

					if (HeadAva.isLocalPlayer)
					{

						HeadAva.actions.Add('p');
						HeadAva.CmdInputCommand('p');


					}



					if (netLog)
						Debug.Log("Сейчас умрем, автопереход " + color);



				}

				// A mine entered during the step kills on arrival and credits its owner's ship
				// with the kill.
				if (mineboom != null)
				{
					takedamage = true;
					m_Animator.SetBool("takedamage", takedamage);




					NetworkGameManager.sInstance.roundstart = -99;

					audioSource.clip = scream;
					if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
						audioSource.Play();


					death = true;
					DropWay();

					mineboom.ava.kill++;

					HeadAva.IsMyMove = false;

					if (HeadAva.isLocalPlayer)
					{

						HeadAva.actions.Add('p');
						HeadAva.CmdInputCommand('p');


					}



					// The mine object is destroyed here, after the kill has been handled.
					Destroy(mineboom.gameObject);
					mineboom = null;



				}




				//Получение клада
				if (getklad)
				{
						// The klad is collected: score rises, all steps are dropped and the turn
						// passes.
						NetworkGameManager.sInstance.roundstart = -99;

						HeadAva.score++;
						audioSource.clip = joy;
						if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
							audioSource.Play();
						

					// The first object tagged klad is destroyed.
					Destroy(GameObject.FindGameObjectWithTag("klad"));


					//Обнуляем счетчик попыток
					HeadAva.step = 0;
					getklad = false;

					// bingo keeps CanDo false and stops the step-count check below until
					// CheckBingo finishes.
					bingo = true;
						//Если AWESOME сменить ход
						HeadAva.IsMyMove = false;



						if (HeadAva.isLocalPlayer)
						{

							HeadAva.actions.Add('p');
							HeadAva.CmdInputCommand('p');


						}





						DropWay();



						if (netLog)
							Debug.Log("Сейчас получим клад " + color);
				}






				//Смена хода из-за попыток
				if (HeadAva.step == 0 && !death&&!bingo)
				{

					// The turn passes when steps run out, unless a death or bingo already handled
					// the handoff.
					NetworkGameManager.sInstance.roundstart = -99;

					DropWay();
						HeadAva.IsMyMove = false;

						if (HeadAva.isLocalPlayer)
						{

							HeadAva.actions.Add('p');
							HeadAva.CmdInputCommand('p');


						}


					if (netLog)
						Debug.Log("Закончились ходы, автопереход " + color);

				}else  if (HeadAva.step > 0 && !death && !bingo&&HeadAva.isLocalPlayer && !HeadAva.AmIBot)
									NetworkGameManager.sInstance.BlockUI(false);


			//аннулируем переход
			insectormove = false;
			// The step is over: the move vector and both endpoints are reset.
			newmove = Vector3.zero;


			// After a wall step the hero stays at the halfway point until DeadAndArise moves it.
			if (!iswall)
				transform.position = endpos;

			endpos = Vector3.zero;
			startpos = Vector3.zero;




		}


	}




	// Raycasts are refreshed only while idle and not walled, so they describe the cube the hero
	// last arrived on.
	if (!insectormove && !iswall)
	{
		LookAround();
			
			//пусть смотрит бот если его оболочка выбрана
			if (HeadAva.IsMyMove)
				ChangeAbilityIcon();


	}

}

/// <summary>
/// Quarter turn of (h, v). Left goes (0,1) → (-1,0) → (0,-1) → (1,0) → (0,1). Any other value
/// leaves h and v as they are but still sets the rotate flag.
/// </summary>
public void Rotate(string dir)
{
	if (dir == "left")
	{
		if (h == 0 & v == 1)
		{
			h = -1;
			v = 0;
		}
		else if (h == 1 & v == 0)
		{
			h = 0;
			v = 1;
		}
		else if (h == 0 & v == -1)
		{
			h = 1;
			v = 0;
		}
		else if (h == -1 & v == 0)
		{
			h = 0;
			v = -1;
		}

		rotate_right = false;
		rotate_left = true;
	}
	else if (dir == "right")
	{
		// Right is the reverse cycle: (1,0) → (0,-1) → (-1,0) → (0,1) → (1,0).
		if (h == 1 & v == 0)
		{
			h = 0;
			v = -1;
		}
		else if (h == 0 & v == 1)
		{
			h = 1;
			v = 0;
		}
		else if (h == 0 & v == -1)
		{
			h = -1;
			v = 0;
		}
		else if (h == -1 & v == 0)
		{
			h = 0;
			v = 1;
		}

		rotate_left = false;
		rotate_right = true;
	}
}

/// <summary>
/// look is the unit direction from v (world forward) and h (world right); the turn aims at it.
/// </summary>
private void ApplyExtraTurnRotation()
{
		// help the character turn faster (this is in addition to root rotation in the animation)
		look = (v * Vector3.forward+ h* Vector3.right).normalized;
		
		if (look.magnitude > 1) look.Normalize();
		
		//думаю из-за вращений в куб гуляет смысл последний маневр убрать магнитудой
		move2 = transform.InverseTransformDirection(look);
		move2 = Vector3.ProjectOnPlane(move2, Vector3.up);
		// Signed angle in radians from the hero's facing to look; move2.z also serves as the
		// forward amount.
		m_TurnAmount = Mathf.Atan2(move2.x, move2.z);
		m_ForwardAmount = move2.z;


		// Both ends equal 540, so turnSpeed is 540.
		float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, m_ForwardAmount);

	if ((rotate_left || rotate_right))
	{



	real_tern_speed = turnSpeed;

				// When within 0.01 rad the turn snaps exactly to look, clears the flags and
				// unblocks the human player's UI.
				if (Mathf.Abs(m_TurnAmount) <= 0.01)
				{
					m_TurnAmount = 0;
					real_tern_speed = 0;


						transform.rotation = Quaternion.LookRotation(look);

				rotate_left = false;
				rotate_right = false;

						if (HeadAva.isLocalPlayer&&!HeadAva.AmIBot)
							NetworkGameManager.sInstance.BlockUI(false);

			}
				 // The turn is proportional to the remaining angle: a 90° turn (1.571 rad) first
				 // moves 1.571 × 540 × 0.02 ≈ 17° with a 0.02 s step, and then less each tick.
				 transform.Rotate(0, m_TurnAmount * real_tern_speed * Time.deltaTime, 0);
	}




}





//Осматриваеммм
void LookAround()
{
	// Ground ray from just above the feet; the floor cube ahead is looked for only when the ground
	// ray hits.
	if (Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, out hitInfo_curcube, m_GroundCheckDistance))
	{
		Physics.Raycast(hitInfo_curcube.transform.position, look, out hitInfo_frontstaycube, m_NextCubeCheckDistance);
	}

	// Ray at half the hero's scale height; it finds heroes or other colliders standing on the next
	// cube.
	Physics.Raycast(transform.position + Vector3.up * (transform.lossyScale.y / 2), look, out hitInfo_frontcube, m_BlockCheckDistance);
}


//может ли куб двигать и поворачиваться?
public bool CanDo()
{
	// True only when no step, turn, attack, death, rise, bingo, klad death or fall is active.
	return !(insectormove || rotate_right || rotate_left || death || isfire || readytoswing || readytofire || rise||bingo||deathklad || inair);
}




void CheckEndArise()
{
		// rise clears once the rise or falling state passes 30%.
		if (stateInfo.IsName("rise") 
			|| stateInfo.IsName("falling")
			)
		{

			if (stateInfo.normalizedTime >= 0.3f)
			rise = false;


		}

}

void CheckBingo()
{
		//Bingo
		if (bingo && stateInfo.IsName("bingo") && stateInfo.normalizedTime >= 1.0f)
		{



		// The score text is updated only after the bingo clip has fully played.
		HeadAva.avacount.text = HeadAva.score.ToString();
		bingo = false;



			if (netLog)
				Debug.Log("Клад получен, автопереход " + color);
		}


}


void LetsGoMtf()
{
// Plays the angry clip when it is not this hero's move and roundstart is below 8.
if (!HeadAva.IsMyMove && NetworkGameManager.sInstance.roundstart < 8)
		{
	
			
			audioSource.clip = angry;
			if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
				audioSource.Play();


		}



}

//Обнуление урона
void ResetDamage()
{

		//аннулируем damage
		if (takedamage && stateInfo.IsName("TakeDamage") && stateInfo.normalizedTime > 0.0f)
		{
			// The takedamage flag is cleared as soon as the TakeDamage state has started.
			takedamage = false;

			m_Animator.SetBool("takedamage", takedamage);


		}



}




//Мертвы и воскресли
void DeadAndArise()
{

		// Respawn runs once the death clip has fully played.
		if (death && stateInfo.IsName("death") && stateInfo.normalizedTime >= 1.0f)
		{




			insectormove = false;
			HeadAva.dies++;


			Vector3 waywayway;
			GameObject startheroway;


			//ЗАходим в начала
			if (!StartCube.GetComponent<CubeBeh>().IsHeroThere || StartCube == hitInfo_curcube.transform.gameObject )
			{
				waywayway.x = StartCube.transform.localPosition.x;
				waywayway.y = transform.localPosition.y;
				waywayway.z = StartCube.transform.localPosition.z;
				startheroway = StartCube;
				transform.rotation = Quaternion.Euler(StartCube.GetComponent<CubeBeh>().startdir);

			}//Точки отказали
			//Пробуем конечный путь!!!
			else
			{
				// Fallback respawn: the first free planecube marked isBotStart.
				GameObject[] points = GameObject.FindGameObjectsWithTag("planecube");

				// realpoints has room for four, so at most four free bot-start cubes can be
				// collected.
				GameObject[] realpoints = new GameObject[4];

				int realpointscount = 0;
				int randompoint = 0;

				for (int i = 0; i != points.Length; i++)
				{
					if (points[i].GetComponent<CubeBeh>().isBotStart && !points[i].GetComponent<CubeBeh>().IsHeroThere)
					{
						realpoints[realpointscount] = points[i];

						realpointscount += 1;
					}


				}



				//Если есть доступные то возвращаемся на 1

				if (realpointscount != 0)
				{


					// Index 0 is always used, so the first free bot-start cube found is chosen.
					randompoint = 0;
					waywayway.x = realpoints[randompoint].transform.localPosition.x;
					waywayway.y = transform.localPosition.y;
					waywayway.z = realpoints[randompoint].transform.localPosition.z;

					startheroway = realpoints[randompoint];
					transform.rotation = Quaternion.Euler(startheroway.GetComponent<CubeBeh>().startdir);
				}//Доступной нет ищем точку только с учетом смерти
				else
				{

					// With no free spawn the hero respawns on its current cube, and its rotation
					// is kept.
					waywayway.x = transform.localPosition.x;
					waywayway.y = transform.localPosition.y;
					waywayway.z = transform.localPosition.z;

					startheroway = hitInfo_curcube.collider.gameObject;
				}









			}



			//посреди границы если мы умерли посереди дороги или начала все еще


			if (StartCube != hitInfo_curcube.transform.gameObject)
				hitInfo_curcube.transform.GetComponent<CubeBeh>().IsHeroThere = false;

			// h and v are rebuilt from the yaw by exact comparison with 0, 90, 180 and 270; any
			// other yaw keeps the old h and v.
			Quaternion createdrotate = transform.rotation;
			if (createdrotate.eulerAngles.y == 0 )
			{

				v = 1; h = 0;
		}
				else
				if (createdrotate.eulerAngles.y == 180)
				{
				v = -1; h = 0;
		}
					else
					if (createdrotate.eulerAngles.y == 90)
					{
						v = 0; h = 1;
		}
						else
						if (createdrotate.eulerAngles.y == 270)
						{
							v = 0; h = -1;
		}

		// The hero is placed InAirLevel above the spawn; inair makes Falling lower it to 0.5.
		transform.localPosition = waywayway + NetworkGameManager.sInstance.InAirLevel * Vector3.up;

			inair = true;

			// The spawn cube is claimed, so other heroes cannot step onto it or respawn there.
			startheroway.transform.GetComponent<CubeBeh>().IsHeroThere = true;

			iswall = false;


			death = false;

			deathklad = false;

			rise = true;
			// Turn state is reset, and the planned path is dropped so the bot replans after
			// respawn.
			HeadAva.IsMyMove = false;


									//Если этого не сделать то у того кто получил клад счетчик попыток перестанет обнулятьс после смерти
									//Ну и так как строка повторяется после получения клада в задании ровно то её надо обнулить
				HeadAva.step = 0;
				
				getklad = false;
				DropWay();


				if (netLog)
					Debug.Log("Умерли " + color);


		}



}





//Ресет возвращение обратно перед сменой дороги
public void MyReset()
{

		// Puts the hero back on StartCube facing its startdir, clears every action flag and zeroes
		// the score; unlike a respawn it does not lift the hero into the air.
		insectormove = false;
		Vector3 waywayway;
		waywayway.x = StartCube.transform.localPosition.x;
		waywayway.y = transform.localPosition.y;
		waywayway.z = StartCube.transform.localPosition.z;
		transform.rotation = Quaternion.Euler(StartCube.GetComponent<CubeBeh>().startdir);

		Quaternion createdrotate = transform.rotation;
		if (createdrotate.eulerAngles.y == 0)
		{

			v = 1; h = 0;
		}
		else
				if (createdrotate.eulerAngles.y == 180)
		{
			v = -1; h = 0;
		}
		else
					if (createdrotate.eulerAngles.y == 90)
		{
			v = 0; h = 1;
		}
		else
						if (createdrotate.eulerAngles.y == 270)
		{
			v = 0; h = -1;
		}



			// The cube from the last LookAround is freed before the hero moves.
			hitInfo_curcube.transform.GetComponent<CubeBeh>().IsHeroThere = false;

			transform.localPosition = waywayway;

			// Marks the start cube the hero now stands on.
			StartCube.GetComponent<CubeBeh>().IsHeroThere = true;



		
		iswall = false;


		death = false;

		deathklad = false;

		rise = false;
		HeadAva.IsMyMove = false;

		//инт игры


		HeadAva.score = 0;
		getklad = false;
		DropWay();



}





//Все что мы можем зацепить 

//Получение клада
//Лома дорог
void OnTriggerEnter(Collider other)
{


		//информация о кладе
		if (other.tag == "klad" )
		{

			// A klad reached on a wall step becomes deathklad instead of a pickup.
			if (!iswall)
				getklad = true;
			else
				deathklad = true;


		}
		// Mines entered on a wall step are ignored.
		if (other.tag == "mine"&&!iswall)
		{

				mineboom = other.GetComponent<BulletBeh>();
		}



		if (other.tag == "bullet")
		{



			// Same position-based seed and 0/1 roll as HitMe, used for AwayFromBullet.
			int s = 0;

			foreach (GameObject g in GameObject.FindGameObjectsWithTag("hero"))
			{
				s += (int)(g.transform.localPosition.x + g.transform.localPosition.z + g.transform.localRotation.eulerAngles.y);

			}

			Random.InitState(s / (lastrandom + 1));

			Debug.Log(s / (lastrandom + 1) + "_sema");
			lastrandom = Random.Range(0, 2);
			Debug.Log(lastrandom);





			takedamage = true;
			m_Animator.SetBool("takedamage", takedamage);



			//Снаряд либб убивает либо бьет в ясность


			if   (!HaveAbility(Ability.AwayFromBullet)|| (HaveAbility(Ability.AwayFromBullet)&&lastrandom==0) )
			 {

				// JustKill and Through bullets play this hero's RangeDamage clip; other bullets
				// play their own shot clip.
				if (other.transform.GetComponent<BulletBeh>().HaveAbility(BulletBeh.Options.JustKill) || other.transform.GetComponent<BulletBeh>().HaveAbility(BulletBeh.Options.Through))
					NetworkGameManager.sInstance.GetComponent<AudioSource>().clip = RangeDamage;
				else
					NetworkGameManager.sInstance.GetComponent<AudioSource>().clip = other.transform.GetComponent<BulletBeh>().shot;
				NetworkGameManager.sInstance.GetComponent<AudioSource>().Play();

				GameObject dieeffecteffect = Instantiate(other.transform.GetComponent<BulletBeh>().dieeffect, SwingFrom);
				dieeffecteffect.transform.rotation = other.transform.rotation;
				Destroy(dieeffecteffect, 2);
				// Through bullets survive the hit; the others are destroyed.
				if (!other.transform.GetComponent<BulletBeh>().HaveAbility(BulletBeh.Options.Through))
					Destroy(other.gameObject);


				// JustKill kills and credits the shooter's ship.
				if (other.transform.GetComponent<BulletBeh>().HaveAbility(BulletBeh.Options.JustKill))
				{
					death = true;


					audioSource.clip = scream;
					if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
						audioSource.Play();




					other.transform.GetComponent<BulletBeh>().ava.kill++;
				}
					// Replace swaps the local positions of this hero and the shooter's hero,
					// refreshes both raycasts, and marks both new cubes occupied.
					if (other.transform.GetComponent<BulletBeh>().HaveAbility(BulletBeh.Options.Replace))
				{


					Vector3 lastware = transform.localPosition;

					transform.localPosition = other.transform.GetComponent<BulletBeh>().ava.MyChar.transform.localPosition;

					other.transform.GetComponent<BulletBeh>().ava.MyChar.transform.localPosition = lastware;


					GameObject replaceeffect = Instantiate(other.GetComponent<BulletBeh>().dieeffect, other.transform.GetComponent<BulletBeh>().ava.MyChar.SwingFrom);
					Destroy(replaceeffect, 2);


					LookAround();
					other.transform.GetComponent<BulletBeh>().ava.MyChar.LookAround();


					hitInfo_curcube.transform.GetComponent<CubeBeh>().IsHeroThere = true;
					other.transform.GetComponent<BulletBeh>().ava.MyChar.hitInfo_curcube.transform.GetComponent<CubeBeh>().IsHeroThere = true;







				}

				//gas

				if (!HaveAbility(Ability.GasImune) && other.transform.GetComponent<BulletBeh>().HaveAbility(BulletBeh.Options.Freez))
				{
					// The freeze effect is spawned only if the hero is not already frozen; either
					// way freezround becomes 2, so IamFreez skips the hero's next two turns.
					if (HeadAva.freezround == 0)
					{
						GameObject freezeffect = Instantiate(other.GetComponent<BulletBeh>().dieeffect, SwingFrom);
						freezeffect.transform.localPosition = Vector3.zero;
						freezeffect.name = "freez";
					}

				HeadAva.freezround = 2;

				}

			}
		}



	}




/// <summary>
/// Replays DO one letter per tick while steps remain: 'G', 'L' and 'R' become the commands 'g', 'l'
/// and 'r'. Any other letter, or a busy hero, waits. '\0' ends the turn without moving curcom
/// forward.
/// </summary>
private void JustDoIt()
{

	if (HeadAva.step > 0)
	{


		if (DO[curcom] == 'G' && CanDo())
		{

			HeadAva.actions.Add('g');
			HeadAva.CmdInputCommand('g');

			curcom++;
		}
		else
		{
			if (DO[curcom] == 'L' && CanDo())
			{

				HeadAva.actions.Add('l');
				HeadAva.CmdInputCommand('l');

				curcom++;
			}
			else
			{
				if (DO[curcom] == 'R' && CanDo())
				{

					HeadAva.actions.Add('r');
					HeadAva.CmdInputCommand('r');

					curcom++;
				}
				else
				{
					if (DO[curcom] == 0 && CanDo())

					{
						if (netLog)
							Debug.Log("У бота кончились команды " + color);


						//Если команд не осталось, завершаем цикл
						HeadAva.IsMyMove = false;


						//Если бот остался он должен завершить ход
						HeadAva.actions.Add('p');
						HeadAva.CmdInputCommand('p');



					}




				}


			}



		}



	}



}


/// <summary>
/// Clears the plan so the next bot turn calls CalcMyWay again.
/// </summary>
public void DropWay()
{
		curcom = 0;

		DO = null;

		Way = null;

}



//Предварительные инструкции роботу

public char[] SetDo(CubeBeh[] way)
{
		//	чтобы не усложнять мы делаем 4 разных способа на каждую возможную комбинацию что на плюсу и пойдем в противоположную сторону



		int gamewalk = 0;
		// Index of the next free slot in ltr.
		int gltr = 0;
		// Starts facing up and is overwritten from (h, v): (0,1) U, (1,0) R, (0,-1) D, (-1,0) L.
		char dir = 'U';
		// Each path step adds one to three letters; unused slots stay '\0', which JustDoIt reads
		// as the end.
		char[] ltr = new char[200];



		if (h == 0 & v == 1)
		{
			dir = 'U';
		}
		else if (h == 1 & v == 0)
		{
			dir = 'R';
		}
		else if (h == 0 & v == -1)
		{
			dir = 'D';
		}
		else if (h == -1 & v == 0)
		{
			dir = 'L';
		}






		// Walks the pairs of neighbouring cubes; a null entry also ends the path.
		while (way.Length > gamewalk + 1 && way[gamewalk + 1] != null)
		{
			// Every dist.x branch is tested before any dist.z branch, so a move that changes both
			// x and z is treated as an x move. Example: facing U with dist.x < 0 adds "LG" and
			// faces L; a next step with dist.z > 0 adds "RG" and faces U again. Neighbours must
			// differ in x or z, because only a matching branch advances gamewalk.
			Vector3 dist = way[gamewalk + 1].transform.localPosition - way[gamewalk].transform.localPosition;

			if (dir == 'U' && dist.x < 0)
			{

				ltr[gltr++] = 'L';

				ltr[gltr++] = 'G';
				dir = 'L';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'L' && dist.x < 0)
			{

				ltr[gltr++] = 'G';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'R' && dist.x < 0)
			{


				ltr[gltr++] = 'L';
				ltr[gltr++] = 'L';

				ltr[gltr++] = 'G';
				dir = 'L';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'D' && dist.x < 0)
			{


				ltr[gltr++] = 'R';

				ltr[gltr++] = 'G';
				dir = 'L';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'U' && dist.x > 0)
			{

				ltr[gltr++] = 'R';

				ltr[gltr++] = 'G';
				dir = 'R';
				gamewalk = gamewalk + 1;


			}
			else if (dir == 'R' && dist.x > 0)
			{


				ltr[gltr++] = 'G';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'L' && dist.x > 0)
			{


				ltr[gltr++] = 'R';
				ltr[gltr++] = 'R';

				ltr[gltr++] = 'G';
				dir = 'R';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'D' && dist.x > 0)
			{


				ltr[gltr++] = 'L';

				ltr[gltr++] = 'G';
				dir = 'R';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'L' && dist.z > 0)
			{

				ltr[gltr++] = 'R';

				ltr[gltr++] = 'G';
				dir = 'U';
				gamewalk = gamewalk + 1;



			}
			else if (dir == 'U' && dist.z > 0)
			{
				ltr[gltr++] = 'G';
				gamewalk = gamewalk + 1;


			}
			else if (dir == 'D' && dist.z > 0)
			{


				ltr[gltr++] = 'R';
				ltr[gltr++] = 'R';

				ltr[gltr++] = 'G';
				dir = 'U';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'R' && dist.z > 0)
			{


				ltr[gltr++] = 'L';

				ltr[gltr++] = 'G';
				dir = 'U';
				gamewalk = gamewalk + 1;

			}


			else if (dir == 'R' && dist.z < 0)
			{


				ltr[gltr++] = 'R';

				ltr[gltr++] = 'G';
				dir = 'D';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'D' && dist.z < 0)
			{


				ltr[gltr++] = 'G';
				gamewalk = gamewalk + 1;

			}


			else if (dir == 'U' && dist.z < 0)
			{

				ltr[gltr++] = 'R';
				ltr[gltr++] = 'R';

				ltr[gltr++] = 'G';
				dir = 'D';
				gamewalk = gamewalk + 1;

			}
			else if (dir == 'L' && dist.z < 0)
			{

				ltr[gltr++] = 'L';

				ltr[gltr++] = 'G';
				dir = 'D';
				gamewalk = gamewalk + 1;


			}





		}



	// Always 200 letters long, however short the path.
	return ltr;





}
//КОРОВКИЕ ШОРТХЕНДЫ ДЛЯ АНИМАЦИЙ
void PlayAnim()
{

		//Локомоция
		m_Animator.SetBool("walk", insectormove);
		// The current flags are pushed to the Animator every tick, so the animator follows the
		// state set by the logic above.
		m_Animator.SetBool("fall", inair);




		//человек который сдвигает направление
		m_Animator.SetBool("rotate_left", rotate_left);
		m_Animator.SetBool("rotate_right", rotate_right);
		m_Animator.SetBool("death", death);
		m_Animator.SetBool("wall", iswall);






		m_Animator.SetBool("deathklad", deathklad);
		//Выстрел или меч
		m_Animator.SetBool("fire", readytofire || readytoswing);


		m_Animator.SetBool("bingo", bingo);


		// The walk animation speed comes from speedanim.
		m_Animator.SetFloat("multwalk", speedanim);
}




//для появления потом сразу
public void MakeStart()
{


	// Fills the raycasts and claims StartCube before the first move.
	LookAround();
	StartCube.GetComponent<CubeBeh>().IsHeroThere = true;





}



//ребята мы падаем
void Falling(float startspeed)
{



		//падение для прилета в заданный куб

		if (inair)
			if (transform.localPosition.y > 0.5)
				transform.localPosition += Vector3.down * startspeed;
			else
			if (transform.localPosition.y <= 0.5)
			{

				// Lowers by startspeed until y ≤ 0.5, then snaps to 0.5: from y = 3.5 at 0.2 per
				// tick that takes about 15 ticks.
				transform.localPosition = new Vector3(transform.localPosition.x, 0.5f, transform.localPosition.z);
				inair = false;
			}

}




private void IamFreez()
{


	// While freezround is positive, each of this hero's turns is passed at once with a cough and
	// uses up one freeze round.
	if ( HeadAva.freezround>0&&HeadAva.IsMyMove)
	{


		takedamage = true;
		m_Animator.SetBool("takedamage", takedamage);


		audioSource.clip = cough;
		if (NetworkGameManager.sInstance.langBox.ActiveSFX == 1)
			audioSource.Play();
		




		HeadAva.IsMyMove = false;

		if (HeadAva.isLocalPlayer)
		{

			HeadAva.actions.Add('p');
			HeadAva.CmdInputCommand('p');


		}


		HeadAva.freezround--;

		// When the last round is used up, the "freez" effect under SwingFrom is removed.
		if (HeadAva.freezround == 0)
			Destroy(SwingFrom.Find("freez").gameObject);





	}



}





}
