/*
 * Adds this pickup's points to the shared GameData score when the player touches it, doubled
 * during fever (point 5 adds 10). The pickup is then destroyed.
 */
using UnityEngine;

public class GetScore : MonoBehaviour {

	public int point = 0;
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
			int total = GameData.GetInstance.Score;
			if(playerCtr.isFever)
			{
				total += point*2;
			}
			else
			{
				total += point;
			}
			GameData.GetInstance.Score = total;
			print ("Score = " + GameData.GetInstance.Score);
			Destroy(this.gameObject);
		}
	}
}
