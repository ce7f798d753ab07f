/*
 * Watches the ball player's jumps: when PlayerCtr leaves the ground it spawns one backball and
 * hides the rolling ball sprite. That sprite's visibility then decides whether the baller collider
 * is solid.
 */
using UnityEngine;

public class PlayerBallCrl : MonoBehaviour {

	private GameObject player;
	private PlayerCtr playerCtr;
	public float f_MoveSpeed;
	private GameObject Baller;
	private GameObject Rotateball;
	public GameObject backball;
	public bool isJump;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.Find("Player");
		Baller = GameObject.Find("baller");
		Rotateball = GameObject.Find("rotateball");

		playerCtr = player.GetComponent<PlayerCtr>();
		isJump = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(playerCtr.bisPlayerDie)
		{
		}
		if(playerCtr.b_isGround == false)
		{
			// isJump limits the spawn to once per airborne spell; landing resets it.
			if(isJump == false)
			{
				isJump = true;
				Instantiate(backball, transform.position, Quaternion.identity);
			}
			Rotateball.GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			isJump = false;
		}
		if(Rotateball.GetComponent<SpriteRenderer>().enabled == false)
		{
			// A trigger collider raises no collision events, so PlayerCtr cannot land on the
			// hidden ball.
			Baller.GetComponent<BoxCollider2D>().isTrigger = true;
		}
		else
		{
			Baller.GetComponent<BoxCollider2D>().isTrigger = false;
		}
	}
	
	/// <summary>
	/// Puts the player back on the ball, grounded and stopped. The shown sprite makes the collider
	/// solid again on the next Update.
	/// </summary>
	public void resetball()
	{
		playerCtr.b_isGround = true;
		Rotateball.GetComponent<SpriteRenderer>().enabled = true;
		playerCtr.e_playerState = PlayerCtr.playerState.STOP;
		isJump = false;
	}
}
