/*
 * Checks the Loading and Menu scenes and how Menu choices reach the Game: loading bar, scene
 * wrapping, shop, first launch, hard mode, sound and level advance. Tests open the Menu with
 * Engine.Load, then act only through typed commands, and saved values pass to the Game through
 * PlayerPrefs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : PlayerTest
{
	[Fact]
	public void LoadingFillsTheBarThenOpensTheMenu()
	{
		var fills = new List<float>();
		// Samples every 25 frames for at most 30 seconds; each sample's text shows the truncated
		// percent, e.g. a fill of 0.537 reads "LOADING...53%", and the fills must never fall.
		for (int i = 0; i < 60 && SceneManager.GetActiveScene().name == "Loading"; i++)
		{
			Do("wait 0.5");
			if (SceneManager.GetActiveScene().name == "Loading")
			{
				var fill = Obj("ProgressBar").GetComponent<UnityEngine.UI.Image>().fillAmount;
				Assert.Equal("LOADING..." + (int)(100 * fill) + "%", Text("Progress"));
				fills.Add(fill);
			}
		}
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(fills.OrderBy(f => f), fills);
		Assert.True(fills[fills.Count - 1] > 0.5f);
	}

	[Fact]
	public void PlayOpensTheGameAndTheLastSceneWrapsToTheFirst()
	{
		Open("Menu");
		Assert.StartsWith("scene: Game", Do("click ButtonPlay NextScene"));

		new GameObject("Swaper").AddComponent<SceneSwaper>();
		// The extra SceneSwaper sits in Game, the last scene, so NextScene wraps to Loading, index
		// 0.
		Do("wait 0.02", "click Swaper NextScene");
		Assert.Equal("Loading", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void ShopBuysUpgradesBrowsesAndTheGameShowsTheBow()
	{
		PlayerPrefs.SetInt("YourMoney", 2600);
		Open("Menu");
		Do("click PopupShop SetActive true");
		var shop = Obj("PopupShop").GetComponent<Shop>();

		// From bow 0, ChangeBow -1 wraps to Bow5, which costs 3000, more than 2600, so Buy changes
		// nothing.
		Assert.Contains("Bow5", Do("click PopupShop ChangeBow -1", "click PopupShop Buy"));
		Assert.Equal(2600, shop.YourMoney);
		Assert.False(shop.boughtBows[5]);

		// Two steps forward go 5, 0, 1; bow 1 costs 500, leaving 2100.
		var screen = Do("click PopupShop ChangeBow 1", "click PopupShop ChangeBow 1", "click PopupShop Buy");
		Assert.Equal(2100, PlayerPrefs.GetInt("YourMoney"));
		Assert.True(shop.boughtBows[1]);
		Assert.Contains("ButtonSelectText: SELECTED", screen);

		for (int i = 0; i < 10; i++)
			screen = Do("click PopupShop UpgradeButton");
		Assert.Equal(10, PlayerPrefs.GetInt("stabilisation1"));
		Assert.Equal(300, shop.YourMoney);
		Assert.Contains("BarStabilisation: 1.00", screen);
		Assert.DoesNotContain("ButtonUpgrade", string.Join(" ", Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.name)));

		Do("click PopupShop ChangeBow -1");
		Assert.Equal(0, PlayerPrefs.GetInt("selectedBow"));
		// Browsing to bow 2 shows its price, 1000, but the owned bow 1 stays selected.
		Assert.Contains("Price: 1000", Do("click PopupShop ChangeBow 1", "click PopupShop ChangeBow 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("selectedBow"));

		Assert.DoesNotContain("BowsContiener", Do("click PopupShop ArrowsContienerOn"));
		Assert.Contains("BowsContiener", Do("click PopupShop BowsContienerOn"));

		Do("click ButtonPlay NextScene", "wait 0.1");
		Assert.True(Obj("Bow1").activeInHierarchy);
		Assert.False(Obj("Bow0").activeInHierarchy);
	}

	[Fact]
	public void PlayOnAFreshStartOpensLevelOne()
	{
		Open("Menu");
		// With nothing saved, Menu.Awake sets level 1: one bottle and only People0.
		Assert.Contains("Mission: Knock off 1 bottle", Do("click ButtonPlay NextScene", "wait 0.1"));
		Assert.True(Obj("People0").activeSelf);
		Assert.False(Obj("People1").activeSelf);
	}

	[Fact]
	public void HardModeChosenInTheMenuSetsTheArrowBudgetAndTheReward()
	{
		Open("Menu");
		// Hard mode on level 1 allows two arrows, and a win pays 300.
		Assert.Contains("Arrows: ARROWS: 0/2", Do("click Menu ButtonHard true", "click ButtonPlay NextScene", "wait 0.1"));
		Do("key W");
		Assert.Equal(300, PlayerPrefs.GetInt("YourMoney"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SoundSettingReachesTheGame(bool on)
	{
		Open("Menu");
		Do("click Menu ButtonSound " + on, "click ButtonPlay NextScene");
		Assert.Equal(on, Obj("Camera1").GetComponent<AudioListener>().enabled);
	}

	[Fact]
	public void NextLevelAdvancesUpToTheLastLevel()
	{
		Open("Menu");
		Do("click ButtonPlay NextScene", "wait 0.1", "key W");
		Assert.Contains("Mission: Knock off 2 bottles", Do("click CanvasGame ButtonNextLevel", "wait 0.1"));

		PlayerPrefs.SetInt("levelCurrent", 21);
		// Menu.Awake caps levels at 21; next level from there keeps 21.
		Do("key W", "click CanvasGame ButtonNextLevel");
		Assert.Equal(21, PlayerPrefs.GetInt("levelCurrent"));
	}
}
