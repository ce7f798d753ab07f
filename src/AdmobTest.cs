/*
 * Drives Android AdMob ads through one persistent component. Awake sets up the shared
 * AndroidAdMobController with unit IDs, targeting and event listeners. Start then creates a bottom
 * smart banner and begins interstitial loading, so Awake must run first. Update shows or hides the
 * banner by scene name, and keeps requesting interstitial loads while IsInterstisialsAdReady is
 * false. The controller's loaded event sets that flag and its opened event clears it.
 */
using UnityEngine;
using System.Collections;

public class AdmobTest : MonoBehaviour 
{
	GoogleMobileAdBanner banner;
	/// <summary>
	/// True only between an interstitial loaded event and the next opened event; Update reads it
	/// every frame.
	/// </summary>
	private bool IsInterstisialsAdReady = false;
	
	public string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
	public string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	
	private static AdmobTest instance = null;
	
	/// <summary>
	/// Lazily adds this component to a new GameObject if none exists; adding it runs Awake, which
	/// also assigns instance, so later calls return the same object.
	/// </summary>
	public static AdmobTest GetInstance 
	{
		get 
		{
			if(instance == null)
			{
				instance = new GameObject("AdmobTest").AddComponent<AdmobTest>();
			}
			return instance;
		}
	} 
	
	void Awake()
	{
		// Assigns instance here as well, so a component placed in a scene becomes the static
		// reference even when GetInstance was never called.
		instance = this;
		DontDestroyOnLoad(gameObject);
		
		Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
		
		Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
		
		Singleton<AndroidAdMobController>.instance.SetGender(GoogleGenger.Male);
		Singleton<AndroidAdMobController>.instance.AddKeyword("game");
		Singleton<AndroidAdMobController>.instance.SetBirthday(1989, AndroidMonth.MARCH, 18);
		Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(false);
		Singleton<AndroidAdMobController>.instance.AddTestDevice("YOUR_TEST_DEVICE_ID");
		
		Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_loaded", OnInterstisialsLoaded);
		Singleton<AndroidAdMobController>.instance.addEventListener("on_interstitial_ad_opened", OnInterstisialsOpen);
		
		Singleton<AndroidAdMobController>.instance.addEventListener("on_ad_purchase_request", OnInAppRequest);
	}

	void Start () 
	{
		banner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter , GADBannerSize.SMART_BANNER);
		
		StartInterstitialAd();
		LoadInterstitialAd();
	}
	
	#region Interstitial ad methods
	
	public void StartInterstitialAd()
	{
		Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
	}
	
	public void LoadInterstitialAd()
	{
		Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
	}
	
	public void ShowInterstitialAd()
	{
		Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
	}
	
	#endregion
	
	#region Banner Methods
	
	public void CreateSmartBanner() 
	{
		if (banner != null)
		{
			DestroyAdmob();
			banner = null;
		}
	}
	
	public void CreateBanner()
	{
		if (banner != null)
		{
			DestroyAdmob();
			banner = null;
		}
		
		banner = Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.LowerCenter , GADBannerSize.SMART_BANNER);
	}
	
	public void Hide()
	{
		if (banner != null)
		{
			banner.Hide();
		}
	}

	public void Show()
	{
		if (banner != null)
		{
			banner.Show();
		}
	}
	
	public void Refresh()
	{
		if (banner != null)
		{
			banner.Refresh();
		}
	}
	
	public void DestroyAdmob()
	{
		if (banner != null)
		{
			// The controller is handed the banner's id; clearing the field makes Show, Hide and
			// Refresh do nothing and lets OnLevelWasLoaded build a new banner.
			Singleton<AndroidAdMobController>.instance.DestroyBanner(banner.id);
			banner = null;
		}
	}
	#endregion
	
	#region Interstisial ad events
	
	private void OnInterstisialsLoaded() 
	{
		IsInterstisialsAdReady = true;
	}
	
	private void OnInterstisialsOpen() 
	{
		IsInterstisialsAdReady = false;
	}

	#endregion
	
	#region In-app request events
	
	private void OnInAppRequest(CEvent e) 
	{
		string productId = (string) e.data;
		AndroidNative.showMessage("In App Request", "In App Request for product Id: " + productId + " received");
		// Records a success resolution with the controller after the message for the requested
		// product id is shown.
		Singleton<AndroidAdMobController>.instance.RecordInAppResolution(GADInAppResolution.RESOLUTION_SUCCESS);
	}
	#endregion
	
	// A banner destroyed for a game is made again when Main opens.
	void OnLevelWasLoaded(int level)
	{
		if(banner == null && Application.loadedLevelName == "Main")
		{
			CreateBanner();
		}
	}

	void Update() 
	{
		if( Application.loadedLevelName == "Logo")
		{
			Hide();
		}
		else if( Application.loadedLevelName == "Main")
		{
			Show();
		}
		
		if( Application.loadedLevelName == "GameStage")
		{
			Hide();
		}

		// Until the loaded event sets the flag, a load is requested again on every frame.
		if(!IsInterstisialsAdReady)
		{
			LoadInterstitialAd();
		}
		
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			if(IsInterstisialsAdReady)
			{
				ShowInterstitialAd();
			}
			
			// The dialog coroutine starts whether or not an interstitial was shown.
			StartCoroutine( CreatePopUp() );
		}
	}
	
	IEnumerator CreatePopUp()
	{
		// The dialog appears 0.6 seconds after Escape rather than in the same frame.
		yield return new WaitForSeconds(0.6f);
		AndroidDialog.Create("종료", "게임을 종료 하시겠습니까?");
		yield return null;
	}
}
