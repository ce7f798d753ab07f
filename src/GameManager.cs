/*
 * Drives one side-scrolling stage: it reads the stage number from GameData, picks a layout, music
 * and player tuning from that number's remainder when divided by 3, then spawns obstacles, meter
 * panels and a goal while the countdown reports the game as started. Each frame, Update syncs
 * start, death and clear state with PlayerCtr, refreshes the score labels and picks the looping
 * music. Each spawner keeps one live instance and creates the next only after that instance
 * scrolls past a left-hand x limit. Continue clears the map and restores spawn state after a
 * death.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Found by the name "Player" in Start, so a scene object with that exact name and a PlayerCtr
	/// component must exist before PlayerInit runs.
	/// </summary>
	GameObject player;
	PlayerCtr playerCtr;
	[HideInInspector]
	public float playerSpeed;
	[HideInInspector]
	public float playerJump;
	/// <summary>
	/// Copied into PlayerCtr.b_triggerDie once in PlayerInit; later changes to this field are not
	/// passed on.
	/// </summary>
	public bool playerTriggerDie;

	//obstacle
	//Ring
	public GameObject RingObj;
	float RingObjPosY;
	[HideInInspector]
	public bool b_isRingSpawn;
	GameObject instRingObj;
	/// <summary>
	/// Holds the ring instance that came before the current one, so Continue can destroy both the
	/// older and the newer ring.
	/// </summary>
	[HideInInspector]
	GameObject instBeforeRingObj;
	//Drum
	public GameObject DrumObj;
	float DrumObjPosY;
	[HideInInspector]
	public bool b_isDrumSpawn;
	GameObject instDrumObj;
	//Gold
	public GameObject GoldObj;
	float GoldObjPosY;
	[HideInInspector]
	public bool b_isGoldSpawn;
	GameObject instGoldObj;
	//MeterPanel
	public GameObject MeterPanelObj;
	float MeterPanelObjPosY;
	[HideInInspector]
	public bool b_isMeterPanelSpawn;
	GameObject instMeterPanelObj;
	/// <summary>
	/// Distance counter that starts at -10, so the first meter panel brings it to 0; it rises by 10
	/// per panel and is capped at i_finishMeter.
	/// </summary>
	[HideInInspector]
	public int meter;
	//Goal
	public GameObject GoalObj;
	float GoalObjPosY;
	[HideInInspector]
	public bool b_isGoalSpawn;
	GameObject instGoalObj;
	//Goal2
	public GameObject Goal2Obj;
	float Goal2ObjPosY;
	[HideInInspector]
	public bool b_isGoal2Spawn;
	GameObject instGoal2Obj;
	//Goal3
	public GameObject Goal3Obj;
	float Goal3ObjPosY;
	[HideInInspector]
	public bool b_isGoal3Spawn;
	GameObject instGoal3Obj;
	//Stage clear
	public GameObject StageClearObj;
	[HideInInspector]
	public bool b_isStageClearSpawn;
	GameObject instStageClearObj;
	//Enemy
	public GameObject EnemyObj;
	float EnemyObjPosY;
	[HideInInspector]
	public bool b_isEnemySpawn;
	GameObject instEnemyObj;
	[HideInInspector]
	GameObject instBeforeEnemyObj;
	//Mutant Enemy
	public GameObject MutantEnemyObj;
	float MutantEnemyPosY;
	[HideInInspector]
	public bool b_isMutantEnemySpawn;
	GameObject instMutantEnemyObj;
	//Ball
	public GameObject BallObj;
	float BallObjPosY;
	[HideInInspector]
	public bool b_isBallSpawn;
	GameObject instBallObj;
	[HideInInspector]
	GameObject instBeforeBallObj;

	//Stage bool
	bool b_wantFinish;
	/// <summary>
	/// Set in StageInit as 70 + Stage * 10; for example, Stage 5 gives 120, and the capped Stage 30
	/// gives 370.
	/// </summary>
	[HideInInspector]
	public int i_finishMeter;
	bool b_isStageClear;

	//penaltyPoint

	public int i_penaltyScore;

	//Stage
	int Stage;

	//CurrentScore
	public UILabel lbScore;
	public UILabel lbHiScore;
	public UILabel lbGold;

	//Game bool
	[HideInInspector]
	public bool isGameStart;
	[HideInInspector]
	public bool isPlayerDie;

	public float f_feverTime;
	

	[HideInInspector]
	public bool canScoreBoard;
	
	/// <summary>
	/// Indexed 0 to 2 by StageInit, so the array needs at least three clips.
	/// </summary>
	public AudioClip[] snd;
	AudioClip mainSnd;
	public AudioClip SusSnd;
	public AudioClip FailSnd;
	public AudioClip FeverSfx;
	
	/// <summary>
	/// Sets the Y positions that the spawners use. It also sets the shared time-stop factor to 1
	/// before any Start runs.
	/// </summary>
	void Awake()
	{
		AdmobTest.GetInstance.Hide ();
		StaticClass.f_timeStop = 1f;
		//Boolean
		isGameStart = false;

		//int
		meter = -10;
		//float
		RingObjPosY = -0.1f;
		DrumObjPosY = -2.2f;
		GoldObjPosY = 0.0f;
		MeterPanelObjPosY = -1.0f;
		GoalObjPosY = -2.5f;
		Goal2ObjPosY = -1.0f;
		Goal3ObjPosY = -2f;
		EnemyObjPosY = -0.5f;
		MutantEnemyPosY = -0.5f;
		BallObjPosY = -1.5f;
	
	}
	
	/// <summary>
	/// StageInit must run before PlayerInit, because PlayerInit and every later stage branch read
	/// the Stage value that StageInit sets. The spawn flags are all set to true, so each spawner
	/// creates its first instance on its first call.
	/// </summary>
	void Start () 
	{
		AdmobTest.GetInstance.Hide ();
		AdmobTest.GetInstance.DestroyAdmob ();
		player = GameObject.Find("Player");
		StageInit ();
		PlayerInit ();
		//Bool
		b_isRingSpawn = true;
		b_isDrumSpawn = true;
		b_isGoldSpawn = true;
		b_isMeterPanelSpawn = true;
		b_isEnemySpawn = true;
		b_isMutantEnemySpawn = true;
		b_isBallSpawn = true;

		b_isGoalSpawn = true;
		b_isGoal2Spawn = true;
		b_isGoal3Spawn = true;
		b_isStageClearSpawn = true;
		

		b_wantFinish = false;
		b_isStageClear = false; 
		

		//GameObject
		instBeforeRingObj = null;
		//GameObject
		instBeforeEnemyObj = null;
		instBeforeBallObj = null;
		//Bool
		canScoreBoard = false;
		
	}
	void StageInit()
	{
		Stage = GameData.GetInstance.Stage;
		// Stages above 30 reuse stage 30's settings. A value of 0 or below matches none of the
		// three groups below.
		if(Stage > 30)
		{
			Stage = 30;
		}
		// Stage 1 starts a new run, so the carried-over score is zeroed. Later stages keep the
		// score from GameData.
		if(Stage == 1)
		{
			GameData.GetInstance.Score = 0;
		}
		print ("Score = " + GameData.GetInstance.Score);
		i_finishMeter = 70 + (Stage * 10);
		print ("Stage " + Stage);
		print ("Meter" + i_finishMeter);
		//Set Background
		GameObject bg = GameObject.Find ("Bg");
		GameObject MovingBg = GameObject.Find ("Ground");
		GameObject pipe = GameObject.Find ("Pipe");
		// The three branches split stages by Stage % 3: remainder 2 here, remainder 1 next,
		// remainder 0 last. The same split recurs in PlayerInit, ReadyStart, SpawnLogic and
		// Continue. For example, stage 14 falls here, stage 13 in the second branch and stage 15
		// in the third.
		if(Stage == 2||Stage == 5||Stage == 8||Stage == 11||Stage == 14||Stage == 17||Stage == 20
		   ||Stage == 23||Stage == 26||Stage == 29)
		{
			bg.transform.localPosition = new Vector3 (0, -2.5f, 0);
			MovingBg.transform.localPosition = new Vector3 (0, 1.8f, 0);
			pipe.GetComponent<LocalMoveloop>().f_MoveSpeed = 0f;
			mainSnd = snd[0];
		}
		else if(Stage == 1||Stage == 4||Stage == 7||Stage == 10||Stage == 13||Stage == 16||Stage == 19
		        ||Stage == 22||Stage == 25||Stage == 28)
		{
			bg.transform.localPosition = new Vector3 (0, 0, 0);
			MovingBg.transform.localPosition = new Vector3 (0, 0f, 0);
			pipe.GetComponent<LocalMoveloop>().f_MoveSpeed = 2f;
			mainSnd = snd[1];
		}
		else if(Stage == 3||Stage == 6||Stage == 9||Stage == 12||Stage == 15||Stage == 18||Stage == 21
		        ||Stage == 24||Stage == 27||Stage == 30)
		{
			bg.transform.localPosition = new Vector3 (0, 0.7f, 0);
			MovingBg.transform.localPosition = new Vector3 (0, 16f, 0);
			pipe.GetComponent<LocalMoveloop>().f_MoveSpeed = 0f;
			mainSnd = snd[2];
		}
		// Starts the stage's music and the countdown. CountDown.GetStart later reports when play
		// may begin.
		Camera.main.GetComponent<AudioSource> ().clip = mainSnd;
		Camera.main.GetComponent<AudioSource> ().loop = true;
		Camera.main.GetComponent<AudioSource> ().Play ();
		CountDown.StartCountDown ();

	}
	
	/// <summary>
	/// The remainder-2 and remainder-0 groups share speed 3 and jump 2.5, while the remainder-1
	/// group jumps higher at 3.
	/// </summary>
	void PlayerInit()
	{
		if(Stage == 2||Stage == 5||Stage == 8||Stage == 11||Stage == 14||Stage == 17||Stage == 20
		   ||Stage == 23||Stage == 26||Stage == 29)
		{
			playerSpeed = 3;
			playerJump = 2.5f;
		}
		else if(Stage == 1||Stage == 4||Stage == 7||Stage == 10||Stage == 13||Stage == 16||Stage == 19
		        ||Stage == 22||Stage == 25||Stage == 28)
		{
			playerSpeed = 3f;
			playerJump = 3f;
		}
		else if(Stage == 3||Stage == 6||Stage == 9||Stage == 12||Stage == 15||Stage == 18||Stage == 21
		        ||Stage == 24||Stage == 27||Stage == 30)
		{
			playerSpeed = 3;
			playerJump = 2.5f;
		}
		
		// Copies the tuning into PlayerCtr and resets Time.timeScale to 1, so a scaled time left
		// over from an earlier scene does not carry into this stage.
		playerCtr = player.GetComponent<PlayerCtr>();
		playerCtr.f_playerSpeed = playerSpeed;
		playerCtr.f_Jump = playerJump;
		playerCtr.b_triggerDie = playerTriggerDie;
		playerCtr.feverTime = f_feverTime;
		Time.timeScale = 1.0f;
	}
	/// <summary>
	/// ReadyStart runs first so that isGameStart is current before SpawnLogic is gated on it. The
	/// music block compares clips before switching, so a clip starts only once rather than
	/// restarting every frame.
	/// </summary>
	void Update()
	{
		ReadyStart ();
		
		if(isGameStart)
		{
			SpawnLogic();
		}
		

		isPlayerDie = playerCtr.bisPlayerDie;
		b_isStageClear = playerCtr.StageClear;
		
		CurrentScore ();
		CurrentGold ();

		

		// Priority order is death, then fever, then stage clear, then the stage music. A death
		// during fever therefore plays FailSnd once, without looping.
		if(isPlayerDie)
		{
			if(Camera.main.GetComponent<AudioSource> ().clip != FailSnd)
			{
				Camera.main.GetComponent<AudioSource> ().clip = FailSnd;
				Camera.main.GetComponent<AudioSource> ().loop = false;
				Camera.main.GetComponent<AudioSource> ().Play ();
			}
		}
		else if(playerCtr.isFever == true)
		{
			if(Camera.main.GetComponent<AudioSource> ().clip != FeverSfx)
			{
				Camera.main.GetComponent<AudioSource> ().clip = FeverSfx;
				Camera.main.GetComponent<AudioSource> ().loop = true;
				Camera.main.GetComponent<AudioSource> ().Play ();
			}
		}
		else if(b_isStageClear)
		{
			if(Camera.main.GetComponent<AudioSource> ().clip != SusSnd)
			{
				Camera.main.GetComponent<AudioSource> ().clip = SusSnd;
				Camera.main.GetComponent<AudioSource> ().loop = false;
				Camera.main.GetComponent<AudioSource> ().Play ();
			}
		}
		else
		{
			if(Camera.main.GetComponent<AudioSource> ().clip != mainSnd)
			{
				Camera.main.GetComponent<AudioSource> ().clip = mainSnd;
				Camera.main.GetComponent<AudioSource> ().loop = true;
				Camera.main.GetComponent<AudioSource> ().Play ();
			}
		}
		
		
	}
	/// <summary>
	/// Mirrors the countdown state into PlayerCtr every frame. Until the countdown finishes, it
	/// pins the player to the start point of the stage's group: y -0.1 for remainders 2 and 0, and
	/// y -1.8 for remainder 1.
	/// </summary>
	void ReadyStart()
	{
		isGameStart = CountDown.GetStart ();
		
		//Send data to CtrPlayer
		playerCtr.b_isGameStart = isGameStart;
		
		// PlayerFixPos is called on every frame until the finish distance is reached, and no
		// longer after that.
		if(!b_wantFinish)
			playerCtr.PlayerFixPos ();
		
		if(!isGameStart)
		{
			//set Player Position
			if(Stage == 2||Stage == 5||Stage == 8||Stage == 11||Stage == 14||Stage == 17||Stage == 20
			   ||Stage == 23||Stage == 26||Stage == 29)
			{
				player.transform.position = new Vector3 (-5, -0.1f, 0);
			}
			else if(Stage == 1||Stage == 4||Stage == 7||Stage == 10||Stage == 13||Stage == 16||Stage == 19
			        ||Stage == 22||Stage == 25||Stage == 28)
			{
				player.transform.position = new Vector3 (-5, -1.8f, 0);
			}
			else if(Stage == 3||Stage == 6||Stage == 9||Stage == 12||Stage == 15||Stage == 18||Stage == 21
			        ||Stage == 24||Stage == 27||Stage == 30)
			{
				player.transform.position = new Vector3 (-5, -0.1f, 0);
			}
		}
	}
	/// <summary>
	/// Before the finish distance, each group spawns its own obstacle set. After it, only that
	/// group's goal is spawned. Meter panels and the clear check run in both phases.
	/// </summary>
	void SpawnLogic()
	{
		if(!b_wantFinish)
		{
			if(Stage == 2||Stage == 5||Stage == 8||Stage == 11||Stage == 14||Stage == 17||Stage == 20
			   ||Stage == 23||Stage == 26||Stage == 29)
			{
				EnemySpawn ();
				MutantEnemySpawn ();
				GoldSpawn ();
			}
			else if(Stage == 1||Stage == 4||Stage == 7||Stage == 10||Stage == 13||Stage == 16||Stage == 19
			        ||Stage == 22||Stage == 25||Stage == 28)
			{
				RingSpawn ();
				DrumSpawn ();
			}
			else if(Stage == 3||Stage == 6||Stage == 9||Stage == 12||Stage == 15||Stage == 18||Stage == 21
			        ||Stage == 24||Stage == 27||Stage == 30)
			{
				BallSpawn ();
				GoldSpawn ();
			}
		}
		else if(b_wantFinish)
		{
			
			if(Stage == 2||Stage == 5||Stage == 8||Stage == 11||Stage == 14||Stage == 17||Stage == 20
			   ||Stage == 23||Stage == 26||Stage == 29)
			{
				Goal2Spawn ();
			}
			else if(Stage == 1||Stage == 4||Stage == 7||Stage == 10||Stage == 13||Stage == 16||Stage == 19
			        ||Stage == 22||Stage == 25||Stage == 28)
			{
				GoalSpawn ();
			}
			else if(Stage == 3||Stage == 6||Stage == 9||Stage == 12||Stage == 15||Stage == 18||Stage == 21
			        ||Stage == 24||Stage == 27||Stage == 30)
			{
				Goal3Spawn();
			}
		}
		MeterPanelSpawn ();
		if(b_isStageClear)
		{
			StageClearSpawn ();
		}
	}
	/// <summary>
	/// Spawns one ring set at x = 10 and waits until it has scrolled below x = -20 before allowing
	/// the next one. The check after the spawn block reads instRingObj, so the first call must take
	/// the spawn path.
	/// </summary>
	void RingSpawn()
	{
		// Stage / 3 is integer division done before the float add. Stage 5 gives 1 + 0.67 = 1.67,
		// truncated to 1, so ObjNum is 2; from stage 12 on, the cap of 4 gives ObjNum 5.
		float f_objNum = Stage / 3 + 0.67f;
		if(f_objNum >= 4)
		{
			f_objNum = 4;
		}
		if(b_isRingSpawn)
		{
			
			if(instRingObj != null)
			{
				instBeforeRingObj = instRingObj;
			}
			
			// SetObj is edited on the prefab itself just before Instantiate, so the new clone
			// copies these values. Stage 13 and below use 10/10, and later stages use 4/8.
			RingObj.GetComponent<SetObj>().ObjNum = (int)f_objNum + 1;
			if(Stage <= 13)
			{
				RingObj.GetComponent<SetObj>().firstValue = 10;
				RingObj.GetComponent<SetObj>().SecondValue = 10;
			}
			else
			{
				RingObj.GetComponent<SetObj>().firstValue  = 4;
				RingObj.GetComponent<SetObj>().SecondValue = 8;
				
			}
			
			instRingObj = Instantiate (RingObj,Vector3.zero,Quaternion.identity) as GameObject;
			instRingObj.transform.localScale = new Vector3 (1, 1, 1);
			instRingObj.transform.localPosition = new Vector3 (10, RingObjPosY, 0);
			
			
			b_isRingSpawn = false;
		}
		if(instRingObj.transform.localPosition.x < -20)
		{
			if(!b_isRingSpawn)
				b_isRingSpawn = true;
		}
	}
	void DrumSpawn()
	{
		if(b_isDrumSpawn)
		{
			instDrumObj = Instantiate (DrumObj,Vector3.zero,Quaternion.identity) as GameObject;
			instDrumObj.transform.localScale = new Vector3 (1, 1, 1);
			
			instDrumObj.transform.localPosition = new Vector3 (10, DrumObjPosY, 0);
			
			b_isDrumSpawn = false;
		}
		if(instDrumObj.transform.localPosition.x < -20)
		{
			if(!b_isDrumSpawn)
				b_isDrumSpawn = true;
		}
	}
	void GoldSpawn()
	{
		if(b_isGoldSpawn)
		{
			instGoldObj = Instantiate (GoldObj,Vector3.zero,Quaternion.identity) as GameObject;
			instGoldObj.transform.localScale = new Vector3 (1, 1, 1);
			
			instGoldObj.transform.localPosition = new Vector3 (10, GoldObjPosY, 0);
			
			b_isGoldSpawn = false;
		}
		if(instGoldObj.transform.localPosition.x < -20)
		{
			if(!b_isGoldSpawn)
				b_isGoldSpawn = true;
		}
	}
	void EnemySpawn()
	{
		// Same formula as the rings, but with 0.34. Stage 2 gives 0 + 0.34, truncated to 0, so
		// ObjNum is 1. Stage 14 gives 4.34, capped to 4, so ObjNum is 5. The 4/8 values start
		// after stage 14.
		float f_objNum = Stage / 3 + 0.34f;
		if(f_objNum >= 4)
		{
			f_objNum = 4;
		}
		if(b_isEnemySpawn)
		{
			
			
			if(instEnemyObj != null)
			{
				instBeforeEnemyObj = instEnemyObj;
			}
			EnemyObj.GetComponent<SetObj>().ObjNum = (int)f_objNum + 1;
			if(Stage <= 14)
			{
				EnemyObj.GetComponent<SetObj>().firstValue = 10;
				EnemyObj.GetComponent<SetObj>().SecondValue = 10;
			}
			else
			{
				EnemyObj.GetComponent<SetObj>().firstValue = 4;
				EnemyObj.GetComponent<SetObj>().SecondValue = 8;
			}
			instEnemyObj = Instantiate (EnemyObj,Vector3.zero,Quaternion.identity) as GameObject;
			instEnemyObj.transform.localScale = new Vector3 (1, 1, 1);
			
			instEnemyObj.transform.localPosition = new Vector3 (10, EnemyObjPosY, 0);
			
			b_isEnemySpawn = false;
		}
		if(instEnemyObj.transform.localPosition.x < -20)
		{
			if(!b_isEnemySpawn)
				b_isEnemySpawn = true;
		}
	}
	/// <summary>
	/// Uses no SetObj count. It spawns farther right, at x = 25, and allows the next mutant once x
	/// drops below -10 instead of -20.
	/// </summary>
	void MutantEnemySpawn()
	{
		if(b_isMutantEnemySpawn)
		{
			
			
			instMutantEnemyObj = Instantiate (MutantEnemyObj,Vector3.zero,Quaternion.identity) as GameObject;
			instMutantEnemyObj.transform.localScale = new Vector3 (1, 1, 1);
			
			instMutantEnemyObj.transform.localPosition = new Vector3 (25, MutantEnemyPosY, 0);
			
			b_isMutantEnemySpawn = false;
		}
		if(instMutantEnemyObj.transform.localPosition.x < -10)
		{
			if(!b_isMutantEnemySpawn)
				b_isMutantEnemySpawn = true;
		}
	}
	void BallSpawn()
	{
		// No offset is added here. Stage 3 gives 1, so ObjNum is 2, and stages 12 to 30 reach the
		// cap for ObjNum 5. The 4/8 values start after stage 15.
		float f_objNum = Stage / 3;
		if(f_objNum >= 4)
		{
			f_objNum = 4;
		}
		if(b_isBallSpawn)
		{
			
			if(instBallObj != null)
			{
				instBeforeBallObj = instBallObj;
			}
			
			BallObj.GetComponent<SetObj>().ObjNum = (int)f_objNum + 1;
			if(Stage <= 15)
			{
				BallObj.GetComponent<SetObj>().firstValue = 10;
				BallObj.GetComponent<SetObj>().SecondValue = 10;
			}
			else
			{
				BallObj.GetComponent<SetObj>().firstValue  = 4;
				BallObj.GetComponent<SetObj>().SecondValue = 8;
				
			}
			
			instBallObj = Instantiate (BallObj,Vector3.zero,Quaternion.identity) as GameObject;
			instBallObj.transform.localScale = new Vector3 (1, 1, 1);
			
			instBallObj.transform.localPosition = new Vector3 (10, BallObjPosY, 0);
			
			b_isBallSpawn = false;
		}
		if(instBallObj.transform.localPosition.x < -20)
		{
			if(!b_isBallSpawn)
				b_isBallSpawn = true;
		}
	}
	
	/// <summary>
	/// Each new panel adds 10 to meter. For stage 1 the finish is 80, so panels read 0, 10 … 80.
	/// The ninth panel sets b_wantFinish, which switches SpawnLogic to goal spawning.
	/// </summary>
	void MeterPanelSpawn()
	{
		if(b_isMeterPanelSpawn)
		{
			
			instMeterPanelObj = Instantiate (MeterPanelObj,Vector3.zero,Quaternion.identity) as GameObject;
			instMeterPanelObj.transform.localScale = new Vector3 (1, 1, 1);
			
			instMeterPanelObj.transform.localPosition = new Vector3 (10, MeterPanelObjPosY, 0);
			
			meter += 10;
			if(meter >= i_finishMeter)
			{
				meter = i_finishMeter;
			}
			print (meter);
			b_isMeterPanelSpawn = false;
		}
		if(instMeterPanelObj.transform.localPosition.x < -10)
		{
			if(!b_isMeterPanelSpawn)
				b_isMeterPanelSpawn = true;
		}
		// This check runs on every call, so once meter is capped at i_finishMeter the finish phase
		// stays on until Continue resets b_wantFinish.
		if(meter >= i_finishMeter)
		{
			b_wantFinish = true;
		}
	}
	/// <summary>
	/// The goal spawns at x = 20, once per finish phase. When it scrolls to x ≤ 0, PlayerCtr.b_Goal
	/// is set; Goal2Spawn and Goal3Spawn follow the same pattern with their own prefab and height.
	/// </summary>
	void GoalSpawn()
	{
		if(b_isGoalSpawn)
		{
			
			instGoalObj = Instantiate (GoalObj,Vector3.zero,Quaternion.identity) as GameObject;
			instGoalObj.transform.localScale = new Vector3 (1, 1, 1);
			
			instGoalObj.transform.localPosition = new Vector3 (20, GoalObjPosY, 0);
			
			b_isGoalSpawn = false;
		}
		if(instGoalObj != null)
		{
			if(instGoalObj.transform.localPosition.x <= 0)
			{
				playerCtr.b_Goal = true;
			}
		}
		
	}
	
	void Goal2Spawn()
	{
		if(b_isGoal2Spawn)
		{
			
			instGoal2Obj = Instantiate (Goal2Obj,Vector3.zero,Quaternion.identity) as GameObject;
			instGoal2Obj.transform.localScale = new Vector3 (1, 1, 1);

			instGoal2Obj.transform.localPosition = new Vector3 (20, Goal2ObjPosY, 0);
			
			b_isGoal2Spawn = false;
		}
		if(instGoal2Obj != null)
		{
			if(instGoal2Obj.transform.localPosition.x <= 0)
			{
				playerCtr.b_Goal = true;
			}
		}
		
	}
	
	void Goal3Spawn()
	{
		if(b_isGoal3Spawn)
		{
			
			instGoal3Obj = Instantiate (Goal3Obj,Vector3.zero,Quaternion.identity) as GameObject;
			instGoal3Obj.transform.localScale = new Vector3 (1, 1, 1);
			
			instGoal3Obj.transform.localPosition = new Vector3 (20, Goal3ObjPosY, 0);
			
			b_isGoal3Spawn = false;
		}
		if(instGoal3Obj != null)
		{
			if(instGoal3Obj.transform.localPosition.x <= 0)
			{
				playerCtr.b_Goal = true;
			}
		}
		
	}
	
	/// <summary>
	/// Clearing the flag before the coroutine starts stops the next frame from launching a second
	/// StageClear while the 0.3 s wait is still running.
	/// </summary>
	void StageClearSpawn()
	{
		if(b_isStageClearSpawn)
		{
			
			
			
			
			StartCoroutine(StageClear());
			b_isStageClearSpawn = false;
		}
		
	}
	IEnumerator StageClear()
	{
		// The integer overload excludes the upper bound, so rnd is 0, 1 or 2, one value per
		// placement below.
		int rnd = Random.Range (0, 3);
		yield return new WaitForSeconds (0.3f);
		switch(rnd)
		{
		case 0:
			instStageClearObj = Instantiate (StageClearObj, new Vector3 (4,0, 0), Quaternion.identity) as GameObject;
			break;
		case 1:
			instStageClearObj = Instantiate (StageClearObj, new Vector3 (0, 2, 0), Quaternion.identity) as GameObject;
			break;
		case 2:
			instStageClearObj = Instantiate (StageClearObj, new Vector3 (-4,0, 0), Quaternion.identity) as GameObject;
			break;
		}
		
		// The flag is restored right after the object is placed. While PlayerCtr still reports
		// StageClear, SpawnLogic can therefore start another run. canScoreBoard turns true 2 s
		// after each placement.
		b_isStageClearSpawn = true;
		yield return new WaitForSeconds (2.0f);
		canScoreBoard = true;
	}
	
	
	/// <summary>
	/// Rewritten every frame from GameData, so score changes made elsewhere appear without any
	/// extra call.
	/// </summary>
	void CurrentScore()
	{
		lbScore.text = "SCORE : " + GameData.GetInstance.Score.ToString();
		lbHiScore.text = "HISCORE : " + GameData.GetInstance.HiScore.ToString();
	}
	void CurrentGold()
	{
		lbGold.text = GameData.GetInstance.Gold.ToString();
	}
	//public method
	public void ContinuePress()
	{
		//player Continue
		isGameStart = false;
		playerCtr.b_isGameStart = isGameStart;
		CountDown.StartCountDown ();
		playerCtr.f_setSpeed = 0f;
		// Stops play and restarts the countdown before the map reset. If the player is not dead,
		// only the countdown and the zero speed take effect, because Continue does nothing for
		// false.
		Continue (playerCtr.bisPlayerDie);

	}
	/// <summary>
	/// Destroys every tracked obstacle, panel, enemy and goal instance, then sets all spawn flags
	/// back to true so each spawner starts fresh on its next call. The stage-clear object is not in
	/// this list.
	/// </summary>
	public void Continue(bool playerDie)
	{
		if(playerDie)
		{
			//Clear Map
			if(instBeforeRingObj != null)
			{
				Destroy (instBeforeRingObj);
			}
			
			if(instRingObj != null)
			{
				Destroy (instRingObj);
			}
			
			
			
			
			if(instDrumObj != null)
			{
				Destroy (instDrumObj);
			}
			
			if(instBallObj != null)
			{
				Destroy (instBallObj);
			}
			if(instBeforeBallObj != null)
			{
				Destroy (instBeforeBallObj);
			}
			//Clear Gold
			if(instGoldObj != null)
			{
				Destroy (instGoldObj);
			}
			
			//Clear Meter
			if(instMeterPanelObj != null)
			{
				Destroy (instMeterPanelObj);
			}
			
			//Clear enemy
			if(instMutantEnemyObj != null)
			{
				Destroy (instMutantEnemyObj);
			}
			
			if(instBeforeEnemyObj != null)
			{
				Destroy (instBeforeEnemyObj);
			}
			
			if(instEnemyObj != null)
			{
				Destroy (instEnemyObj);
			}
			
			
			
			//Clear Goal
			if(instGoalObj != null)
			{
				Destroy (instGoalObj);
			}
			if(instGoal2Obj != null)
			{
				Destroy (instGoal2Obj);
			}
			if(instGoal3Obj != null)
			{
				Destroy (instGoal3Obj);
			}
			
			//bool clear
			b_isRingSpawn = true;
			b_isDrumSpawn = true;
			b_isGoldSpawn = true;
			b_isMeterPanelSpawn = true;
			b_isEnemySpawn = true;
			b_isMutantEnemySpawn = true;
			b_isBallSpawn = true;
			b_isGoalSpawn = true;
			b_isGoal2Spawn = true;
			b_isGoal3Spawn = true;

			b_wantFinish = false;
			playerCtr.b_Goal = false;
			b_isStageClearSpawn = true;
			canScoreBoard =  false;
			//Meter
			meter -= 20;
			// Sets the distance back 20, with a floor of 0. For example, meter 50 becomes 30, and
			// the next panel brings it to 40.
			if(meter <= 0)
			{
				meter = 0;
			}
			//Score
			int score = GameData.GetInstance.Score;
			// The penalty is subtracted from the shared score with a floor of 0. A score of 30
			// with a penalty of 50 becomes 0.
			score -= i_penaltyScore;
			if(score <= 0)
			{
				score = 0;
			}
			GameData.GetInstance.Score = score;
			
			//player Continue
			playerCtr.bisPlayerDie = false;
			playerCtr.StageClear = false;
			playerCtr.Combo = 0;
			StaticClass.f_timeStop = 1f;
			playerCtr.FeverCnt = 0;

			//Continue Heart--
			// The heart count is lowered with no lower bound here.
			GameData.GetInstance.MyHeart--;
			// Only the remainder-0 group uses the scene object named "baller", so the ball is
			// reset only on those stages.
			if(Stage == 3 || Stage == 6 || Stage == 9 || Stage == 12 || Stage == 15 || Stage == 18 || 
			   Stage == 21 || Stage == 24 || Stage == 27 || Stage == 30) {
				GameObject.Find("baller").GetComponent<PlayerBallCrl>().resetball();
			}
			// The stage music is restarted directly here, instead of waiting for Update's clip
			// check.
			Camera.main.GetComponent<AudioSource> ().clip = mainSnd;
			Camera.main.GetComponent<AudioSource> ().loop = true;
			Camera.main.GetComponent<AudioSource> ().Play ();
		}
		
	}
}
/// <summary>
/// Holds a static time factor shared across scripts; GameManager sets it to 1 in Awake and again
/// after each continue.
/// </summary>
public class StaticClass
{
	public static float f_timeStop;
}
