/*
 * Writes the stored Gold total into the child label once, at Start.
 */
using UnityEngine;

public class MyGold : MonoBehaviour 
{
	public GameObject GoldMoney;

	void Start () 
	{
		GoldMoney.GetComponentInChildren<UILabel>().text = GameData.GetInstance.Gold.ToString();
	}

	void Update () 
	{
	
	}
}
