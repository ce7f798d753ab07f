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
			int temp = GameData.GetInstance.Score;
			if(playerCtr.isFever)
			{
				// Fever doubles the points, e.g. point 50 adds 100.
				temp += point*2;
			}
			else
			{
				temp += point;
			}
			GameData.GetInstance.Score = temp;
			print ("Score = " + GameData.GetInstance.Score);
			// Destroyed on first contact so the same pickup cannot score twice.
			Destroy(this.gameObject);
		}
	}
}
