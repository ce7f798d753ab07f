/*
 * Adds this pickup's gold to the shared GameData total when the player touches it, doubled during
 * fever (gold 5 adds 10). The pickup is then destroyed.
 */
using UnityEngine;

public class GetGold : MonoBehaviour {

	public int gold = 0;
	private PlayerCtr playerCtr;
	
	void Start ()
	{
		playerCtr = GameObject.Find("Player").GetComponent<PlayerCtr>();
	}

	void Update () 
	{
	
	}
	
	void OnTriggerEnter2D(Collider2D col)
	{
		if (col.gameObject.tag == "Player")
		{
			int total = GameData.GetInstance.Gold;
			if(playerCtr.isFever)
			{
				total += gold*2;
			}
			else
			{
				total += gold;
			}
			GameData.GetInstance.Gold = total;
			print ("Gold = " + GameData.GetInstance.Gold);
			Destroy(this.gameObject);
		}
	}
}
