/*
 * Drives the game scene through played lines, each a count followed by the inputs held, and checks
 * the player's movement, jumps, deaths, sprite cells, the Goomba's walk and level switching. Each
 * test starts on a freshly built level 1 and reads state through the shared At, Walker and Played
 * lookups, so object names carry the level number, as in Mario 4 after GoTo(4). Peak and Cell are
 * the local helpers for jump heights and sprite cells.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The player's controller, its sprite, the Goomba and the level switch.
public class PlayerTests : Scene
{
	static float Peak(string press, string hold)
	{
		float top = 0;
		Play(press);
		// Samples the height after every held frame for 80 frames, so the highest point is caught
		// whether the jump peaks early or late.
		for (int i = 0; i < 80; i++) { Play(hold); top = Mathf.Max(top, At("Mario 1").position.y); }
		// 0.15 is the standing height checked in the first test, so the result is the rise above
		// the ground.
		return top - 0.15f;
	}

	/// <summary>
	/// Returned as a tuple so Assert.Equal can compare column and row against a tuple literal in
	/// one call.
	/// </summary>
	static (float, float) Cell() => (Offset("Sprite 1").x, Offset("Sprite 1").y);

	[Fact]
	public void PlatformWalker_WalksRunsFacesItsWayAndStaysOnTheGround()
	{
		Play("60 Horizontal=1");
		// Momentum closes a tenth of its gap to 0.6 each frame, so after 60 frames it is 0.6 × (1
		// − 0.9^60), about 0.599.
		Assert.Equal(0.6f * (1 - MathF.Pow(0.9f, 60)), Walker().movement.momentum, 0.01);
		Assert.Equal(0.15f, At("Mario 1").position.y, 0.001);
		Assert.Equal(90, At("Mario 1").rotation.eulerAngles.y, 0.1);
		Play("100 Horizontal=-1 Run");
		// Capped at -1.25 before the frame's easing toward -1.5.
		Assert.Equal(-1.275f, Walker().movement.momentum, 0.001);
		Assert.Equal(270, At("Mario 1").rotation.eulerAngles.y, 0.1);
	}

	[Fact]
	public void PlatformWalker_CeilingStopsTheRiseAndAWallStopsMomentum()
	{
		Play("1 Jump");
		Play("4 Jump");
		Assert.Equal("04-bump", Played());
		Assert.InRange(At("Mario 1").position.y, 0.4f, 0.6f - 0.15f);
		Play("30");
		// The brick is put level with the player, half a unit ahead, after 30 frames have let it
		// land; walking into it must leave x at 0.25 and marioMomentum at 0.
		At("Brick").position = new Vector3(0.5f, 0.15f, 0);
		Play("60 Horizontal=1");
		Assert.Equal(0.25f, At("Mario 1").position.x, 0.001);
		Assert.Equal(0, Walker().marioMomentum);
	}

	[Fact]
	public void PlatformWalker_KeepsItsDepthAndSteersInTheAir()
	{
		Play("40 Horizontal=1");
		// Depth is pushed to 2 before the jump; the jump frame must bring z back to 0.
		At("Mario 1").position = new Vector3(0.5f, 0.15f, 2);
		Play("1 Jump");
		Assert.Equal(0, At("Mario 1").position.z);
		// Steering left while airborne must turn inAirVelocity.x negative, even though the jump
		// began moving right.
		Play("10 Jump Horizontal=-1");
		Assert.True(Walker().movement.inAirVelocity.x < 0);
	}

	[Fact]
	public void PlatformWalker_JumpsToHeightHigherWhenHeldHigherStillRunning()
	{
		Play("40 Horizontal=1");
		// A tapped jump rises about 1 unit, a held one about 2, and a held one while running left
		// at full speed about 4.
		Assert.InRange(Peak("1 Jump", "1"), 1, 1.1f);
		Assert.Equal("10-jump", Played());
		Assert.InRange(Peak("1 Jump", "1 Jump"), 1.9f, 2.1f);
		Play("100 Horizontal=-1 Run");
		Assert.InRange(Peak("1 Jump Horizontal=-1 Run", "1 Jump Horizontal=-1 Run"), 4, 4.3f);
	}

	[Fact]
	public void PlatformWalker_EmitsParticlesOnlyWhileRising()
	{
		Play("40 Horizontal=1");
		var sparks = GameObject.Find("Sparks 1").GetComponent<ParticleEmitter>();
		Play("1 Jump");
		Assert.True(sparks.emit);
		Play("20");
		Assert.False(sparks.emit);
	}

	[Fact]
	public void PlatformWalker_BuffersALatePressButNotAnEarlyOneAndWaitsRepeatTime()
	{
		Play("40 Horizontal=1");
		Play("1 Jump");
		// lastTime marks when a jump started; later presses are judged by whether they move it.
		float first = Walker().jump.lastTime;
		Play("20");
		Play("1 Jump");
		Play("40");
		// A press 20 frames into the jump, followed by 40 idle frames, must not start a new jump.
		Assert.Equal(first, Walker().jump.lastTime);
		Play("1 Jump");
		Play("26");
		Play("1 Jump");
		Play("10");
		// This time a jump does follow, moving lastTime more than 0.6 past the first.
		Assert.True(Walker().jump.lastTime > first + 0.6f);
		// With repeatTime raised to 2, a press 40 frames after the last jump is refused.
		Walker().jump.repeatTime = 2;
		first = Walker().jump.lastTime;
		Play("40");
		Play("1 Jump");
		Assert.Equal(first, Walker().jump.lastTime);
	}

	[Fact]
	public void PlatformWalker_GoombaTouchKillsAndRespawnsAtTheSpawnPoint()
	{
		while (!Walker().marioDead) Play("1 Horizontal=1 Run");
		// Death takes control away and plays the death clip; the player is still dead 145 frames
		// later and back, at x 0 on the ground, within 10 more.
		Assert.False(Walker().canControl);
		Assert.Equal("13-death", Played());
		Play("145");
		Assert.True(Walker().marioDead);
		Play("10");
		Assert.False(Walker().marioDead);
		Assert.Equal(0, At("Mario 1").position.x);
		Assert.Equal(0.15f, At("Mario 1").position.y, 0.001);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PlatformWalker_StompsAGoombaOnlyFallingAfterTheApex(bool afterApex)
	{
		Play("40 Horizontal=1");
		Play("60");
		Play("1 Jump");
		Play("5 Jump");
		if (afterApex) Play("20");
		var goomba = GameObject.Find("Goomba");
		goomba.GetComponent<moveGoomba>().movementSpeed = 0;
		// After the apex the Goomba is put on the ground below the player, who lands on it; before
		// the apex it is put at the player's own height, a side touch.
		goomba.transform.position = new Vector3(At("Mario 1").position.x, afterApex ? 0.15f : At("Mario 1").position.y, 0);
		Play("14");
		// A stomp destroys the Goomba, so Find returns null only in the after-apex case.
		Assert.Equal(afterApex, GameObject.Find("Goomba") == null);
		Assert.Equal(!afterApex, Walker().marioDead);
		Assert.Equal(afterApex ? "19-stomp" : "13-death", Played());
	}

	[Fact]
	public void PlatformWalker_LavaKillsAndASpawnerClonesAGoombaAtThePlayer()
	{
		Play("1");
		At("Mario 1").position = new Vector3(6.1f, 0.15f, 0);
		Play("40 Horizontal=1");
		Assert.True(Walker().marioDead);
		Assert.Equal("13-death", Played());
		Play("150");
		At("Mario 1").position = new Vector3(4.6f, 0.15f, 0);
		// Steps one frame at a time, at most 40, until the spawner's clone appears, which must be
		// within 0.05 of the player's x.
		for (int i = 0; i < 40 && GameObject.Find("Goomba(Clone)") == null; i++) Play("1 Horizontal=1");
		Assert.Equal(GameObject.Find("Goomba(Clone)").transform.position.x, At("Mario 1").position.x, 0.05);
	}

	[Fact]
	public void PlatformWalker_DeathTimerKillsAPlayerStandingStillAndStretchesDeath()
	{
		GoTo(4);
		Play("400 Horizontal=1");
		// 400 frames of walking keep the timer from killing; 100 frames standing still kill, and
		// Death's z scale is then 8.
		Assert.False(Walker("Mario 4").marioDead);
		Play("100");
		Assert.True(Walker("Mario 4").marioDead);
		Assert.Equal(8, At("Death").localScale.z);
		// The timer holds while dead: after the respawn the player has deathRate seconds again.
		for (int i = 0; i < 300 && Walker("Mario 4").marioDead; i++) Play("1");
		Play("150");
		Assert.False(Walker("Mario 4").marioDead);
	}

	[Fact]
	public void PlatformWalker_EscapeQuits()
	{
		// Game is switched off first, so Escape is checked with that object inactive.
		GameObject.Find("Game").active = false;
		Play("1 Escape");
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void PlatformWalker_GoalPlaysTheWinClipsThenOpensTheNextLevel()
	{
		Play("1");
		At("Mario 1").position = new Vector3(7.5f, 0.15f, 0);
		Play("30 Horizontal=1");
		Assert.False(Walker().canControl);
		Assert.Equal("08-win", Played());
		Play("60");
		Assert.Equal("22-win", Played());
		// The number stays 1 through the win clips and becomes 2 within the next 300 frames; Mario
		// 1 is then gone while Level 1 is still found.
		Assert.Equal(1, levelChanger.levelNumber);
		Play("300");
		Assert.Equal(2, levelChanger.levelNumber);
		Assert.Null(GameObject.Find("Mario 1"));
		Assert.NotNull(GameObject.Find("Level 1"));
		Assert.NotNull(GameObject.Find("Mario 2"));
	}

	[Fact]
	public void marioAnimation_ShowsTheCellOfThePlayersStateOnTheRowOfItsFacing()
	{
		Play("1");
		Assert.Equal((0f, 0.75f), Cell());
		Play("60 Horizontal=-1");
		// Walking cycles columns 1 to 4 at 15 cells a second, each 0.125 wide; at Time.time 4.1
		// the cell is (61 % 4 + 1) × 0.125 = 0.25. Row 0.5 faces left, 0.75 right.
		Assert.Equal((((int)(Time.time * 15) % 4 + 1) * 0.125f, 0.5f), Cell());
		Play("110 Horizontal=-1 Run");
		// Running uses the same cycle at 20 cells a second.
		Assert.Equal((((int)(Time.time * 20) % 4 + 1) * 0.125f, 0.5f), Cell());
		Play("2 Jump");
		// Jumping shows column 0.75; the death coroutine, started directly, shows 0.875.
		Assert.Equal((0.75f, 0.5f), Cell());
		Walker().StartCoroutine(Walker().OnDeath());
		Play("1");
		Assert.Equal((0.875f, 0.5f), Cell());
	}

	[Theory]
	[InlineData(1, 0.75f)]
	[InlineData(-1, 0.5f)]
	public void marioAnimation_SkidsOnTheRowOfTheWayItWasGoing(int way, float row)
	{
		Play("60 Horizontal=" + way);
		Play("1 Horizontal=" + -way);
		// A skid shows column 0.625 on the row of the way held for 60 frames, not the way just
		// pressed.
		Assert.Equal((0.625f, row), Cell());
	}

	[Fact]
	public void moveGoomba_TurnsAtEachEndOfItsWalk()
	{
		var goomba = GameObject.Find("Goomba").GetComponent<moveGoomba>();
		Play("55");
		// After 55 frames the Goomba walks in direction 1, and after 110 more in −1.
		Assert.Equal(1, goomba.movementDirection);
		Play("110");
		Assert.Equal(-1, goomba.movementDirection);
		// A long frame carries it past its maximum; the shorter frames after it walk it back in.
		goomba.transform.position = new Vector3(3.45f, 0.15f, 0);
		goomba.movementDirection = 1;
		Time.timeScale = 10;
		Play("1");
		Time.timeScale = 1;
		Play("10");
		Assert.Equal(-1, goomba.movementDirection);
		Assert.True(goomba.transform.position.x < 3.5f);
	}

	[Fact]
	public void levelChanger_VGoesToTheNextLevelAndCBackButNotBelowOne()
	{
		var log = new StringWriter();
		// Console output is captured to check the level switch message.
		Console.SetOut(log);
		Play("1 V");
		Play("1");
		Assert.Equal(2, levelChanger.levelNumber);
		Assert.Null(GameObject.Find("Mario 1"));
		Assert.NotNull(GameObject.Find("Mario 2"));
		Assert.Contains("Turned on level 2", log.ToString());
		// Two C presses from level 2 reach 1 and stop there.
		Play("1 C");
		Play("1");
		Play("1 C");
		Play("1");
		Assert.Equal(1, levelChanger.levelNumber);
		Assert.NotNull(GameObject.Find("Mario 1"));
		// With Level 1 switched off recursively, Escape still asks to quit.
		GameObject.Find("Level 1").SetActiveRecursively(false);
		Play("1 Escape");
		Assert.True(Application.quitAsked);
	}

	[Fact]
	public void levelChanger_StopsAtLevel30()
	{
		GoTo(30);
		// V at level 30 leaves the number and Mario 30 unchanged.
		Play("1 V");
		Play("1");
		Assert.Equal(30, levelChanger.levelNumber);
		Assert.NotNull(GameObject.Find("Mario 30"));
	}
}
