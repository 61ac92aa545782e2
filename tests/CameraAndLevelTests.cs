/*
 * Runs levels through the Scene base's GoTo and Play, checking where each level's camera sits or
 * how it turns as the player moves. It then checks the scripts particular to single levels:
 * particles that follow the player, timed destruction, the brick, hiding the level, the time scale
 * and zenoScript near level 9's goal.
 */
using System;
using UnityEngine;
using Xunit;

// The cameras of the levels, and the effects that some levels have of their own.
public class CameraTests : Scene
{
	/// <summary>
	/// Rotations are compared by the absolute value of their dot product, since q and -q give the
	/// same turn; a value of 1 means the two are identical.
	/// </summary>
	static void AssertTurned(Quaternion expected, Quaternion actual) =>
		Assert.InRange(Math.Abs(expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w), 0.999999f, 1.00001f);

	[Theory]
	[InlineData(1, "Mario 1")]
	[InlineData(7, "First Person Controller")]
	[InlineData(8, "Second Person Controller")]
	public void camFollow_camFollow2_camDrunk_FollowOnXNeverLeftOfTheirEdge(int level, string player)
	{
		GoTo(level);
		Play("100 Horizontal=1");
		// The z of -10 is the zDistance that Host sets. After the player walks left past 0, the
		// camera's x stays at 0.
		Assert.Equal(new Vector3(At(player).position.x, 0, -10), At("Camera " + level).position);
		Play("400 Horizontal=-1");
		Assert.True(At(player).position.x < 0);
		Assert.Equal(0, At("Camera " + level).position.x);
	}

	[Fact]
	public void camDrunk_YawsOneWayWhileMovingAndBackWhileStill()
	{
		GoTo(7);
		Play("2");
		var start = At("Camera 7").rotation;
		Play("20");
		// Twenty still frames at -20 degrees a second and 0.02 seconds each give -8 degrees about
		// Y.
		AssertTurned(start * Quaternion.Euler(0, -20 * 20 * Time.deltaTime, 0), At("Camera 7").rotation);
		// The first frame of the walk still reads the camera's still frame before it.
		Play("30 Horizontal=1");
		// 29 moving frames against 21 still ones leave a net 8 frames at 20 degrees a second,
		// which is 3.2 degrees from the start.
		AssertTurned(start * Quaternion.Euler(0, 20 * (-20 - 1 + 29) * Time.deltaTime, 0), At("Camera 7").rotation);
	}

	[Theory]
	[InlineData(5, true)]
	[InlineData(6, false)]
	public void camNear_FollowsXAndY_camNearSquish_XOnly(int level, bool followsY)
	{
		GoTo(level);
		Play("20 Horizontal=1");
		Play("10 Jump Horizontal=1");
		var player = At("Mario " + level).position;
		Assert.True(player.y > 0.5f);
		Assert.Equal(new Vector3(player.x, followsY ? player.y : 0, -10), At("Camera " + level).position);
	}

	[Theory]
	[InlineData(2, 89.25f, 0, 0)]
	[InlineData(3, 0, 82, 0)]
	[InlineData(4, 0, 0, -90)]
	public void camSmush_camSquish_camTilt_TurnWithMomentum(int level, float pitch, float yaw, float roll)
	{
		GoTo(level);
		Play("400 Horizontal=1");
		// The turn scales with momentum as a share of 1.25; for example, level 3 yaws 82 degrees
		// times that share.
		float share = Walker("Mario " + level).marioMomentum / 1.25f;
		Assert.True(share > 0.4f);
		AssertTurned(Quaternion.Euler(pitch * share, yaw * share, roll * share), At("Camera " + level).rotation);
	}
}

public class LevelTests : Scene
{
	[Fact]
	public void partFollow_KeepsTheParticlesAtThePlayer()
	{
		Play("40 Horizontal=1");
		Play("10 Jump Horizontal=1");
		Assert.True(At("Mario 1").position.y > 0.5f);
		Assert.Equal(At("Mario 1").position, At("Particles").position);
	}

	[Fact]
	public void TimedObjectDestructor_DestroysAfterTimeOutAndFreesTheChildren()
	{
		// 240 frames of 0.02 seconds reach 4.8 seconds, under the timeOut of 5; 20 more frames
		// reach 5.2 seconds, past it.
		Play("240");
		Assert.NotNull(GameObject.Find("Particles"));
		Play("20");
		Assert.Null(GameObject.Find("Particles"));
		Assert.Null(At("Smoke").parent);
	}

	[Fact]
	public void hitBrick_MovesTheBrickOneUnitTowardMinusX()
	{
		Play("1");
		Assert.Equal(0, At("Brick").position.x);
	}

	[Fact]
	public void invisibleChanger_HidesTheLevelWhileSetAndShowsItOtherwise()
	{
		GoTo(2);
		Play("1");
		Assert.False(GameObject.Find("Level").renderer.enabled);
		GameObject.Find("Level").GetComponent<invisibleChanger>().invisiLevel = false;
		Play("1");
		Assert.True(GameObject.Find("Level").renderer.enabled);
	}

	[Fact]
	public void timeChanger_SetsTheTimeScale()
	{
		GoTo(3);
		Play("1");
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void zenoScript_SlowsTimeTowardTheGoalZoomsNearItAndResetsPastIt()
	{
		GoTo(9);
		Play("1");
		var player = At("Mario 9");
		var effects = player.GetComponent<AudioSource>();
		var music = GameObject.Find("Music").GetComponent<AudioSource>();
		var cam = GameObject.Find("Camera 9");
		player.position = new Vector3(5, 0.15f, 0);
		Play("1");
		// 10.6 / 31.2 is about 0.3397, and adding 0.0001 gives about 0.3398 for the time scale and
		// both pitches.
		float ratio = (15.6f - 5) / 31.2f + 0.0001f;
		Assert.Equal((ratio, ratio, ratio), (Time.timeScale, effects.pitch, music.pitch));
		player.position = new Vector3(14, 0.15f, 0);
		Play("1");
		// 0.56 / 2.16 is about 0.259, so the expected camera size is about 1.2 - 0.29 = 0.91.
		float share = (14 - 13.44f) / (15.6f - 13.44f);
		Assert.Equal(1.2f - 1.12f * share, cam.GetComponent<Camera>().orthographicSize, 0.0001);
		Assert.Equal(player.position.y * share, cam.GetComponent<camFollow>().yDistance, 0.0001);
		player.position = new Vector3(15, 0.15f, 0);
		Play("1");
		Assert.Equal((1f, 1f, 0f, 1.2f, 0f), (Time.timeScale, effects.pitch, music.pitch, cam.GetComponent<Camera>().orthographicSize, cam.GetComponent<camFollow>().yDistance));
	}
}
