/*
 * Fires arrows with Shoot on GeneralScript and strikes targets with the player's hit command, then
 * checks cameras, counters, wind and the win or loss that follows. A hit collides only the newest
 * arrow not yet struck, and each wait gives the Game time to judge the shot.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class ShootingTests : PlayerTest
{
	const string Shot = "click GeneralScript Shoot";

	[Fact]
	public void ShootingTheBottleOnLevelOneWins()
	{
		Play(1);
		var screen = Do(Shot, "hit Bottle0(Clone)");
		Assert.Contains("Arrows: ARROWS: 1", screen);
		Assert.Contains("Camera2", screen);
		Assert.DoesNotContain("Camera1", screen);
		Assert.NotNull(GameObject.Find("ParticleBottle(Clone)"));

		screen = Do("wait 0.5");
		Assert.Contains("Points: 1", screen);
		Assert.Contains("Camera1", screen);
		Assert.Contains("PopupWin", screen);
		Assert.Null(GameObject.Find("ParticleBottle(Clone)"));
		Assert.Equal(100, PlayerPrefs.GetInt("YourMoney"));
	}

	/// <summary>
	/// Level 9 is won at 7 bottles in normal mode and 10 in hard.
	/// </summary>
	[Theory]
	[InlineData(false, 6, false)]
	[InlineData(false, 7, true)]
	[InlineData(true, 9, false)]
	[InlineData(true, 10, true)]
	public void LevelNineIsWonAtItsThreshold(bool hard, int bottles, bool won)
	{
		Play(9, hard);
		for (int i = 0; i < bottles; i++)
			Do(Shot, "hit Bottle0(Clone)");
		Assert.Equal(won, Do("wait 0.5").Contains("PopupWin"));
	}

	[Fact]
	public void StrikingAPersonLosesOneSecondLater()
	{
		Play(1);
		// A struck person loses after 50 frames, not after 45.
		var screen = Do(Shot, "hit People0", "wait 0.9");
		Assert.Contains("Camera2", screen);
		Assert.DoesNotContain("PopupLose", screen);
		Assert.Contains("PopupLose", Do("wait 0.1"));
	}

	[Fact]
	public void HardModeLosesWhenTheArrowBudgetIsSpent()
	{
		Play(1, true);
		Assert.DoesNotContain("PopupLose", Do(Shot, "hit World(Clone)", "wait 0.5"));
		Assert.Contains("PopupLose", Do(Shot, "hit World(Clone)", "wait 0.5"));
	}

	[Fact]
	public void WindBlowsOnLevelThreeAndNotOnLevelSix()
	{
		Play(3);
		Assert.InRange(float.Parse(Text("WindSpeed"), CultureInfo.CurrentCulture), 0.5f, 2f);
		Assert.True(RenderSettings.skybox.GetFloat("_Rotation") > 0);

		Play(6);
		// Without wind the text is 0 formatted as "0.0" in the current culture, and the skybox
		// does not turn.
		Assert.Equal((0f).ToString("0.0"), Text("WindSpeed"));
		Assert.Equal(0, RenderSettings.skybox.GetFloat("_Rotation"));
	}

	[Fact]
	public void ArrowCameraFacesTheArrowInFlight()
	{
		Play(1);
		Do(Shot);
		var camera = Obj("Camera2").transform;
		// Camera2's forward must be the unit vector from it to the arrow.
		Assert.Equal((GameObject.Find("arrow(Clone)").transform.position - camera.position).normalized, camera.forward);
	}
}
