/*
 * Plays GameStage to its two endings. A death freezes the world, switches the music and shows
 * ContinuePopup. Continue then clears the map, takes its penalty and restarts play after a
 * countdown. Reaching the stage's finish meter clears the stage and shows the score board, whose
 * Next button advances the stage but stops at 30. GameManager and PlayerCtr are reached through
 * Play's Manager and Player helpers, which come in through using static.
 */
using UnityEngine;
using Xunit;
using static Play;

public class EndTests
{
	[Fact]
	public void DeadZoneKillsAndContinueClearsTheMapWithItsPenalties()
	{
		Play.Start("GameStage", d => { d.Stage = 4; d.Score = 150; });
		// With Forward held from the start of stage 4, the player is dead within five seconds. The
		// drum's position is sampled so that a later wait can show the world has stopped moving.
		Play.Do("wait 4", "press Forward", "wait 5");
		GameObject drum = GameObject.Find("Drum(Clone)");
		Vector3 at = drum.transform.position;
		Assert.True(Player().bisPlayerDie);
		Assert.Equal(0, StaticClass.f_timeStop);
		Assert.Equal("fail", Play.Music());
		Assert.True(Play.Find("ContinuePopup").activeSelf);
		Play.Do("wait 1");
		Assert.Equal(at, drum.transform.position);
		Play.Do("release Forward", "click Continue");
		// A destroyed object compares equal to null, so this shows that Continue removed the drum.
		Assert.True(drum == null);
		Assert.False(Player().bisPlayerDie);
		// Continue's penalty, traced from 150 points and five hearts: 100 points and one heart are
		// taken, leaving 50 and 4.
		Assert.Equal(50, Play.data.Score);
		Assert.Equal(4, Play.data.MyHeart);
		Assert.Equal("pet_stage", Play.Music());
		Assert.False(Play.Find("ContinuePopup").activeSelf);
		Assert.False(CountDown.GetStart());
		Play.Do("wait 2");
		Assert.True(CountDown.GetStart());
		Assert.NotNull(GameObject.Find("Drum(Clone)"));
	}

	[Fact]
	public void ContinueDoesNothingUnlessDeadAndKeepsMeterAndScoreAtZero()
	{
		Play.Start("GameStage", d => { d.Stage = 3; d.Score = 30; });
		Play.Do("wait 4");
		Manager().meter = 50;
		// Continue(false) changes nothing. Continue(true) takes 20 off the meter, 100 off the
		// score and one heart, and neither value goes below zero: meter 50 → 30, score 30 → 0
		// rather than -70, and later meter 10 → 0 rather than -10.
		Manager().Continue(false);
		Assert.Equal(new[] { 50, 30, 5 }, new[] { Manager().meter, Play.data.Score, Play.data.MyHeart });
		Manager().Continue(true);
		Assert.Equal(new[] { 30, 0, 4 }, new[] { Manager().meter, Play.data.Score, Play.data.MyHeart });
		Manager().meter = 10;
		Manager().Continue(true);
		Assert.Equal(0, Manager().meter);
	}

	[Fact]
	public void GoalScrollsInThePlayerWalksOnAndTheStageClearsWithItsBoard()
	{
		Play.Start("GameStage", d => { d.Stage = 4; d.Score = 300; d.HiScore = 200; });
		// With playerTriggerDie off nothing kills the player, so the 83-second walk reaches the
		// finish.
		Manager().playerTriggerDie = false;
		Play.Do("wait 4", "press Forward", "wait 83");
		Assert.Equal(110, Manager().meter);
		// The meter is printed every 10 meters, from 0 up to the finish at 110. Carriage returns
		// are stripped so the match works with either newline style.
		Assert.Contains("0\n10\n20\n30\n40\n50\n60\n70\n80\n90\n100\n110\n", Play.output.ToString().Replace("\r", ""));
		Assert.True(Player().b_Goal);
		Assert.True(Play.At("Player").x > -5);
		Assert.True(Player().StageClear);
		Assert.Equal("clear", Play.Music());
		Play.Do("wait 3");
		Assert.NotNull(GameObject.Find("StageClear(Clone)"));
		Assert.True(Play.Find("ScoreBoard").activeSelf);
		// The score of 300 beats the saved 200, so it becomes the new HiScore and the label shows
		// it.
		Assert.Equal(300, Play.data.HiScore);
		Assert.Equal("HISCORE : 300", Play.Get<UILabel>("HiScore").text);
		Play.Do("click Next", "wait 0.02");
		// Next moves stage 4 on to 5, whose finish meter is 120 against the 110 reached here.
		Assert.Equal(5, Play.data.Stage);
		Assert.Equal(120, Manager().i_finishMeter);
	}

	[Fact]
	public void BallStageGoalClearsTheStageWithThePlayerAlive()
	{
		Play.Start("GameStage", d => d.Stage = 3);
		Play.Do("wait 4");
		Manager().meter = Manager().i_finishMeter;
		Play.Do("wait 0.02");
		Object.Destroy(GameObject.Find("Ball(Clone)"));
		Play.Do("press Forward", "wait 12");
		Assert.True(Player().StageClear);
		Assert.False(Player().bisPlayerDie);
		Assert.Equal("clear", Play.Music());
		Assert.True(Play.Find("ScoreBoard").activeSelf);
	}

	[Fact]
	public void DeathWithinTheSecondAfterTheGoalCancelsTheClear()
	{
		Play.Start("GameStage");
		Play.Do("wait 4");
		// The goal is placed on the player, and half a second later a drum goes under the player;
		// a death this soon after the goal leaves StageClear false.
		Object.Instantiate(Manager().GoalObj, Play.At("Player"), Quaternion.identity);
		Play.Do("wait 0.5");
		Object.Instantiate(Manager().DrumObj, Play.At("Player") + new Vector3(0, -0.4f), Quaternion.identity);
		Play.Do("wait 1");
		Assert.True(Player().bisPlayerDie);
		Assert.False(Player().StageClear);
	}

	[Fact]
	public void BoardKeepsAHigherHiScoreAndNextStopsAtStage30()
	{
		Play.Start("GameStage", d => { d.Stage = 30; d.Score = 50; d.HiScore = 300; });
		Play.Do("wait 4");
		// Forcing canScoreBoard shows the board without playing. A score of 50 leaves the HiScore
		// of 300 alone, and at stage 30 Next keeps the stage and reloads GameStage.
		Manager().canScoreBoard = true;
		Play.Do("wait 0.02");
		Assert.Equal(300, Play.data.HiScore);
		Play.Do("click Next");
		Assert.Equal(30, Play.data.Stage);
		Assert.Equal("GameStage", Application.loadedLevelName);
	}

	[Fact]
	public void BackButtonReturnsToMain()
	{
		Play.Start("GameStage");
		Play.Do("wait 1", "gui back");
		Assert.Equal("Main", Application.loadedLevelName);
	}
}
