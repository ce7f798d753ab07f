// Unity's part: the scenes "Logo", "Main" and "GameStage" built as objects, as the scripts expect
// them (no scene files). Prefabs are kept out of the scene for the scripts to instantiate. Art is
// left out: a sprite is only its name.
using System;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Each builder runs every time its scene is loaded, after the previous scene's objects are
	/// removed.
	/// </summary>
	public static void Register()
	{
		Engine.Register("Logo", BuildLogo);
		Engine.Register("Main", BuildMain);
		Engine.Register("GameStage", BuildGameStage);
	}

	static void BuildLogo()
	{
		GameObject logo = Sprite("Logo", null, 0, 0, "logo");
		logo.AddComponent<Logo>();
		// White gets a reference to the Logo object built just above it.
		Sprite("White", null, 0, 0, "white").AddComponent<LogoWhite>().logo = logo;
		Make("Admob").AddComponent<AdmobTest>();
	}

	static void BuildMain()
	{
		// Most buttons in this scene send their messages to this object.
		GameObject manager = Make("NGUIBtnMgr");
		NGUIBtnMgr buttons = manager.AddComponent<NGUIBtnMgr>();
		Make("payResult").AddComponent<PayResult>();

		GameObject bar = Make("TopBar");
		MyCoin coins = bar.AddComponent<MyCoin>();
		coins.Coin = new GameObject[5];
		// Five gray coins sit in a row at y 2.5, at x -4, -3.4, -2.8, -2.2 and -1.6.
		for (int i = 0; i < 5; i++)
		{
			coins.Coin[i] = Sprite("Coin" + (i + 1), bar, -4 + i * 0.6f, 2.5f, "CoinGray");
		}
		// The red OverCoin sits where the first coin is.
		coins.OverHeart = Sprite("OverCoin", bar, -4, 2.5f, "CoinRed");
		coins.OverHeart.AddComponent<UIButtonScale>();
		// A child's coordinates are relative to its parent, so this label ends up at world (-3.5,
		// 2.5).
		Label("OverCoinLabel", coins.OverHeart, 0.5f, 0);
		coins.HeartTime = Label("CoinTime", bar, -0.8f, 2.5f);
		// The button sends "CoinPlusButton" to NGUIBtnMgr when clicked.
		coins.pluse = Button("CoinPlus", bar, 0, 2.5f, manager, "CoinPlusButton");
		GameObject gold = Sprite("Gold", bar, 2, 2.5f, "gold");
		// GoldMoney points back at the gold sprite's own object.
		gold.AddComponent<MyGold>().GoldMoney = gold;
		Label("GoldLabel", gold, 0.5f, 0);
		Button("GoldPlus", bar, 3.5f, 2.5f, manager, "GoldPlusButton");

		Sprite("Title", null, 0, 1, "title").AddComponent<TitleMove>();
		GameObject menu = Make("Menu");
		buttons.button = Button("Start", menu, 0, -1.5f, manager, "StartButton");
		Button("Shop", menu, 3, -1.5f, manager, "ShopButton");
		// The menu is hidden only after its buttons are built. The scene's scripts wake after
		// building, and those under an inactive object wake only when SetActive(true) activates
		// it.
		menu.SetActive(false);
		CoverTouch cover = Sprite("Cover", null, 0, 0, "cover").AddComponent<CoverTouch>();
		cover.menu = menu;
		cover.title = Sprite("Subtitle", null, 0, 0, "subtitle");
		cover.tap = Sprite("Tap", null, 0, -2, "tap");
		cover.tap.AddComponent<Tapglitter>();

		// The manager gets the same coin array and red coin that MyCoin holds.
		buttons.coin = coins.Coin;
		buttons.overCoin = coins.OverHeart;
		buttons.CoinMove = Sprite("CoinMove", null, 0, 0, "CoinRed");
		buttons.popup = Make("Popup");
		Purchase("Buy10", buttons.popup, "coin_10", "10");
		Purchase("Buy30", buttons.popup, "coin_30", "30");
		Make("Free", buttons.popup).AddComponent<freeBtn>().strjavaFunc = "FreeCoin";
		Button("PopBack", buttons.popup, 0, -2, manager, "PopBackButton");
		// The popup holds two purchase buttons (coin_10 and coin_30), a free-coin button and a
		// back button, and it starts hidden.
		buttons.popup.SetActive(false);
	}

	static void BuildGameStage()
	{
		GameObject camera = Make("Main Camera");
		// Camera.main looks for this tag on an active object.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		GameObject bg = Make("Bg");
		bg.AddComponent<SpriteRenderer>();
		bg.AddComponent<BgFever>();
		GameObject ground = Make("Ground");
		for (int i = 0; i < 2; i++)
		{
			// Two 100-wide floor tiles sit at x 0 and 100. Each loops: a tile that reaches -100
			// goes back to 100. Their colliders are shifted 2.8 down.
			Box(Mover(Make("GroundTile" + i, ground, i * 100), 1, 0, -100, 100), 100, 1, false, "Ground", -2.8f);
		}
		// Pipe moves at relative speed 0.5 and loops between -20 and 20.
		Mover(Make("Pipe"), 0.5f, 0, -20, 20);
		// A 100-wide DeadZone trigger lies at y -8, below the floor.
		Box(Make("Pit", null, 0, -8), 100, 1, true, "DeadZone");

		GameObject player = Box(Make("Player"), 1, 1, false, "Player");
		player.AddComponent<Rigidbody2D>();
		PlayerCtr playerCtr = player.AddComponent<PlayerCtr>();
		// Of the three animated children, only PlayerOnPet is handed to PlayerCtr.
		playerCtr.animOriPlayer = Make("PlayerOnPet", player).AddComponent<Animator>();
		Make("Pet", player).AddComponent<Animator>();
		Make("PlayerSolo", player).AddComponent<Animator>();
		playerCtr.jumpSfx = new AudioClip("jump");
		playerCtr.goldSfx = new AudioClip("gold");
		playerCtr.clearsfx = new AudioClip("clear");
		// The effects are taken out of the scene for PlayerCtr to instantiate.
		playerCtr.getGoldEffect = Engine.Prefab(Make("GoldEffect"));
		playerCtr.feverEffect = Engine.Prefab(Make("FeverEffect"));

		GameObject playerBall = Make("Playerball", null, -5, -1.2f);
		// The baller sits at the ball's world position (-5, -1.2), so its 1.2-high box reaches up
		// to y -0.6.
		PlayerBallCrl baller = Box(Make("baller", playerBall), 1.2f, 1.2f, false, "Baller").AddComponent<PlayerBallCrl>();
		// The backball template does not loop, so its copies are removed past x -25.
		baller.backball = Engine.Prefab(Mover(Make("backball"), 1));
		GameObject rotateball = Make("rotateball", playerBall);
		rotateball.AddComponent<SpriteRenderer>();
		rotateball.AddComponent<BallRotate>().isCtr = true;

		GameManager manager = Make("GameManager").AddComponent<GameManager>();
		manager.playerTriggerDie = true;
		manager.i_penaltyScore = 100;
		manager.f_feverTime = 5;
		manager.snd = new[] { new AudioClip("solo_stage"), new AudioClip("pet_stage"), new AudioClip("ball_stage") };
		manager.SusSnd = new AudioClip("clear");
		manager.FailSnd = new AudioClip("fail");
		manager.FeverSfx = new AudioClip("fever");
		manager.lbScore = Label("Score", null, -4, 2.5f).GetComponent<UILabel>();
		manager.lbHiScore = Label("HiScore", null, -1, 2.5f).GetComponent<UILabel>();
		manager.lbGold = Label("GoldCount", null, 3, 2.5f).GetComponent<UILabel>();
		// A ring set carries five point triggers, each worth 10, with no move speed of its own.
		manager.RingObj = Set("Ring", 0, p => Point(Make("ring", p)));
		manager.DrumObj = Carrier("Drum", 0, -25, p => Box(Make("drum", p), 0.8f, 0.8f, true, "DeadZone"));
		// The gold item sits 5 to the right of its carrier's root and gives 5 gold.
		manager.GoldObj = Carrier("Gold", 0, -25, p => Box(Make("Gold_item", p, 5), 0.6f, 0.6f, true, "Untagged").AddComponent<GetGold>().gold = 5);
		manager.EnemyObj = Set("Enemy", 0, p => Enemy(Make("enemy", p), "Enemy"));
		// Mutant enemies get a move speed of 2, on top of scrolling with the world.
		manager.MutantEnemyObj = Carrier("MutantEnemy", 2, -25, p => Enemy(Make("mutant", p), "MutantEnemy"));
		manager.BallObj = Set("Ball", 1, p => Ball(Make("ball", p)));
		manager.MeterPanelObj = Engine.Prefab(Mover(Make("MeterPanel"), 1));
		// Goals are removed only past x -100, not -25 like the obstacles.
		manager.GoalObj = Carrier("Goal", 0, -100, Goal);
		manager.Goal2Obj = Carrier("Goal2", 0, -100, Goal);
		// The ball stages' goal brings a floor level with the top of the ball (y -0.6) to walk on.
		manager.Goal3Obj = Carrier("Goal3", 0, -100, root =>
		{
			Goal(root);
			Box(Make("GoalGround", root, 5, 0.9f), 20, 1, false, "Ground");
		});
		manager.StageClearObj = Engine.Prefab(Make("StageClear"));

		Sprite("Combo", null, 0, 1.5f, "combo_0").AddComponent<ComboSystem>();
		// CountDown gets a white sprite as a prefab to instantiate.
		Sprite("CountDown", null, 0, 0, "Game_2").AddComponent<CountDown>().FadeInWhite = Engine.Prefab(Sprite("FadeInWhite", null, 0, 0, "white"));
		string[] controls = { "Back", "Forward", "Jump" };
		for (int i = 0; i < controls.Length; i++)
		{
			// The three controls sit at y -2.5, at x -4, -2.5 and -1. Each sends its own name as a
			// message to the player.
			BtnCtr control = Sprite(controls[i], null, -4 + i * 1.5f, -2.5f, controls[i]).AddComponent<BtnCtr>();
			control.TargetObject = player;
			control.strMessage = controls[i];
			control.sfx = new AudioClip("button");
		}
		Make("BackBtn").AddComponent<BackBtn>();
		StageBtnMgr board = Make("StageBtnMgr").AddComponent<StageBtnMgr>();
		board.continuePopup = Make("ContinuePopup");
		// Continue sends "ContinuePress" to the GameManager.
		Button("Continue", board.continuePopup, 0, 0, manager.gameObject, "ContinuePress");
		board.scoreBoard = Make("ScoreBoard");
		// Next sends "NextButton" to StageBtnMgr, which raises the stage and reloads GameStage.
		Button("Next", board.scoreBoard, 0, -1, board.gameObject, "NextButton");
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject o = new GameObject(name);
		// The parent is set before the position, so x and y are relative to the parent.
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y);
		return o;
	}

	static GameObject Sprite(string name, GameObject parent, float x, float y, string sprite)
	{
		GameObject o = Make(name, parent, x, y);
		o.AddComponent<UISprite>().spriteName = sprite;
		return o;
	}

	static GameObject Label(string name, GameObject parent, float x, float y)
	{
		GameObject o = Make(name, parent, x, y);
		// The text starts empty rather than null, so "show" prints "" until a script sets it.
		o.AddComponent<UILabel>().text = "";
		return o;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string message)
	{
		// The button's sprite name is the object's name.
		GameObject o = Sprite(name, parent, x, y, name);
		UIBtnCtr button = o.AddComponent<UIBtnCtr>();
		button.TargetObject = target;
		button.strMessage = message;
		return o;
	}

	static void Purchase(string name, GameObject parent, string productId, string coins)
	{
		PurchaseButton button = Sprite(name, parent, 0, 0, name).AddComponent<PurchaseButton>();
		button.strMessage = "Purchase";
		button.P_ID = productId;
		button.Item = coins;
	}

	static GameObject Box(GameObject o, float width, float height, bool trigger, string tag, float offsetY = 0)
	{
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.offset = new Vector2(0, offsetY);
		box.isTrigger = trigger;
		o.tag = tag;
		return o;
	}

	// Scrolls with the world; a looping piece wraps to createX, any other is removed past destroyX.
	static GameObject Mover(GameObject o, float relative, float move = 0, float destroyX = -25, float? createX = null)
	{
		LocalMoveloop mover = o.AddComponent<LocalMoveloop>();
		mover.f_RelativeSpeed = relative;
		mover.f_MoveSpeed = move;
		mover.f_DestroyPosX = destroyX;
		// A piece loops only when createX is given. Otherwise f_CreatePosX is 0 and unused.
		mover.b_isLoop = createX.HasValue;
		mover.f_CreatePosX = createX ?? 0;
		return o;
	}

	// A prefab whose root scrolls with the world, carrying what fill puts in it.
	static GameObject Carrier(string name, float move, float destroyX, Action<GameObject> fill)
	{
		// The root scrolls with the world at relative speed 1. move is its own extra speed.
		GameObject root = Mover(Make(name), 1, move, destroyX);
		fill(root);
		// Prefab is called after fill, so the children fill added are taken out of the scene with
		// the root.
		return Engine.Prefab(root);
	}

	// A prefab of five obstacles for SetObj to lay out.
	static GameObject Set(string name, float move, Func<GameObject, GameObject> item)
	{
		return Carrier(name, move, -25, root =>
		{
			SetObj set = root.AddComponent<SetObj>();
			set.setObj = new GameObject[5];
			// Each set holds exactly five items, all children of the root.
			for (int i = 0; i < 5; i++)
			{
				set.setObj[i] = item(root);
			}
		});
	}

	static GameObject Point(GameObject o)
	{
		Box(o, 0.6f, 0.6f, true, "Point").AddComponent<GetScore>().point = 10;
		return o;
	}

	static GameObject Enemy(GameObject o, string tag)
	{
		// The enemy's own trigger is tagged with its kind and gets a kinematic body.
		Box(o, 0.8f, 0.8f, true, tag).AddComponent<Rigidbody2D>().isKinematic = true;
		o.AddComponent<EnemyCtr>();
		// A same-sized DeadZone child makes touching the enemy deadly. A point trigger 1.5 above
		// it scores a jump over it.
		Box(Make("DeadZone", o), 0.8f, 0.8f, true, "DeadZone");
		Point(Make("Point", o, 0, 1.5f));
		return o;
	}

	static GameObject Ball(GameObject o)
	{
		// A ball's trigger is 1.2 wide and 2.4 tall, and it spins with a move speed of 5.
		Box(o, 1.2f, 2.4f, true, "Ball").AddComponent<BallCtl>();
		o.AddComponent<BallRotate>().f_MoveSpeed = 5;
		return o;
	}

	static void Goal(GameObject root)
	{
		// The goal is a 1-wide, 10-tall trigger at its root.
		Box(Make("goal", root), 1, 10, true, "Goal");
	}
}
