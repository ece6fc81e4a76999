/*
 * Drives the Game scene through the player's own commands and checks wins, losses, pay, pause and
 * the score popup's timer. Each test starts with nothing saved; Play saves the level and mode,
 * presses Play in the Menu and waits five frames so the Game's scripts have woken and started.
 * Keys W and L force a win and a loss, and results are read from the printed screen, PlayerPrefs
 * and Time.timeScale.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : PlayerTest
{
	[Fact]
	public void KeyWWinsWithCoinsStarsAndTimeStopped()
	{
		PlayerPrefs.SetInt("YourMoney", 50);
		Play(1);
		var screen = Do("key W");
		Assert.Contains("PopupWin", screen);
		Assert.DoesNotContain("PopupGame", screen);
		// A level 1 win pays 100: 50 saved plus 100 gives 150.
		Assert.Contains("Coins:  150 ", screen);
		Assert.Equal(150, PlayerPrefs.GetInt("YourMoney"));
		Assert.Equal(3, PlayerPrefs.GetInt("levelStars1"));
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData(6, false, 200)]
	[InlineData(15, false, 300)]
	[InlineData(16, false, 400)]
	[InlineData(10, true, 570)]
	[InlineData(11, true, 0)]
	public void WinPaysByLevelAndMode(int level, bool hard, int coins)
	{
		Play(level, hard);
		Do("key W");
		Assert.Equal(coins, PlayerPrefs.GetInt("YourMoney"));
		// btnPlay on the win popup stays only in normal mode.
		Assert.Equal(!hard, Obj("btnPlay").activeSelf);
	}

	[Fact]
	public void KeyLLosesAndRewardAndContinueResumes()
	{
		Play(1);
		var screen = Do("key L");
		Assert.Contains("PopupLose", screen);
		Assert.DoesNotContain("PopupGame", screen);
		Assert.Equal(0, Time.timeScale);

		screen = Do("click CanvasGame RewardAndContinue");
		Assert.Contains("PopupGame", screen);
		Assert.DoesNotContain("PopupLose", screen);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseResumeRestartSoundAndMainMenu()
	{
		Play(1);
		Assert.Contains("PopupPause", Do("click CanvasGame ButtonPause true"));
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("PopupPause", Do("click CanvasGame ButtonPause false"));
		Assert.Equal(1, Time.timeScale);

		Do("click CanvasGame SoundPlay SoundClick");
		Assert.True(Obj("SoundClick").GetComponent<AudioSource>().isPlaying);

		var world = GameObject.Find("World(Clone)");
		// The old World clone now compares equal to null, and the restart has built a new one.
		Do("key L", "click CanvasGame ButtonRestart", "wait 0.1");
		Assert.True(world == null);
		Assert.NotNull(GameObject.Find("World(Clone)"));
		Assert.True(Obj("PopupGame").activeInHierarchy);
		Assert.Equal(1, Time.timeScale);

		Do("key L");
		Assert.StartsWith("scene: Menu", Do("click CanvasGame ButtonMainMenu"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PlaceBottlePutsTheSavedBottleOnEachPlaceOfEachActivePerson()
	{
		// With bottle 1 saved, level 9 puts 16 Bottle1 clones on 16 distinct places.
		PlayerPrefs.SetInt("Bottle", 1);
		Play(9);
		var bottles = Engine.Objects.Where(o => o.name == "Bottle1(Clone)").ToList();
		Assert.Equal(16, bottles.Count);
		Assert.All(bottles, b => Assert.True(b.activeInHierarchy && b.transform.parent.GetComponent<PlaceBottle>() != null));
		Assert.Equal(16, bottles.Select(b => b.transform.parent).Distinct().Count());
		Assert.Null(GameObject.Find("Bottle0(Clone)"));
	}

	[Fact]
	public void UnscaledScorePopupGoesAfterItsLifeEvenWhilePausedAndAScaledOneWaits()
	{
		Play(1);
		// With timeScale 0 deltaTime is 0, so only the unscaled popup ages: still there after 45
		// frames (0.9 s), gone after 10 more.
		var unscaled = Object.Instantiate(GeneralScript.Instance.Point);
		var scaled = Object.Instantiate(GeneralScript.Instance.Point);
		scaled.GetComponent<Destroyer>().IsUnscaledTimer = false;
		Time.timeScale = 0;
		Do("wait 0.9");
		Assert.False(unscaled == null);
		Do("wait 0.2");
		Assert.True(unscaled == null);
		Assert.False(scaled == null);
	}
}
