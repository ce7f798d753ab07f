/*
 * Scrolls this object left at its own speed plus a share of the player's global speed. Past
 * f_DestroyPosX it either wraps to f_CreatePosX or is destroyed.
 */
using UnityEngine;

public class LocalMoveloop : MonoBehaviour {

	public float f_MoveSpeed;
	public float f_DestroyPosX;
	public float f_CreatePosX;
	public bool b_isLoop;
	private PlayerCtr playerCtr;

	[Range(0.0f, 1.0f)]
	public float f_RelativeSpeed;

	// Use this for initialization
	void Start ()
	{
		playerCtr = GameObject.Find("Player").GetComponent<PlayerCtr>();

	}
	
	// Update is called once per frame
	void Update ()
	{
		// E.g. global speed 4, relative 0.5 and own speed 1 give 3 units per second; f_timeStop 0
		// freezes it.
		transform.Translate(Vector3.left * (playerCtr.f_GlobalSpeed*f_RelativeSpeed + f_MoveSpeed) * Time.deltaTime* StaticClass.f_timeStop, Space.World);

		if( transform.localPosition.x <= f_DestroyPosX)
		{
			if(b_isLoop == true)
				transform.localPosition = new Vector3(f_CreatePosX, 0.0f, transform.localPosition.z);
			else
				Destroy(gameObject);
		}
	}


}
