/*
 * Main-menu buttons. StartButton spends a coin and sets bClick. Update then hides and destroys the
 * ad, puts CoinMove on the spent heart icon, slides it to the start button and loads GameStage on
 * arrival. The shop and plus buttons open the popup.
 */
using UnityEngine;

public class NGUIBtnMgr : MonoBehaviour 
{
	public GameObject CoinMove;
	public GameObject[] coin;
	public GameObject overCoin;
	public GameObject button;
	public GameObject popup;

	bool bClick;

	bool coincheck;
	bool OneCount;

	float distance;


	void Start () 
	{
		bClick = false;

		CoinMove.SetActive(false);

		coincheck = true;
		OneCount = true;
	}


	void Update () 
	{
		//게임시작
		if(bClick)
		{
			AdmobTest.GetInstance.Hide();
			AdmobTest.GetInstance.DestroyAdmob();

			OneCount = false;

			// coincheck makes the placement happen on one frame only; later frames just keep
			// moving the sprite.
			if(GameData.GetInstance.COIN >= 0 && coincheck)
			{
				//특정 Heart 위치로 이동
				if(GameData.GetInstance.COIN < 5)
				{
					// COIN is already decremented here, so 4 hearts becoming 3 places the sprite
					// at coin[3], the heart just spent.
					CoinMove.transform.position 
					= coin[GameData.GetInstance.COIN].transform.position;
				}
				else
				{
					CoinMove.transform.position 
					= overCoin.transform.position;
				}

				coincheck = false;
			}

			CoinMove.SetActive(true);
			// Moves 5 units per second, and the scene loads once within 0.01 of the button.
			CoinMove.transform.position = Vector3.MoveTowards(CoinMove.transform.position, button.transform.position, Time.deltaTime * 5);

			//Start버튼위치와 Heart사이의 거리
			distance = Vector3.Distance(button.transform.position 
			                            , CoinMove.transform.position);
            
			//distance 값이 0.01보다 작을때
			if(distance < 0.01)
			{

				//Stage를 지우고 다시 로딩
				GameData.GetInstance.Score = 0;
				GameData.GetInstance.Stage = 1;

				Application.LoadLevel("GameStage");		
			}
		}
	}

	void StartButton()
	{
		//하트가 0이면
		if(GameData.GetInstance.COIN == 0)
		{
		}

		else if(OneCount)
		{
			// Update clears OneCount on the next frame, so later presses spend no further coins.
			bClick = true;
			
			GameData.GetInstance.COIN--;

			GameData.GetInstance.MyHeart = 5;

			MyCoin.SaveTimeNow();

			print("Start : " + GameData.GetInstance.COIN);
		}
	}

	void PopBackButton()
	{
		popup.SetActive(false);
		button.SetActive(true);
	}

	void CoinPlusButton()
	{
        OpenPopup();
	}
	void GoldPlusButton()
	{
        OpenPopup();
	}

    void ShopButton()
    {
        OpenPopup();
    }
    /// <summary>
    /// PopBackButton undoes both steps.
    /// </summary>
    void OpenPopup()
    {
        popup.SetActive(true);
        button.SetActive(false);
    }
}
