/*
 * Plays GameStage at chosen stages and checks how the world scrolls, what each stage spawns, and
 * what happens when the player meets pickups, enemies and balls. Every case first waits about four
 * seconds and then drives Forward, Back and Jump through Play.Do, or moves objects by hand. It
 * then reads positions, counters, sprites and the music. Immortal lets a run go on long enough to
 * watch objects wrap or leave, and Touch makes one contact at a chosen moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PlayTests
{
	// A stage whose player dies of nothing, to watch the world go by.
	static void Immortal(int stage)
	{
		Play.Start("GameStage", d => d.Stage = stage);
		Manager().playerTriggerDie = false;
	}

	[Fact]
	public void ForwardScrollsTheWorldLoopsWrapOthersGoBallsSpin()
	{
		Immortal(3);
		Play.Do("wait 4");
		GameObject marker = GameObject.Find("MeterPanel(Clone)");
		Transform ball = GameObject.Find("Ball(Clone)").transform.GetChild(0);
		float tileX = Play.At("GroundTile0").x, ballAngle = ball.localEulerAngles.z;
		Play.Do("press Forward", "wait 1");
		// One second of Forward shifts the ground tile 3 units left and turns the ball's child 255
		// degrees.
		Assert.Equal(tileX - 3, Play.At("GroundTile0").x, 1);
		Assert.Equal(ballAngle + 255, ball.localEulerAngles.z, 0);
		Assert.Equal(-153, Play.Find("rotateball").transform.localEulerAngles.z, 0);
		Play.Do("wait 11");
		// After 12 s the meter marker has scrolled off and been destroyed. After 34 s GroundTile0
		// is back between 0 and 100, so looping pieces wrap instead of leaving.
		Assert.True(marker == null);
		Play.Do("wait 22");
		Assert.InRange(Play.At("GroundTile0").x, 0, 100);
	}

	[Theory]
	[InlineData(1, "Ring", "Drum")]
	[InlineData(2, "Enemy", "MutantEnemy", "Gold")]
	[InlineData(3, "Gold", "Ball")]
	public void EachGroupSpawnsItsOwnObstaclesAndMarkers(int stage, params string[] obstacles)
	{
		Play.Start("GameStage", d => d.Stage = stage);
		Play.Do("wait 4");
		string[] spawned = { "Ring", "Drum", "Enemy", "MutantEnemy", "Gold", "Ball" };
		// Where keeps the order of spawned, so each InlineData list must name its obstacles in
		// that order and match exactly, with none extra.
		Assert.Equal(obstacles, spawned.Where(o => GameObject.Find(o + "(Clone)") != null));
		Assert.NotNull(GameObject.Find("MeterPanel(Clone)"));
		Assert.Equal(0, Manager().meter);
	}

	[Theory]
	[InlineData(7, 3)]
	[InlineData(16, 5)]
	public void SetObjLaysOutMoreObstaclesByStage(int stage, int count)
	{
		Play.Start("GameStage", d => d.Stage = stage);
		Play.Do("wait 4.1");
		Transform ring = GameObject.Find("Ring(Clone)").transform;
		Assert.Equal(count, ring.childCount);
		// Traced spacing: stage 7 lays out 3 rings, so neighbours sit about 30/3 = 10 apart (7 to
		// 13). Stage 16 lays out 5, about 6 apart (3 to 9).
		Assert.InRange(ring.GetChild(1).localPosition.x - ring.GetChild(0).localPosition.x, 30f / count - 3, 30f / count + 3);
	}

	// Puts a copy of one of the stage's prefabs on the player, once SetObj has laid it out.
	static void Touch(GameObject prefab)
	{
		GameObject copy = (GameObject)Object.Instantiate(prefab, new Vector3(40, 0), Quaternion.identity);
		// One short wait lets the copy lay itself out. Subtracting child 0's local offset then
		// puts that child, not the root, on the player, and the half second after gives the
		// contact time to register.
		Play.Do("wait 0.02");
		copy.transform.position = Play.At("Player") - copy.transform.GetChild(0).localPosition;
		Play.Do("wait 0.5");
	}

	[Fact]
	public void PointsBuildTheComboTheTenthStartsTheFeverWhichDoublesPickups()
	{
		Play.Start("GameStage");
		Play.Do("wait 4", "press Back");
		for (int i = 0; i < 9; i++)
		{
			Touch(Manager().RingObj);
		}
		// Each ring adds one to the combo and 10 points, so nine rings give combo 9, combo_9 and
		// 90 points.
		Assert.Equal(9, Player().Combo);
		Assert.Equal("combo_9", Play.Get<UISprite>("Combo").spriteName);
		Assert.Equal(90, Play.data.Score);
		Touch(Manager().RingObj);
		// The tenth ring starts fever: its effect appears, the music switches, and Bg's red
		// channel drops to 0.3.
		Assert.True(Player().isFever);
		Assert.NotNull(GameObject.Find("FeverEffect(Clone)"));
		Assert.Equal("fever", Play.Music());
		Assert.Equal(0.3f, Play.Get<SpriteRenderer>("Bg").color.r);
		int score = Play.data.Score;
		Touch(Manager().RingObj);
		Touch(Manager().GoldObj);
		// During fever one ring and one gold together add 20 points and 10 gold, play the gold
		// sound and update both labels.
		Assert.Equal(score + 20, Play.data.Score);
		Assert.Equal(10, Play.data.Gold);
		Assert.Equal("gold", Player().audio.lastOneShot.name);
		Assert.Equal("SCORE : " + (score + 20), Play.Get<UILabel>("Score").text);
		Assert.Equal("10", Play.Get<UILabel>("GoldCount").text);
		Play.Do("wait 4");
		// Four seconds later the fever has ended, the combo is back to 0 and the stage music
		// returns.
		Assert.False(Player().isFever);
		Assert.Equal(0, Player().Combo);
		Assert.Equal("pet_stage", Play.Music());
	}

	[Fact]
	public void StandingStillForOneAndAHalfSecondsDropsTheCombo()
	{
		Play.Start("GameStage");
		Play.Do("wait 4", "press Forward", "release Forward");
		Player().Combo = 4;
		// A combo of 4 survives 1.4 s of standing still but is gone by 1.6 s.
		Play.Do("wait 1.4");
		Assert.Equal(4, Player().Combo);
		Play.Do("wait 0.2");
		Assert.Equal(0, Player().Combo);
	}

	[Fact]
	public void MutantEnemyHopsOverAnEnemyThatItPushesBack()
	{
		Play.Start("GameStage", d => d.Stage = 2);
		// The prefab is changed before the stage spawns from it, so the mutant's child starts at
		// height 0.5.
		Manager().MutantEnemyObj.transform.GetChild(0).localPosition = new Vector3(0, 0.5f);
		Play.Do("wait 4", "press Forward");
		Transform enemy = Play.Find("enemy").transform, mutant = Play.Find("mutant").transform;
		Assert.Equal(0.5f, mutant.localPosition.y, 2);
		// Placing the mutant 1.2 units right of the enemy starts the exchange. Within 0.35 s the
		// enemy moves 0.06 along x and the mutant's child rises above 1; half a second later the
		// child is back at 0.5.
		mutant.root.position = enemy.position + new Vector3(1.2f, 0);
		float enemyX = enemy.localPosition.x;
		Play.Do("wait 0.35");
		Assert.Equal(enemyX + 0.06f, enemy.localPosition.x, 2);
		Assert.True(mutant.localPosition.y > 1);
		Play.Do("wait 0.5");
		Assert.Equal(0.5f, mutant.localPosition.y, 2);
	}

	[Fact]
	public void EnemySetSpawningOnTheMutantEnemyLeavesTheGameRunning()
	{
		Play.Start("GameStage", d => d.Stage = 2);
		Play.Do("wait 4");
		Transform mutant = GameObject.Find("MutantEnemy(Clone)").transform;
		mutant.position = new Vector3(10, -0.5f);
		GameObject.Find("Enemy(Clone)").transform.position = new Vector3(-21, -0.5f);
		Play.Do("wait 0.1", "press Forward", "wait 1");
		// Both objects were moved by hand; the mutant landing between 4 and 6 after a second of
		// Forward needs the scene to still be updating.
		Assert.InRange(mutant.position.x, 4, 6);
	}

	[Fact]
	public void IncomingBallKillsThePlayerRidingOne()
	{
		Play.Start("GameStage", d => d.Stage = 3);
		Play.Do("wait 4");
		// A ball moved to (-3.75, -1.5) reaches the player within half a second and kills it.
		GameObject.Find("Ball(Clone)").transform.position = new Vector3(-3.75f, -1.5f);
		Play.Do("wait 0.5");
		Assert.True(Player().bisPlayerDie);
		Assert.Equal(PlayerCtr.playerState.DIE, Player().e_playerState);
		Assert.Equal("fail", Play.Music());
	}

	[Fact]
	public void JumpLeavesTheBallBehindAndAnIncomingBallRegroundsThePlayer()
	{
		Play.Start("GameStage", d => d.Stage = 3);
		Play.Do("wait 4", "click Jump");
		// Jump leaves a backball clone behind, hides rotateball and turns the baller collider into
		// a trigger.
		Assert.NotNull(GameObject.Find("backball(Clone)"));
		Assert.False(Play.Get<SpriteRenderer>("rotateball").enabled);
		Assert.True(Play.Get<BoxCollider2D>("baller").isTrigger);
		Transform ball = GameObject.Find("Ball(Clone)").transform.GetChild(1);
		// The ball is moved so that its second child sits at (-5, -1.5). Within 1.5 s the player
		// is grounded on it at y about -0.1, that child is destroyed, and rotateball and the solid
		// collider come back.
		ball.root.position = new Vector3(-5, -1.5f) - ball.localPosition;
		Play.Do("wait 1.5");
		Assert.True(Player().b_isGround);
		Assert.True(Play.Get<SpriteRenderer>("rotateball").enabled);
		Assert.False(Play.Get<BoxCollider2D>("baller").isTrigger);
		Assert.True(ball == null);
		Assert.Equal(-0.1f, Play.At("Player").y, 1);
		Assert.False(Player().bisPlayerDie);
	}

	[Fact]
	public void JumpWithNoBallToLandOnDropsThePlayerThroughToDeath()
	{
		Play.Start("GameStage", d => d.Stage = 3);
		Play.Do("wait 4", "click Jump", "wait 2");
		// With no ball to land on, the player falls below -1.2 and dies.
		Assert.True(Play.At("Player").y < -1.2f);
		Assert.True(Player().bisPlayerDie);
	}
}
