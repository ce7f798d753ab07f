/*
 * GetCoin and GetGold add parsed amounts directly. payResult sets isSuccess only for "1", and
 * Update then adds item to COIN once.
 */
using UnityEngine;

public class PayResult : MonoBehaviour 
{
	public string item;
	public bool isSuccess;
	// Use this for initialization
	void Start () {
	
	}

	public void GetCoin(string coin)
	{
		GameData.GetInstance.COIN += int.Parse(coin);
	}

	public void GetGold(string gold)
	{
		GameData.GetInstance.Gold += int.Parse(gold);
	}

	//android

	void payResult(string result)
	{
		if(result == "1")
		{
			isSuccess = true;
		}		
		else
		{
			isSuccess = false;
		}
	}

	void Update()
	{
		if(isSuccess)
		{
			// int.Parse throws if item is not a whole number.
			GameData.GetInstance.COIN += int.Parse(item);
			isSuccess = false;
		}
		if(Input.GetKey(KeyCode.L))
		{
			GameData.GetInstance.COIN += 5;
		}
	}
}
