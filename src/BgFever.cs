/*
 * Tints this background sprite every frame: a dark grey while fever is on, otherwise a colour
 * picked from the stage number in groups of three.
 */
using UnityEngine;

public class BgFever : MonoBehaviour {

	private PlayerCtr playerCtr;
	private SpriteRenderer sprender;

	void Start ()
	{
		playerCtr = GameObject.Find("Player").GetComponent<PlayerCtr>();
		sprender = GetComponent<SpriteRenderer>();
	}

	void Update ()
	{
		if(playerCtr.isFever)
		{
			sprender.color = new Vector4(0.3f, 0.3f, 0.3f, 1);

		}
		else
		{
			// Stages outside 1 to 30 match no case and keep the last colour. Stages 16 to 21 share
			// one grey, and 22 to 30 repeat the tints of 1 to 9, e.g. stage 25 gets the same
			// yellow as stage 4.
			switch(GameData.GetInstance.Stage)
			{
			case 1:
			case 2:
			case 3:
				sprender.color = new Vector4(1, 1, 1, 1);
				break;
			case 4:
			case 5:
			case 6:
				sprender.color = new Vector4(1, 1, 0.5f, 1);
				break;
			case 7:
			case 8:
			case 9:
				sprender.color = new Vector4(0.5f, 1, 1, 1);
				break;
			case 10:
			case 11:
			case 12:
				sprender.color = new Vector4(0.5f, 0.5f, 1, 1);
				break;
			case 13: 
			case 14: 
			case 15: 
				sprender.color = new Vector4(1, 0.5f, 0.5f, 1);
				break;
			case 16: 
			case 17: 
			case 18: 
				sprender.color = new Vector4(0.5f, 0.5f, 0.5f, 1);
				break;
			case 19: 
			case 20: 
			case 21: 
				sprender.color = new Vector4(0.5f, 0.5f, 0.5f, 1);
				break;
			case 22: 
			case 23: 
			case 24: 
				sprender.color = new Vector4(1, 1, 1, 1);
				break;
			case 25: 
			case 26: 
			case 27: 
				sprender.color = new Vector4(1, 1, 0.5f, 1);
				break;
			case 28: 
			case 29: 
			case 30: 
				sprender.color = new Vector4(0.5f, 1, 1, 1);
				break;
			}

		}
	}
}
