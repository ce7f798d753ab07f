/*
 * Startup scene setup: it forces landscape, keeps the screen awake and initializes game data when
 * Stage is zero. It hides the banner, and gomain shows an interstitial, then loads Main half a
 * second later.
 */
using UnityEngine;
using System.Collections;


public class Logo : MonoBehaviour 
{
	void Awake()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		//게임 데이터 초기화
		if(GameData.GetInstance.Stage == 0)
			GameData.GetInstance.InitData();
	}
	void Start () 
	{
		AdmobTest.GetInstance.Hide();
	}

	public void gomain()
	{
		print(GameData.GetInstance.COIN);
		AdmobTest.GetInstance.ShowInterstitialAd();
		StartCoroutine(GoMainMenu());
	}
	IEnumerator GoMainMenu()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel("Main");
	}
}
