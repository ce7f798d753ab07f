/*
 * When move turns true, it nudges the child sprite up 0.5 over 0.2 seconds and shrinks this
 * object. count prevents any repeat.
 */
using UnityEngine;

public class TitleMove : MonoBehaviour 
{

	public bool move;
	bool count;

	void Start () 
	{
		move = false;
		count = true;
	}


	void Update () 
	{

		if(move && count)
		{

			iTween.MoveBy(GetComponentInChildren<UISprite>().gameObject,iTween.Hash("y",0.5f,"easeType",iTween.EaseType.linear,"time",0.2f));

			gameObject.transform.localScale = new Vector3(0.8f,0.8f,0);

			move = false;
			count = false;
		}
	}
}
