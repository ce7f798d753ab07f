// Stand-in for the AdMob plug-in (Singleton, AndroidAdMobController and its types, AndroidNative,
// AndroidDialog): no ad network here. The controller keeps the settings it is given, makes banners
// that show and hide, loads a blank interstitial, and hands every event dispatched to it to its
// listeners; messages and dialogs are printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Singleton<T> where T : new()
{
	public static T instance = new T();
}

public enum GoogleGenger { Male }

public enum AndroidMonth { MARCH = 3 }

public enum GADBannerSize { SMART_BANNER }

public enum GADInAppResolution { RESOLUTION_SUCCESS }

public class CEvent
{
	public readonly object data;

	public CEvent(object data)
	{
		this.data = data;
	}
}

public class GoogleMobileAdBanner
{
	public int id;
	public bool IsVisible;

	public void Show()
	{
		IsVisible = true;
	}

	public void Hide()
	{
		IsVisible = false;
	}

	/// <summary>
	/// Refresh does nothing here, while on a device it requests a new ad.
	/// </summary>
	public void Refresh()
	{
	}
}

public class AndroidAdMobController
{
	public string bannersUnitId, interstisialsUnitId;
	public GoogleGenger gender;
	public DateTime birthday;
	public bool childDirected;
	public readonly List<string> keywords = new List<string>(), testDevices = new List<string>();
	public readonly Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
	public bool isInterstitialLoaded;
	public GADInAppResolution? inAppResolution;
	readonly List<KeyValuePair<string, Action<CEvent>>> listeners = new List<KeyValuePair<string, Action<CEvent>>>();
	int lastBannerId;

	public void Init(string adUnitId)
	{
		bannersUnitId = adUnitId;
	}

	public void SetInterstisialsUnitID(string adUnitId)
	{
		interstisialsUnitId = adUnitId;
	}

	public void SetGender(GoogleGenger gender)
	{
		this.gender = gender;
	}

	public void AddKeyword(string keyword)
	{
		keywords.Add(keyword);
	}

	public void SetBirthday(int year, AndroidMonth month, int day)
	{
		birthday = new DateTime(year, (int)month, day);
	}

	public void TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
	{
		childDirected = tagForChildDirectedTreatment;
	}

	public void AddTestDevice(string deviceId)
	{
		testDevices.Add(deviceId);
	}

	public void addEventListener(string eventName, Action listener)
	{
		addEventListener(eventName, e => listener());
	}

	public void addEventListener(string eventName, Action<CEvent> listener)
	{
		listeners.Add(new KeyValuePair<string, Action<CEvent>>(eventName, listener));
	}

	public void dispatch(string eventName, object data = null)
	{
		foreach (KeyValuePair<string, Action<CEvent>> listener in listeners.ToArray())
		{
			if (listener.Key == eventName)
			{
				listener.Value(new CEvent(data));
			}
		}
	}

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		GoogleMobileAdBanner banner = new GoogleMobileAdBanner { id = ++lastBannerId };
		banners[banner.id] = banner;
		return banner;
	}

	public void DestroyBanner(int id)
	{
		banners.Remove(id);
	}

	// Loads an interstitial and shows it.
	public void StartInterstitialAd()
	{
		LoadInterstitialAd();
		ShowInterstitialAd();
	}

	public void LoadInterstitialAd()
	{
		// The interstitial counts as loaded at once, and its loaded event fires inside this call.
		// The plug-in loads ads over the network and reports later.
		isInterstitialLoaded = true;
		dispatch("on_interstitial_ad_loaded");
	}

	public void ShowInterstitialAd()
	{
		if (isInterstitialLoaded)
		{
			isInterstitialLoaded = false;
			Console.WriteLine("[interstitial ad]");
			dispatch("on_interstitial_ad_opened");
		}
	}

	public void RecordInAppResolution(GADInAppResolution resolution)
	{
		inAppResolution = resolution;
	}
}

public static class AndroidNative
{
	public static void showMessage(string title, string message)
	{
		Console.WriteLine("[message] " + title + ": " + message);
	}
}

public class AndroidDialog
{
	public static AndroidDialog Create(string title, string message)
	{
		Console.WriteLine("[dialog] " + title + ": " + message);
		return new AndroidDialog();
	}
}
