/*
 * Plays the title scene, checking quitting, starting level 1 and two rotating objects, and the
 * game scene's Enemy, checking that its mover falls, walks one axis at a time, heads back into its
 * box, and that its animation picks a row from its heading.
 */
using System;
using UnityEngine;
using Xunit;

// The title scene's scripts and the top-down enemy.
public class TitleTests : Scene
{
	public TitleTests() : base(title: true) { }

	[Fact]
	public void StartGame_EscapeQuitsAndStartLoadsLevelOne()
	{
		Play("1 Escape");
		Assert.True(Application.quitAsked);
		Assert.Equal(0, Host.level);
		Application.quitAsked = false;
		Play("1 Start");
		Assert.Equal(1, Host.level);
		Assert.NotNull(GameObject.Find("Mario 1"));
	}

	[Fact]
	public void MoebiusSpin_Turns15DegreesASecondAboutY()
	{
		Play("50");
		// 15 degrees after 50 frames means 50 frames make one second, 0.02 s each.
		Assert.Equal(15, At("Moebius").rotation.eulerAngles.y, 0.01);
	}

	[Fact]
	public void CharacterRotate_HidesTheCursorAndTurnsBySpeedPerUnitOfAxis()
	{
		Play("50 RotateX=1");
		Assert.False(Screen.showCursor);
		// One unit of RotateX turns 90 degrees a second; 25 frames of RotateY = −1 then give −45,
		// read as 315 on z.
		Assert.Equal(90, At("Character").rotation.eulerAngles.y, 0.01);
		Play("25 RotateY=-1");
		var angles = At("Character").rotation.eulerAngles;
		Assert.Equal(90, angles.y, 0.01);
		Assert.Equal(315, angles.z, 0.01);
	}
}

public class EnemyTests : Scene
{
	[Fact]
	public void EnemyMover_FallsToTheGroundAndWalksOneAxisAtATime()
	{
		At("Enemy").position = new Vector3(400, 2, 0);
		// The first pick is taken at once and moves the enemy for 51 steps.
		Play("51");
		var moved = At("Enemy").position - new Vector3(400, 0.5f, 0);
		Assert.Equal(0, moved.y, 0.001);
		Assert.True(moved.x == 0 || moved.z == 0);
		// A walk covers 6.12 in 51 steps, 0.12 a step, or 0.
		Assert.Contains(Math.Round(Math.Abs(moved.x + moved.z), 2), new[] { 0.0, 6.12 });
	}

	[Theory]
	[InlineData(450, 0, -1, 0)]
	[InlineData(350, 0, 1, 0)]
	[InlineData(400, 40, 0, -1)]
	[InlineData(400, -30, 0, 1)]
	public void EnemyMover_HeadsBackIntoItsBoxFromEachSide(float x, float z, float leftRight, float upDown)
	{
		// From outside each side of the box one frame sets the heading back in: x 450 gives
		// leftRight −1, z 40 gives upDown −1.
		At("Enemy").position = new Vector3(x, 0.5f, z);
		Play("1");
		var mover = GameObject.Find("Enemy").GetComponent<EnemyMover>();
		Assert.Equal((leftRight, upDown), (mover.leftRight, mover.upDown));
	}

	[Fact]
	public void EnemyAnimation_ShowsTheRowOfItsWayInTwoCellsAtFps()
	{
		At("Enemy").position = new Vector3(450, 0.5f, 0);
		Play("1");
		// Heading −x shows row 0.5, moving from cell 0 to 0.5 after 12 frames; heading +z from z
		// −30 shows row 0.25.
		Assert.Equal((0, 0.5f), (Offset("Enemy Sprite").x, Offset("Enemy Sprite").y));
		Play("12");
		Assert.Equal((0.5f, 0.5f), (Offset("Enemy Sprite").x, Offset("Enemy Sprite").y));
		At("Enemy").position = new Vector3(400, 0.5f, -30);
		Play("51");
		Assert.Equal(0.25f, Offset("Enemy Sprite").y);
	}
}
