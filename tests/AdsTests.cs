/*
 * Checks how the ad controller follows play from the Logo scene onward. Play.Start installs a
 * fresh AndroidAdMobController singleton. After Play.Do advances time, each case reads that
 * instance's banners and interstitial flag, and counts the ad and dialog lines in the console text
 * captured in Play.output.
 */
using System.Linq;
using FB;
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void BannerShowsOnMainOnlyAndTheInterstitialIsReloaded()
	{
		Play.Start("Logo");
		AndroidAdMobController ads = Singleton<AndroidAdMobController>.instance;
		Play.Do("wait 0.1");
		GoogleMobileAdBanner banner = ads.banners.Values.Single();
		Assert.False(banner.IsVisible);
		Assert.True(ads.isInterstitialLoaded);
		Play.Do("wait 4.6");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.True(banner.IsVisible);
		// Splitting leaves one more piece than there are matches, so subtracting one gives the
		// number of interstitial ads printed so far.
		Assert.Equal(2, Play.output.ToString().Split("[interstitial ad]").Length - 1);
		Assert.True(ads.isInterstitialLoaded);
		Play.Do("tap", "click Start", "wait 1.5");
		Assert.Equal("GameStage", Application.loadedLevelName);
		Assert.Empty(ads.banners);
		Play.Do("gui back", "wait 0.1");
		Assert.True(ads.banners.Values.Single().IsVisible);
	}

	[Fact]
	public void EscapeShowsTheLoadedAdThenTheQuitDialog()
	{
		Play.Start("Logo");
		AndroidAdMobController ads = Singleton<AndroidAdMobController>.instance;
		Play.Do("wait 0.1", "key Escape");
		// Escape shows the loaded interstitial at once, which clears the flag. The quit dialog
		// appears only between 0.5 and 0.6 s after the key, and by then another interstitial has
		// loaded.
		Assert.False(ads.isInterstitialLoaded);
		Assert.Equal(2, Play.output.ToString().Split("[interstitial ad]").Length - 1);
		Play.Do("wait 0.5");
		Assert.DoesNotContain("[dialog]", Play.output.ToString());
		Play.Do("wait 0.1");
		Assert.Contains("[dialog] 종료: 게임을 종료 하시겠습니까?", Play.output.ToString());
		Assert.True(ads.isInterstitialLoaded);
	}

	[Fact]
	public void InAppRequestFromTheAdShowsTheProductAndRecordsSuccess()
	{
		Play.Start("Logo");
		Play.Do("wait 0.1");
		Singleton<AndroidAdMobController>.instance.dispatch("on_ad_purchase_request", "coin_10");
		Assert.Contains("In App Request for product Id: coin_10 received", Play.output.ToString());
		Assert.Equal(GADInAppResolution.RESOLUTION_SUCCESS, Singleton<AndroidAdMobController>.instance.inAppResolution);
	}

	[Fact]
	public void IOSLoaderHandsTheSdkTheIOSFacebookComponent()
	{
		Play.Start("Logo");
		new GameObject("FacebookLoader").AddComponent<Facebook.IOSFacebookLoader>();
		Play.Do("wait 0.02");
		Assert.Same(Play.Get<IOSFacebook>("FacebookSdk"), FacebookSdk.facebook);
	}
}
