using UnityEngine;

/// <summary>
/// Recharges COIN toward 5, one coin per 1800-second countdown. Start credits any time that passed
/// while the game was closed.
/// </summary>
public class MyCoin : MonoBehaviour 
{

	public GameObject[] Coin;
	public GameObject OverHeart, HeartTime, pluse;

	int ActiveheartNum, PassiveHeartNum;
	int min1,sec1,min10,sec10;

	int RechargeTimeSec;

	private long YearSec;
	private bool checkHeartFlag, checkTimeFlag;

	//하트 아이콘 이미지
	string Passive = "CoinGray";
	string Active = "CoinRed";


	void Awake () 
	{

	}


	void Start () 
	{
		//게임을 종료하게 되는 시간~현재 까지의 지난시간을
		//체크하기 위해서 설정되는 변수들

		//1년
		YearSec = 31536000;

		//하트를 생성하는데 걸리는 시간
		RechargeTimeSec = 1800;

		//하트체크 관련 플래그들
		checkHeartFlag = true;
		checkTimeFlag = false;

		print(GameData.GetInstance.COIN);
		

		// Offline credit: 4000 seconds away adds 4000 / 1800 = 2 coins and takes the 400-second
		// remainder off the countdown.
		if(GameData.GetInstance.COIN <= 5)
		{
			//0개 일때 하트 생성 시간 계산
			if(GameData.GetInstance.TimeCountDown < RechargeTimeSec)
			{
				//WhatTimeNow는 현재 시간, LoadLastTime()은 저장된 마지막 시간

				//두개의 시간차를 다구해서 현재 시간에서 게임 중단시간
				//까지의 차이를 뺸 값이 게임하지 않은 시간

				int passedSec = (int)(WhatTimeNow() - LoadLastTime());

		
				//나누어서 나눈 몫이 증가되어야 할 하트 갯수
				GameData.GetInstance.COIN += passedSec / RechargeTimeSec;

				//몫이 5가 넘어가게 생성 됐다면 
				//COIN을 5로 고정시키고 default Time으로 설저
				if(GameData.GetInstance.COIN >= 5)
				{
					GameData.GetInstance.COIN = 5;	
					GameData.GetInstance.TimeCountDown = RechargeTimeSec;	
				}

				//몫이 음수 일때
				else if(GameData.GetInstance.COIN < 0)
				{
					// If the current time reads earlier than the saved one, passedSec is negative
					// and can push COIN below zero. COIN is then set to 5.
					GameData.GetInstance.COIN = 5;
				}

				else
				{
					//COIN이 5가 넘지 않을때
					//나머지를 default Time에 삭감함
					GameData.GetInstance.TimeCountDown -= passedSec % RechargeTimeSec;

					//중간에 나머지가 음수 일때 로직
					//횟수에 따라 나머지가 음수가 나올 수 있기 때문에
					//default Time - 음수 값을 더해줌 (증가되는 효과)
					if(GameData.GetInstance.TimeCountDown < 0)
					{
						// Wraps the countdown: 300 left minus a 400 remainder gives -100, which
						// becomes 1700.
						GameData.GetInstance.TimeCountDown += RechargeTimeSec;
					}
				}



				//시간체크 사작
				InvokeRepeating("CountDown",0,1);
			}
			
		}

		//5개 이상일 경우
		else
		{
			//하트 생성 시간 초기화
			GameData.GetInstance.TimeCountDown = RechargeTimeSec;
		}

		print(GameData.GetInstance.COIN);
	}

	void Update () 
	{
		//하트가 5개 이하 일때
		if(GameData.GetInstance.COIN < 5)
		{
			checkHeartFlag = false;
		}
		else
		{
			checkHeartFlag = true;
		}

		//시간체크가 시작된 상태라면
		if(GameData.GetInstance.TimeCountDown < RechargeTimeSec)
		{
			checkTimeFlag = true;
		}
		else
		{
			checkTimeFlag = false;
		}

		// checkTimeFlag is recomputed from TimeCountDown every frame. The timer therefore restarts
		// only when the countdown is back at the full 1800.
		if(checkHeartFlag == false)
		{
			if(checkTimeFlag == false)
			{
				checkTimeFlag = true;

				//기본 재생성 시간 초기화
				GameData.GetInstance.TimeCountDown = RechargeTimeSec;
				SaveTimeNow();

				//시간체크 사작
				InvokeRepeating("CountDown",0,1);
			}


		}
		else if(checkHeartFlag == true)
		{
			CancelInvoke("CountDown");
		}


		DrawHeart();

	}

