using UnityEngine;

public class EnemyCtr : MonoBehaviour {

	private float f_MoveSpeed;
	private float f_RelativeSpeed;
	private PlayerCtr playerCtr;
	private LocalMoveloop Moveloop;

	private bool bisCollision;

	private float JumpPos;
	private bool bisJump;
	private float f_jumpPower;
	private float initPos;

	void Start ()
	{
		playerCtr = GameObject.Find("Player").GetComponent<PlayerCtr>();

		Moveloop = transform.root.gameObject.GetComponent<LocalMoveloop>();
		f_MoveSpeed = Moveloop.f_MoveSpeed;
		f_RelativeSpeed = Moveloop.f_RelativeSpeed;

		bisCollision = false;

		initPos = transform.localPosition.y;
		JumpPos = initPos;
		f_jumpPower = 0;
		bisJump = false;
	}

	void Update ()
	{
		if(bisCollision)
		{
			// First Enter
			if(bisJump == false)
			{
				bisJump = true;
				f_jumpPower = 5.0f;
			}
			else
			{
				if(JumpPos >= initPos + 1.0f)
				{
					f_jumpPower = -5.0f;
				}
			}

			// JumpPos grows by 5 units per second until it is 1 above the start, then falls at the
			// same rate.
			JumpPos += Time.deltaTime * f_jumpPower;
			
			// Landing is detected against the starting local height, which also ends the collision
			// state.
			if(JumpPos <= initPos)
			{
				bisCollision = false;
				JumpPos = initPos;
			}
		}
		else
		{
			bisJump = false;
		}

		// Height is rewritten every frame, so JumpPos (starting at initPos) controls the y position
		// even when idle.
		transform.localPosition = new Vector3(transform.localPosition.x, JumpPos, transform.localPosition.z);
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "MutantEnemy")
		{
			// Nudges this enemy right by one frame of its scroll distance, undoing the leftward
			// move for that frame.
			transform.Translate(Vector3.right * (playerCtr.f_GlobalSpeed*f_RelativeSpeed + f_MoveSpeed) * Time.deltaTime* StaticClass.f_timeStop, Space.World);
		}
		if (col.gameObject.tag == "Enemy")
		{
			bisCollision = true;
		}
	}
}
