/*
 * Spins this object about z each frame: by a fixed angle, or when isCtr is set by the player's
 * state, turning by the negative set speed on forward runs and 2 degrees on back runs.
 */
using UnityEngine;

public class BallRotate : MonoBehaviour {

	private GameObject player;
	private PlayerCtr playerCtr;

	public float f_MoveSpeed;
	public bool isCtr;

	void Start ()
	{
		player = GameObject.Find("Player");		
		playerCtr = player.GetComponent<PlayerCtr>();

	}

	void Update ()
	{
		ballState();

	}

	void ballState()
	{
		// A zero delta time (paused time) skips rotation.
		if (Time.deltaTime == 0)
		{
			return;
		}

		if(isCtr)
		{
			if(playerCtr.e_playerState == PlayerCtr.playerState.FORWARDRUN)
			{
				transform.Rotate(0,0,-playerCtr.f_setSpeed);
			}
			else if(playerCtr.e_playerState == PlayerCtr.playerState.STOP)
			{
				transform.Rotate(0,0,0);	
			}
			else if(playerCtr.e_playerState == PlayerCtr.playerState.BACKRUN)
			{
				transform.Rotate(0,0,2);
			}
		}
		else
		{
			transform.Rotate(0, 0, f_MoveSpeed);
		}
	}
}
