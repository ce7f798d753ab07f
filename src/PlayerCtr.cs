/*
 * Drives the stage's player: button messages reach TouchKey, which picks a state and a signed
 * speed. While the game runs, Update copies that speed into f_GlobalSpeed, which other scripts
 * read to scroll the level. The stage number picks a pet, solo or ball setup by toggling child
 * objects and choosing the Animator. Trigger contacts handle death, goal, combo points and gold,
 * and ten points start a timed fever. Each frame the state is mirrored into Animator booleans, and
 * a stand-still timer clears the combo.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof (AudioSource))]
public class PlayerCtr : MonoBehaviour
{
	// Global setting
	[HideInInspector]public float f_GlobalSpeed;		// 전체 배경 움직이는 속도
	[HideInInspector]public float f_playerSpeed;		// 플레이어 움직이는 속도
	/// <summary>
	/// Signed speed from TouchKey: f_playerSpeed forward, minus f_playerSpeed times backSpeed
	/// backward, 0 when stopped or killed.
	/// </summary>
	[HideInInspector]public float f_setSpeed;
	[HideInInspector]public float f_Jump;				// 점프력
	
	// Stage Situation Bool
	[HideInInspector]public bool b_triggerDie;			// 충돌시 죽음
	[HideInInspector]public bool b_Goal;				// 골인지점 플레이어 도착
	public bool b_isGround;			// 땅에 붙어 있는지 여부 미리 정의된 배경끝에 도달시 CheckGround로 초기화
	
	// Player State
	public enum playerState {FORWARDRUN, BACKRUN, JUMP, STOP, DIE}
	/// <summary>
	/// Read each frame by PlayerState for animation, by ComboTimefunc and by BallRotate.
	/// </summary>
	public playerState e_playerState;

	public enum playerSet {PLAYERONPET, PLAYERSOLO}
	public playerSet e_playerSet;

	[HideInInspector]public bool StageClear;

	//Player Animation
	public Animator animPlayer;
	public Animator animOriPlayer;
	public AudioClip jumpSfx;
	public AudioClip goldSfx;
	public AudioClip clearsfx;
	public bool bisPlayerDie;

	// Combo
	public 		int					Combo;
	/// <summary>
	/// Set when a point is counted and cleared by ComboSystem after its pop or by the stand-still
	/// timer; while it is set, Point contacts are not counted.
	/// </summary>
	public bool	bisCombo;
	/// <summary>
	/// Seconds spent in STOP; reaching 1.5 resets the combo.
	/// </summary>
	public float	ComboTime;
	
	[HideInInspector]
	public bool b_isGameStart;
	
	public GameObject getGoldEffect;
	public GameObject feverEffect;
	/// <summary>
	/// The spawned fever effect, destroyed on death, at the goal or when fever ends.
	/// </summary>
	private GameObject fever;

	[HideInInspector]
	public bool isFever;

	/// <summary>
	/// Seconds that removefeverEffect waits before ending a fever.
	/// </summary>
	[HideInInspector]
	public float feverTime;

	/// <summary>
	/// Fevers started this stage; Start and Init zero it.
	/// </summary>
	[HideInInspector]
	public int FeverCnt;

	// Kept while all four are active, as Init must reach those that Start has hidden.
	private GameObject playerOnPet, pet, playerSolo, playerball;
	/// <summary>
	/// Awake runs before any Start hides objects, and GameObject.Find returns only active ones.
	/// </summary>
	void Awake ()
	{
		playerOnPet = GameObject.Find ("PlayerOnPet");
		pet = GameObject.Find ("Pet");
		playerSolo = GameObject.Find ("PlayerSolo");
		playerball = GameObject.Find ("Playerball");
	}
	
	/// <summary>
	/// Scales f_playerSpeed for back runs: 1 on pet stages, 0.5 on solo and ball stages.
	/// </summary>
	private float backSpeed = 1.0f;
	void Start ()
	{
		e_playerState = playerState.STOP;
		// Stages cycle in threes: stage mod 3 equal to 2 gives solo obstacles, 1 the pet and 0 the
		// ball. A stage outside 1 to 30 leaves the objects and animPlayer as they are.
		switch(GameData.GetInstance.Stage)
		{
			// 연속 장애물
			case 2:
			case 5:
			case 8:
			case 11:
			case 14:
			case 17:
			case 20:
			case 23:
			case 26:
			case 29:
				e_playerSet = playerSet.PLAYERSOLO;
				GameObject.Find ("PlayerOnPet").SetActive(false);
				GameObject.Find ("Pet").SetActive(false);
				GameObject.Find ("PlayerSolo").SetActive(true);
				GameObject.Find ("Playerball").SetActive(false);
				animPlayer = GameObject.Find("PlayerSolo").GetComponent<Animator>();
				backSpeed = 0.5f;
				break;
			
			// 정말 착한 개
			case 1:
			case 4:
			case 7:
			case 10:
			case 13:
			case 16:
			case 19:	
			case 22:
			case 25:
			case 28:
				e_playerSet = playerSet.PLAYERONPET;
				GameObject.Find ("PlayerOnPet").SetActive(true);
				GameObject.Find ("Pet").SetActive(true);
				GameObject.Find ("PlayerSolo").SetActive(false);
				GameObject.Find ("Playerball").SetActive(false);
				animPlayer = GameObject.Find("Pet").GetComponent<Animator>();
				backSpeed = 1.0f;
				break;
			
			// 볼 파트
			case 3:
			case 6:
			case 9:
			case 12:
			case 15:
			case 18:
			case 21:	
			case 24:
			case 27:
			case 30:
				e_playerSet = playerSet.PLAYERSOLO;
				GameObject.Find ("PlayerOnPet").SetActive(false);
				GameObject.Find ("Pet").SetActive(false);
				GameObject.Find ("PlayerSolo").SetActive(true);
				GameObject.Find ("Playerball").SetActive(true);
				animPlayer = GameObject.Find("PlayerSolo").GetComponent<Animator>();
				backSpeed = 0.5f;
				break;
		}
		b_Goal = false;
		StageClear = false;
		bisPlayerDie = false;

		Combo = 0;
		bisCombo = false;
		ComboTime = 0;
		// Starting grounded lets TouchKey accept the first input.
		b_isGround = true;

		FeverCnt = 0;
	}

	/// <summary>
	/// Restarts the stage setup and flags through the references cached in Awake. Unlike Start, it
	/// leaves e_playerState, backSpeed and b_isGround unchanged.
	/// </summary>
	public void Init()
	{
		switch(GameData.GetInstance.Stage)
		{
			// 연속 장애물
		case 2:
		case 5:
		case 8:
		case 11:
		case 14:
		case 17:
		case 20:
		case 23:
		case 26:
		case 29:
			e_playerSet = playerSet.PLAYERSOLO;
			playerOnPet.SetActive(false);
			pet.SetActive(false);
			playerSolo.SetActive(true);
			playerball.SetActive(false);
			animPlayer = GameObject.Find("PlayerSolo").GetComponent<Animator>();
			break;
			
			// 정말 착한 개
		case 1:
		case 4:
		case 7:
		case 10:
		case 13:
		case 16:
		case 19:	
		case 22:
		case 25:
		case 28:
			e_playerSet = playerSet.PLAYERONPET;
			playerOnPet.SetActive(true);
			pet.SetActive(true);
			playerSolo.SetActive(false);
			playerball.SetActive(false);
			animPlayer = GameObject.Find("Pet").GetComponent<Animator>();
			break;
			
			// 볼 파트
		case 3:
		case 6:
		case 9:
		case 12:
		case 15:
		case 18:
		case 21:	
		case 24:
		case 27:
		case 30:
			e_playerSet = playerSet.PLAYERSOLO;
			playerOnPet.SetActive(false);
			pet.SetActive(false);
			playerSolo.SetActive(true);
			playerball.SetActive(true);
			animPlayer = GameObject.Find("PlayerSolo").GetComponent<Animator>();
			break;
		}
		b_Goal = false;
		StageClear = false;
		bisPlayerDie = false;
		
		Combo = 0;
		bisCombo = false;
		ComboTime = 0;

		FeverCnt = 0;
	}
	
	/// <summary>
	/// Animation follows the state even before the start, but movement applies only once
	/// b_isGameStart is set.
	/// </summary>
	void Update ()
	{
		if(animPlayer != null)
		{
			PlayerState(e_playerState);
		}

		
		if(b_isGameStart == true)
		{
			PlayerMove();
		}

		ComboTimefunc();
	}
	
	/// <summary>
	/// Keys: 0 stop, 1 back, 2 forward, 3 jump. Every key is ignored while airborne, so direction
	/// cannot change mid-jump and a second jump needs a landing.
	/// </summary>
	public void TouchKey(int key)
	{
		if(key == 0 && b_isGround == true)
		{
			f_setSpeed = 0;
			e_playerState = playerState.STOP;
		}
		else if(key == 1 && b_isGround == true) 
		{
			f_setSpeed = -(f_playerSpeed * backSpeed);
			e_playerState = playerState.BACKRUN;

			// Running backward breaks the combo.
			Combo = 0;
		}
		else if(key == 2 && b_isGround == true) 
		{
			f_setSpeed = f_playerSpeed;
			e_playerState = playerState.FORWARDRUN;
		}
		else if(key == 3 && b_isGround == true)
		{
			// The upward force is f_Jump times 100, e.g. f_Jump 5 gives 500. b_isGround stays
			// false until a Ground or Baller collision or resetball.
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, f_Jump*100));
			b_isGround = false;
			e_playerState = playerState.JUMP;
			if(jumpSfx != null)
			{
				audio.PlayOneShot(jumpSfx);
			}
		}
	}
	
	// Receivers of the control buttons (BtnCtr): true on press, false on release.
	void Forward(bool isPressed)
	{
		TouchKey(isPressed ? 2 : 0);
	}

	void Back(bool isPressed)
	{
		TouchKey(isPressed ? 1 : 0);
	}

	/// <summary>
	/// Release is ignored, so letting go of jump leaves the run going.
	/// </summary>
	void Jump(bool isPressed)
	{
		if(isPressed)
		{
			TouchKey(3);
		}
	}
	
	/// <summary>
	/// Before the goal the player holds still and the world scrolls at f_setSpeed. After b_Goal is
	/// set, the world halts and the player itself moves at f_setSpeed until StageClear.
	/// </summary>
	private void PlayerMove()
	{
		if(b_Goal == false)
		{
			f_GlobalSpeed = f_setSpeed;
		}
		else if(StageClear == false)
		{
			f_GlobalSpeed = 0;
			transform.Translate(Vector3.right * f_setSpeed * Time.deltaTime, Space.World);
		}
	}

	public void PlayerFixPos()
	{
		transform.localPosition = new Vector3(-5,transform.localPosition.y, transform.localPosition.z);
	}

	/// <summary>
	/// Landing on Ground or Baller re-enables input.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.gameObject.tag == "Baller")
		{
			b_isGround = true;
		}
		if (col.gameObject.tag == "Ground")
		{
			b_isGround = true;
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		// A DeadZone always switches to the DIE animation. Stopping speed and world time,
		// resetting the combo and ending fever happen only when b_triggerDie is set.
		if (col.gameObject.tag == "DeadZone")
		{
			e_playerState = playerState.DIE;
			if(b_triggerDie == true)
			{
				bisPlayerDie = true;
				f_setSpeed = 0;
				// LocalMoveloop, BallCtl and EnemyCtr multiply their movement by f_timeStop, so 0
				// freezes the level.
				StaticClass.f_timeStop = 0;

				Combo = 0;
				
				isFever = false;
				if(fever != null)
				{
				Destroy(fever);
				}
			}
		}
		if (col.gameObject.tag == "Goal")
		{
			Combo = 0;

			isFever = false;
			if(fever != null)
			{
				Destroy(fever);
			}

			// StageSetClear runs one second later and marks the clear only if the player has not
			// died meanwhile.
			Invoke("StageSetClear",1);


		}
		if (col.gameObject.tag == "Point" )
		{
			// Points touched while ComboSystem still holds bisCombo during its 0.2-second pop are
			// not counted.
			if(bisCombo == false)
			{
				Combo += 1;
				// The tenth counted point starts fever, e.g. Combo going from 9 to 10 spawns the
				// effect, raises FeverCnt and schedules its end. Points during fever do not
				// restart it.
				if(Combo >= 10 && isFever == false)
				{
					fever = Instantiate(feverEffect, transform.localPosition, Quaternion.identity) as GameObject;
					isFever = true;
					FeverCnt += 1;
					StartCoroutine(removefeverEffect());
				}
				bisCombo = true;
			}
		}

		// Only the sound and pickup effect are handled here, matched by object name rather than
		// tag.
		if(col.gameObject.name == "Gold_item")
		{
			if(goldSfx != null)
			{
				audio.PlayOneShot(goldSfx);
			}
			Instantiate(getGoldEffect, transform.position, Quaternion.identity);
		}
	}

	void StageSetClear()
	{
		if(bisPlayerDie == false)
		{
			StageClear = true;
		}
	}

	void PlayerDieSound ()
	{
		
	}

	/// <summary>
	/// Ending fever also zeroes Combo, so the next fever needs ten fresh points.
	/// </summary>
	IEnumerator removefeverEffect()
	{
		yield return new WaitForSeconds(feverTime);
		Combo = 0;
		isFever = false;
		if(fever != null)
		{
			Destroy(fever);
		}
	}

	/// <summary>
	/// The parameter shadows the field; Update passes the field. Each state sets one of
	/// animPlayer's five booleans, and on pet stages animOriPlayer gets its own four, with BACKRUN
	/// setting its isJump.
	/// </summary>
	void PlayerState (playerState e_playerState)
	{
		switch(e_playerState)
		{
			case playerState.STOP:
				animPlayer.SetBool("isStop", true);
				animPlayer.SetBool("isForwardRun", false);
				animPlayer.SetBool("isBackRun", false);
				animPlayer.SetBool("isJump", false);
				animPlayer.SetBool("isDie", false);

			if(e_playerSet == playerSet.PLAYERONPET)
			{
				animOriPlayer.SetBool("isStop", true);
				animOriPlayer.SetBool("isJump", false);
				animOriPlayer.SetBool("isRun", false);
				animOriPlayer.SetBool("isDie", false);
			}

			break;
			case playerState.FORWARDRUN:
				animPlayer.SetBool("isStop", false);
				animPlayer.SetBool("isForwardRun", true);
				animPlayer.SetBool("isBackRun", false);		
				animPlayer.SetBool("isJump", false);
				animPlayer.SetBool("isDie", false);

			if(e_playerSet == playerSet.PLAYERONPET)
			{
				animOriPlayer.SetBool("isStop", false);
				animOriPlayer.SetBool("isJump", false);
				animOriPlayer.SetBool("isRun", true);
				animOriPlayer.SetBool("isDie", false);
			}

			break;
			case playerState.BACKRUN:
				animPlayer.SetBool("isStop", false);
				animPlayer.SetBool("isForwardRun", false);
				animPlayer.SetBool("isBackRun", true);		
				animPlayer.SetBool("isJump", false);
				animPlayer.SetBool("isDie", false);
			if(e_playerSet == playerSet.PLAYERONPET)
			{
				animOriPlayer.SetBool("isStop", false);
				animOriPlayer.SetBool("isJump", true);
				animOriPlayer.SetBool("isRun", false);
				animOriPlayer.SetBool("isDie", false);
			}
			break;
			case playerState.JUMP:
				animPlayer.SetBool("isStop", false);
				animPlayer.SetBool("isForwardRun", false);
				animPlayer.SetBool("isBackRun", false);		
				animPlayer.SetBool("isJump", true);
				animPlayer.SetBool("isDie", false);

			if(e_playerSet == playerSet.PLAYERONPET)
			{
				animOriPlayer.SetBool("isStop", false);
				animOriPlayer.SetBool("isJump", true);
				animOriPlayer.SetBool("isRun", false);
				animOriPlayer.SetBool("isDie", false);
			}
			break;
			case playerState.DIE:
				animPlayer.SetBool("isStop", false);
				animPlayer.SetBool("isForwardRun", false);
				animPlayer.SetBool("isBackRun", false);		
				animPlayer.SetBool("isJump", false);
				animPlayer.SetBool("isDie", true);

			if(e_playerSet == playerSet.PLAYERONPET)
			{
				animOriPlayer.SetBool("isStop", false);
				animOriPlayer.SetBool("isJump", false);
				animOriPlayer.SetBool("isRun", false);
				animOriPlayer.SetBool("isDie", true);
			}
			break;
		}
	}

	/// <summary>
	/// Standing still 1.5 seconds breaks the combo. Any other state zeroes the timer, e.g. a
	/// 1-second stop, a run, then a stop counts again from 0.
	/// </summary>
	void ComboTimefunc ()
	{	
		if(e_playerState == playerState.STOP)
		{
			ComboTime += Time.deltaTime;
			if(ComboTime >= 1.5f)
			{
				Combo = 0;
				ComboTime = 0;
				bisCombo = false;
			}
		}
		else
		{
			ComboTime = 0;
		}
	}
}
