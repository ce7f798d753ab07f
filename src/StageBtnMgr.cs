using UnityEngine;

public class StageBtnMgr : MonoBehaviour 
{
	public GameObject continuePopup;
	public GameObject scoreBoard;

	GameManager gameManager;


	void Start () 
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		continuePopup.SetActive(false);
		scoreBoard.SetActive(false);
	}


	void Update () 
	{
		//continue popup while the player is dead
		continuePopup.SetActive(gameManager.isPlayerDie);

		//score board after the stage clear, keeping the best score
		if(gameManager.canScoreBoard && !scoreBoard.activeSelf)
		{
			scoreBoard.SetActive(true);

			if(GameData.GetInstance.Score > GameData.GetInstance.HiScore)
			{
				GameData.GetInstance.HiScore = GameData.GetInstance.Score;
			}
		}
	}

	void NextButton()
	{
		//next stage, up to 30
		if(GameData.GetInstance.Stage < 30)
		{
			GameData.GetInstance.Stage++;
		}

		Application.LoadLevel("GameStage");
	}
}
