/*
 * Plays the start countdown: the first Update spawns a white fade-in, then the scale pulses and
 * Count drops from 2 at each scale peak. At zero the sprite hides, the fade is removed and
 * ReadyStart is set, which others read through GetStart. Count, ReadyStart and the latches are
 * static, so all instances share them.
 */
using UnityEngine;
using System.Collections;

public class CountDown : MonoBehaviour {

	UISprite sprite;
	static int Count;
	static bool ReadyStart = false;

	public GameObject FadeInWhite;
	GameObject fadein;
	static bool isFadein = false;


	void Start ()
	{
		sprite = GetComponent<UISprite>();
		Count = 2;
		isCnt = false;
		ReadyStart = false;
		sprite.spriteName = "Game_" + Count;
		isFadein = false;
		sprite.enabled = false;
	}


	void OnEnable()
	{
		Count = 2;
		isCnt = false;
		ReadyStart = false;
	}
	
	void Update ()
	{
		if(!isFadein)
		{
			fadein = Instantiate(FadeInWhite, Vector3.zero, Quaternion.identity) as GameObject;
			isFadein = true;

			sprite.enabled = false;

			transform.localScale = new Vector3(1, 1, 1);
		}
		else
		{
			// A new coroutine starts every frame, and each one samples the scale after waiting 2
			// seconds.
			StartCoroutine(CountDownStart());
			// The scale pulses from 1 to 3 and back each second; the coroutines read it after Update.
			transform.localScale = Vector3.one * (2 - Mathf.Cos(Time.time * 2 * Mathf.PI));
		}
	}

	static bool isCnt = false;
	IEnumerator CountDownStart()
	{
		transform.localScale = new Vector3(1, 1, 1);
		yield return new WaitForSeconds(2.0f);

		sprite.enabled = true;
		sprite.spriteName = "Game_" + Count;

		if(transform.localScale.x >= 2.95f)
		{
			// isCnt lets one peak lower Count only once; it reopens when the scale falls near 1.
			if(!isCnt)
			{
				Count--;
				isCnt = true;
			}
		}
		else if(transform.localScale.x <= 1.1f)
		{
			isCnt = false;
		}

		if(Count <= 0)
		{
			Count = 0;
			sprite.enabled = false;
			ReadyStart = true;
			if(fadein != null)
			{			
				Destroy(fadein);
			}
		}
	}

	static public void StartCountDown()
	{
		Count = 2;
		isCnt = false;
		ReadyStart = false;
	}

	static public bool GetStart()
	{
		return ReadyStart;
	}
}
