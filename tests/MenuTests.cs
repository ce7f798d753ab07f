/*
 * Drives the Logo and Main scenes through first launch, the menu and the shop. Values are seeded
 * through Play.Start's setup, including a past close time written by Closed. Each case then
 * advances time with Play.Do and reads the saved GameData and the menu's sprites and labels.
 * Purchases and grants arrive as messages to the payResult object, standing in for the platform
 * bridge, whose outgoing calls show up as "[java]" lines in Play.output.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void FirstRunSavesStartingDataAndLogoFadesIntoMain()
	{
		Play.Start("Logo");
		// Play.Start skips InitData for Logo, so these defaults come from the scene's own first
		// run against the emptied prefs file.
		Assert.Equal(new[] { 5, 5, 1, 0, 0 }, new[] { Play.data.COIN, Play.data.MyHeart, Play.data.Stage, Play.data.Score, Play.data.HiScore });
		Play.Do("wait 2.1");
		// White has faded out by 2.1 s and Logo by 4.2 s, yet the level only switches to Main in
		// the following half second.
		Assert.Equal(0, Play.Get<UISprite>("White").alpha, 2);
		Play.Do("wait 2.1");
		Assert.Equal(0, Play.Get<UISprite>("Logo").alpha, 2);
		Assert.Equal("Logo", Application.loadedLevelName);
		Play.Do("wait 0.5");
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void LaterRunKeepsTheSavedData()
	{
		Play.Start("Logo", d => { d.Stage = 4; d.COIN = 2; });
		Assert.Equal(2, Play.data.COIN);
		Assert.Equal(4, Play.data.Stage);
	}

	[Fact]
	public void TapLabelBlinksAndATapOpensTheMenuAndMovesTheTitle()
	{
		Play.Start("Main");
		Play.Do("wait 0.5");
		// Checked to one decimal, Tap blinks from transparent at 0.5 s to opaque at 1 s.
		Assert.Equal(0, Play.Get<UISprite>("Tap").alpha, 1);
		Play.Do("wait 0.5");
		Assert.Equal(1, Play.Get<UISprite>("Tap").alpha, 1);
		Play.Do("tap", "wait 0.3");
		// A tap swaps the cover sprite, hides Tap and Subtitle, shows Menu, and moves Title to y
		// 1.5 at scale 0.8 within 0.3 s.
		Assert.Equal("main", Play.Get<UISprite>("Cover").spriteName);
		Assert.False(Play.Find("Tap").activeSelf);
		Assert.True(Play.Find("Menu").activeSelf);
		Assert.False(Play.Find("Subtitle").activeSelf);
		Assert.Equal(1.5f, Play.At("Title").y, 2);
		Assert.Equal(0.8f, Play.Find("Title").transform.localScale.x, 2);
	}

	static string[] Coins()
	{
		// A disabled coin sprite reads "-", so five dashes mean the whole coin row is hidden.
		return Enumerable.Range(1, 5).Select(i => Play.Get<UISprite>("Coin" + i)).Select(s => s.enabled ? s.spriteName : "-").ToArray();
	}

	[Fact]
	public void CoinsShowRedAndGreyUnderFiveAndACountAboveFive()
	{
		Play.Start("Main", d => { d.COIN = 3; d.TimeCountDown = 1800; });
		Play.Do("wait 0.1");
		// Below five coins there is one red sprite per coin and grey for the rest, so 3 gives
		// three red and two grey. Above five the row is hidden, OverCoinLabel shows the count, and
		// the refill timer label is turned off.
		Assert.Equal(new[] { "CoinRed", "CoinRed", "CoinRed", "CoinGray", "CoinGray" }, Coins());
		Assert.False(Play.Find("OverCoin").activeSelf);
		Play.data.COIN = 7;
		Play.Do("wait 0.1");
		Assert.Equal(new[] { "-", "-", "-", "-", "-" }, Coins());
		Assert.Equal("X 7", Play.Get<UILabel>("OverCoinLabel").text);
		Assert.False(Play.Get<UILabel>("CoinTime").enabled);
	}

	[Fact]
	public void TimerUnderFiveCountsDownEachSecondAndAddsACoinAtZero()
	{
		Play.Start("Main", d => { d.COIN = 3; d.TimeCountDown = 1800; });
		Play.Do("wait 0.1");
		// A countdown of 1800 s reads 29:59 within the first tenth of a second and 29:58 one
		// second later.
		Assert.Equal("29:59", Play.Get<UILabel>("CoinTime").text);
		Play.Do("wait 1");
		Assert.Equal("29:58", Play.Get<UILabel>("CoinTime").text);
		Play.data.TimeCountDown = 2;
		// With two seconds left the timer runs out, COIN goes from 3 to 4, and the timer restarts
		// at 1800, shown again as 29:59.
		Play.Do("wait 2");
		Assert.Equal(4, Play.data.COIN);
		Assert.Equal("29:59", Play.Get<UILabel>("CoinTime").text);
	}

	static void Closed(GameData d, int seconds)
	{
		// Stores the moment the given number of seconds ago as separate year-to-second fields, the
		// form in which the Last* values are saved.
		DateTime last = DateTime.Now.AddSeconds(-seconds);
		d.LastYear = last.Year;
		d.LastMonth = last.Month;
		d.LastDay = last.Day;
		d.LastHour = last.Hour;
		d.LastMin = last.Minute;
		d.LastSec = last.Second;
	}

	[Fact]
	public void TimePassedWhileClosedIsCreditedWhenMainOpens()
	{
		// Traced: 3700 s closed pays off the 1000 s left (coin 2) and one full 1800 s period (coin
		// 3). That leaves 900 s into the next period, so about 900 s remain; the range allows for
		// the first tick and for whole-second rounding.
		Play.Start("Main", d => { d.COIN = 1; d.TimeCountDown = 1000; Closed(d, 3700); });
		Play.Do("wait 0.02");
		Assert.Equal(3, Play.data.COIN);
		Assert.InRange(Play.data.TimeCountDown, 897, 899);
	}

	[Fact]
	public void CreditPastFiveStopsAtFiveWithAFullTimer()
	{
		// 7200 s would earn more than three coins, but the credit stops at five and the timer is
		// left full at 1800.
		Play.Start("Main", d => { d.COIN = 2; d.TimeCountDown = 1000; Closed(d, 4 * 1800); });
		Play.Do("wait 0.02");
		Assert.Equal(5, Play.data.COIN);
		Assert.Equal(1800, Play.data.TimeCountDown);
	}

	[Fact]
	public void GoldLabelShowsTheSavedGold()
	{
		Play.Start("Main", d => d.Gold = 120);
		Play.Do("wait 0.02");
		Assert.Equal("120", Play.Get<UILabel>("GoldLabel").text);
	}

	[Fact]
	public void StartSpendsACoinRefillsHeartsFliesTheCoinAndLoadsTheStage()
	{
		Play.Start("Main", d => { d.MyHeart = 1; d.Score = 40; d.Stage = 4; });
		Play.Do("tap", "press Start");
		// Pressing Start spends one of the five default coins and refills the hearts from 1 to 5
		// at once. The flying coin starts on Coin5, the coin spent, and moves toward the Start
		// button after release.
		Assert.Equal(4, Play.data.COIN);
		Assert.Equal(5, Play.data.MyHeart);
		Assert.True(Vector3.Distance(Play.At("Coin5"), Play.At("CoinMove")) < 0.11f);
		Play.Do("release Start", "wait 0.3");
		Assert.Equal(4, Play.data.COIN);
		Assert.True(Vector3.Distance(Play.At("Start"), Play.At("CoinMove")) < 3.2f);
		Play.Do("wait 1");
		Assert.Equal("GameStage", Application.loadedLevelName);
		// Starting from Main resets Score to 0 and Stage to 1, even though stage 4 was saved.
		Assert.Equal(0, Play.data.Score);
		Assert.Equal(1, Play.data.Stage);
	}

	[Fact]
	public void StartWithNoCoinDoesNothing()
	{
		Play.Start("Main", d => { d.COIN = 0; d.TimeCountDown = 1800; });
		Play.Do("tap", "click Start", "wait 2");
		Assert.Equal(0, Play.data.COIN);
		Assert.False(Play.Find("CoinMove").activeSelf);
		Assert.Equal("Main", Application.loadedLevelName);
	}

	[Fact]
	public void SixthCoinSpentFliesFromTheCountAboveFive()
	{
		Play.Start("Main", d => d.COIN = 6);
		Play.Do("tap", "click Start");
		// With six coins the row is hidden, so the spent coin flies from OverCoin instead.
		Assert.True(Vector3.Distance(Play.At("OverCoin"), Play.At("CoinMove")) < 0.21f);
		Play.Do("wait 2");
		Assert.Equal("GameStage", Application.loadedLevelName);
	}

	[Fact]
	public void ShopButtonsOpenThePopupAndBackClosesIt()
	{
		Play.Start("Main");
		Play.Do("tap");
		// CoinPlus, GoldPlus and Shop all open the same Popup and hide Start; PopBack undoes both
		// each time.
		foreach (string button in new[] { "CoinPlus", "GoldPlus", "Shop" })
		{
			Play.Do("click " + button);
			Assert.True(Play.Find("Popup").activeSelf);
			Assert.False(Play.Find("Start").activeSelf);
			Play.Do("click PopBack");
			Assert.False(Play.Find("Popup").activeSelf);
			Assert.True(Play.Find("Start").activeSelf);
		}
	}

	[Fact]
	public void PurchaseAsksTheStoreAndOnlyAPaidAnswerAddsItsCoinsOnce()
	{
		Play.Start("Main");
		Play.Do("tap", "click Shop", "click Buy30", "wait 0.1");
		Assert.Contains("[java] Purchase coin_30", Play.output.ToString());
		// The purchase goes out as a "[java]" line and the payResult component keeps the item
		// "30". Coins stay at 5 until payResult receives "1", which adds the 30.
		Assert.Equal("30", Play.Get<PayResult>("payResult").item);
		Assert.Equal(5, Play.data.COIN);
		Play.Find("payResult").SendMessage("payResult", "1");
		Play.Do("wait 0.1");
		Assert.Equal(35, Play.data.COIN);
	}

	[Fact]
	public void BridgeGrantsFreeButtonAsksAndKeyLAddsFive()
	{
		Play.Start("Main");
		// GetCoin and GetGold take their amounts as strings: 5 + 3 gives 8 coins, and 40 gold. Key
		// L then adds five, taking 8 to 13.
		Play.Find("payResult").SendMessage("GetCoin", "3");
		Play.Find("payResult").SendMessage("GetGold", "40");
		Assert.Equal(8, Play.data.COIN);
		Assert.Equal(40, Play.data.Gold);
		Play.Do("tap", "click Shop", "click Free");
		Assert.Contains("[java] FreeCoin", Play.output.ToString());
		Play.Do("key L");
		Assert.Equal(13, Play.data.COIN);
	}
}
