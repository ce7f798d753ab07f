/*
 * Runs the GameStage scene through Play for each test, picking a stage number before start. Each
 * test advances time and input with step strings, then checks the scenery, music, player tuning,
 * countdown UI and control rules.
 */
using UnityEngine;
using Xunit;
using static Play;

public class StageTests
{
	/// <summary>
	/// Each row pairs a stage with its expected background and ground heights, pipe speed, music,
	/// visible player object, start height and jump. Run speed is 3 in every row.
	/// </summary>
	[Theory]
	[InlineData(1, 0f, 0f, 2f, "pet_stage", "Pet", -1.8f, 3f)]
	[InlineData(2, -2.5f, 1.8f, 0f, "solo_stage", "PlayerSolo", -0.1f, 2.5f)]
	[InlineData(3, 0.7f, 16f, 0f, "ball_stage", "Playerball", -0.1f, 2.5f)]
	public void StageGroupSetsSceneryMusicAndPlayer(int stage, float bgY, float groundY, float pipeSpeed, string music, string shown, float startY, float jump)
	{
		Play.Start("GameStage", d => d.Stage = stage);
		Play.Do("wait 0.1");
		Assert.Equal(bgY, Play.At("Bg").y, 2);
		Assert.Equal(groundY, Play.At("Ground").y, 2);
		Assert.Equal(pipeSpeed, Play.Get<LocalMoveloop>("Pipe").f_MoveSpeed);
		Assert.Equal(music, Play.Music());
		Assert.True(Play.Find(shown).activeInHierarchy);
		Assert.Equal(startY, Play.At("Player").y, 2);
		Assert.Equal(new[] { 3f, jump }, new[] { Player().f_playerSpeed, Player().f_Jump });
	}

	[Fact]
	public void BackgroundTintFollowsTheStageAndDimsInFever()
	{
		Play.Start("GameStage", d => d.Stage = 4);
		Play.Do("wait 0.1");
		Assert.Equal(0.5f, Play.Get<SpriteRenderer>("Bg").color.b);
		Player().isFever = true;
		Play.Do("wait 0.02");
		Assert.Equal(0.3f, Play.Get<SpriteRenderer>("Bg").color.r);
	}

	[Fact]
	public void StagePast30PlaysAsStage30()
	{
		// A 370 finish meter and the ball_stage track are the results expected from stage 30.
		Play.Start("GameStage", d => d.Stage = 31);
		Play.Do("wait 0.1");
		Assert.Equal(370, Play.Get<GameManager>("GameManager").i_finishMeter);
		Assert.Equal("ball_stage", Play.Music());
	}

	[Fact]
	public void CountdownFadesInShowsTwoThenOneThenStarts()
	{
		Play.Start("GameStage");
		Play.Do("wait 0.1");
		Assert.NotNull(GameObject.Find("FadeInWhite(Clone)"));
		Assert.False(Play.Get<UISprite>("CountDown").enabled);
		// At 2 s the countdown shows Game_2 and at 2.6 s Game_1, with the start flag still false.
		// One more second passes the start, and by then the sprite is hidden and the fade-in
		// object is gone.
		Play.Do("wait 2");
		Assert.Equal("Game_2", Play.Get<UISprite>("CountDown").spriteName);
		Play.Do("wait 0.6");
		Assert.Equal("Game_1", Play.Get<UISprite>("CountDown").spriteName);
		Assert.False(Player().b_isGameStart);
		Play.Do("wait 1");
		Assert.True(Player().b_isGameStart);
		Assert.False(Play.Get<UISprite>("CountDown").enabled);
		Assert.Null(GameObject.Find("FadeInWhite(Clone)"));
	}

	[Fact]
	public void ControlsWorkOnlyAfterTheStartAndNotInTheAir()
	{
		Play.Start("GameStage");
		Play.Do("press Forward", "wait 0.1");
		Assert.Equal(0, Player().f_setSpeed);
		// Four seconds clears the countdown, so Forward now gives speed 3, where the earlier press
		// left it at 0.
		Play.Do("release Forward", "wait 4", "press Forward");
		Assert.Equal(PlayerCtr.playerState.FORWARDRUN, Player().e_playerState);
		Assert.Equal(3, Player().f_setSpeed);
		Play.Do("release Forward");
		Assert.Equal(PlayerCtr.playerState.STOP, Player().e_playerState);
		Player().Combo = 3;
		Play.Do("press Back");
		Assert.Equal(-3, Player().f_setSpeed);
		Assert.Equal(0, Player().Combo);
		// In the air Forward is ignored. After 1.3 s the player has landed near -1.8 and Forward
		// works again.
		Play.Do("release Back", "click Jump", "press Forward");
		Assert.Equal(PlayerCtr.playerState.JUMP, Player().e_playerState);
		Assert.Equal(0, Player().f_setSpeed);
		Assert.Equal("jump", Player().audio.lastOneShot.name);
		Assert.True(Play.At("Player").y > -1.6f);
		Play.Do("wait 1.3");
		Assert.True(Player().b_isGround);
		Assert.Equal(-1.8f, Play.At("Player").y, 1);
		Play.Do("press Forward");
		Assert.Equal(3, Player().f_setSpeed);
	}

	[Fact]
	public void SoloAndBallStagesBackUpAtHalfSpeed()
	{
		Play.Start("GameStage", d => d.Stage = 2);
		Play.Do("wait 4", "press Back");
		// -1.5 is half of the -3 back speed seen on the default stage.
		Assert.Equal(-1.5f, Player().f_setSpeed);
	}
}