	void DrawHeart()
	{
		//gameover Heart UI관리
		if(GameData.GetInstance.COIN <= 5)
		{
			OverHeart.SetActive(false);

			//하트가 5개 이하 일때 (활성/비활성 하트)를 결정하여 뿌려줌
            ActiveheartNum = GameData.GetInstance.COIN;
            // Coin needs at least 5 entries. With COIN at 3, slots 0-2 turn red and slots 4 and 3
            // turn gray.
            for (int i = 0; i < ActiveheartNum; i++)
            {
                Coin[i].GetComponent<UISprite>().enabled = true;
				Coin[i].GetComponent<UISprite>().spriteName = Active;
            }

			PassiveHeartNum = 5 - ActiveheartNum;
			for(int i=0; i<PassiveHeartNum; i++)
			{
                Coin[4-i].GetComponent<UISprite>().enabled = true;
				Coin[4-i].GetComponent<UISprite>().spriteName = Passive;
			}
		}

		//하트가 5개 일때
		else
		{
			//5개 이상일때
			OverHeart.SetActive(true);
			OverHeart.GetComponent<UISprite>().spriteName = Active;
            OverHeart.GetComponent<UIButtonScale>().enabled = true;
			OverHeart.GetComponentInChildren<UILabel>().text = "X " + GameData.GetInstance.COIN;

            for (int i = 0; i < 5; i++)
            {
                Coin[i].GetComponent<UISprite>().enabled = false;
            }
		}

		//하트가 5개 일때 타이머도 숨김
		if(GameData.GetInstance.COIN >= 5)
		{	
			HeartTime.GetComponent<UILabel>().enabled = false;
		}
	}

	/// <summary>
	/// Both timestamps use the same formula with 365-day years (31536000 = 365 × 86400), so their
	/// difference is the number of seconds elapsed.
	/// </summary>
	long LoadLastTime()
	{
		//저장된 데이터의 년,월,일,시,분,초
		long year = GameData.GetInstance.LastYear * YearSec;
		long month = DaysBeforeMonth(1) * 86400;
		long day = GameData.GetInstance.LastDay * 86400;
		long hour = GameData.GetInstance.LastHour * 3600;
		long min = GameData.GetInstance.LastMin * 60;
		long sec = GameData.GetInstance.LastSec;
		
		return year+month+day+hour+min+sec;
	}

	long WhatTimeNow()
	{
		//현재 년,월,일,시,분,초
		long year = System.DateTime.Now.Year * YearSec;
		long month = DaysBeforeMonth(0) * 86400;
		long day = System.DateTime.Now.Day * 86400;
		long hour = System.DateTime.Now.Hour * 3600;
		long min = System.DateTime.Now.Minute * 60;
		long sec = System.DateTime.Now.Second;
		
		return year+month+day+hour+min+sec;
	}

	/// <summary>
	/// A value of 1 reads the saved month, and anything else reads the current month. Returns the
	/// days before that month in a 365-day year, so March gives 59.
	/// </summary>
	int DaysBeforeMonth(int saved)
	{
		int month;
			
		if(saved == 1)
		{
			month = GameData.GetInstance.LastMonth;
		}
		else
		{
			month = System.DateTime.Now.Month;
		}
		
		int days;
		
		switch(month)
		{
		case 1:
			days = 0;
			break;
		case 2:
			days = 31;
			break;
		case 3:
			days = 59;
			break;
		case 4:
			days = 90;
			break;
		case 5:
			days = 120;
			break;
		case 6:
			days = 151;
			break;
		case 7:
			days = 181;
			break;
		case 8:
			days = 212;
			break;
		case 9:
			days = 243;
			break;
		case 10:
			days = 273;
			break;
		case 11:
			days = 304;
			break;
		case 12:
			days = 334;
			break;
		default:
			days = 0;
			break;		
		}
		
		return days;
	}

	public static void SaveTimeNow()
	{
		GameData.GetInstance.LastYear = System.DateTime.Now.Year;
		GameData.GetInstance.LastMonth = System.DateTime.Now.Month;
		GameData.GetInstance.LastDay = System.DateTime.Now.Day;
		GameData.GetInstance.LastHour = System.DateTime.Now.Hour;
		GameData.GetInstance.LastMin = System.DateTime.Now.Minute;
		GameData.GetInstance.LastSec = System.DateTime.Now.Second;
	}
	
	void CountDown()
	{
		GameData.GetInstance.TimeCountDown --;

		// Splits the seconds into mm:ss digits. 754 gives 1, 2, 3, 4 and is shown as "12:34".
		min10 = GameData.GetInstance.TimeCountDown/60/10;
		sec10 = GameData.GetInstance.TimeCountDown%60/10;
		
		min1 = GameData.GetInstance.TimeCountDown/60 - min10*10;
		sec1 = GameData.GetInstance.TimeCountDown%60 - sec10*10;
		
		HeartTime.GetComponent<UILabel>().text = min10.ToString() +
										min1.ToString() + ":" + sec10.ToString() +
										sec1.ToString();

		//해당 시간이 다되면
		if(GameData.GetInstance.TimeCountDown <= 0)
		{
			//하트 갯수 증가
			GameData.GetInstance.COIN ++;

			//생성시간 초기화
			GameData.GetInstance.TimeCountDown = RechargeTimeSec;

			// Resetting to 1800 lets Update start the next cycle, with a newly saved time, while
			// COIN stays below 5.
			checkHeartFlag = true;
			//타이머 종료
			CancelInvoke("CountDown");
		}
	}

}
