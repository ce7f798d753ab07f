/*
 * Kills the player when the player's ball comes within reach of this object while the rolling ball
 * sprite shows, and if GameManager's playerTriggerDie is set it also pushes this object right. A
 * player touch instead grounds the player, shows that sprite again and removes this object. Every
 * reference is found by object name in Start, so those objects must already be active then.
 */
using UnityEngine;

public class BallCtl : MonoBehaviour {

	private GameObject playerBall;
	private PlayerBallCrl playerballcrl;
	private PlayerCtr playerCtr;
	private GameManager gameManager;
	private GameObject Rotateball;

	void Start ()
	{
		playerCtr = GameObject.Find("Player").GetComponent<PlayerCtr>();
		playerBall = GameObject.Find("baller");
		playerballcrl = playerBall.GetComponent<PlayerBallCrl>();
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		Rotateball = GameObject.Find("rotateball");
	}

	void Update ()
	{

		float f_distance = Vector3.Distance(playerBall.transform.position, transform.position);
		
		// 1.4 is a world distance between centres; PlayerBallCrl hides the sprite while the player
		// is airborne, so a jump passes over safely.
		if( f_distance < 1.4f && Rotateball.GetComponent<SpriteRenderer>().enabled == true)
		{
			if(gameManager.playerTriggerDie)
			{
				playerCtr.e_playerState = PlayerCtr.playerState.DIE;
				playerCtr.bisPlayerDie = true;
				playerCtr.f_setSpeed = 0;
				transform.Translate(Vector3.right * (playerCtr.f_GlobalSpeed*1.0f + 2) * Time.deltaTime * StaticClass.f_timeStop, Space.World);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			playerCtr.b_isGround = true;
			Rotateball.GetComponent<SpriteRenderer>().enabled = true;
			Destroy(gameObject);
		}
	}
}
