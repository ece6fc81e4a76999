// The game's three scenes, built as the engine's scene files would: objects, components, wired
// fields and prefabs, with the names the scripts look for.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes are registered in build order, Loading 0, Menu 1, Game 2; scene loads by index or by name
/// resolve against this order.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Clearing first lets every Program.Start register again without duplicate scenes.
		Engine.Scenes.Clear();
		Engine.AddScene("Loading", Loading);
		Engine.AddScene("Menu", Menu);
		Engine.AddScene("Game", Game);
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.Objects; an inactive object and its
	/// children get no Awake, Start or Update.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.parent = parent == null ? null : parent.transform;
		o.SetActive(active);
		return o;
	}

	static T Add<T>(string name, GameObject parent = null) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// Prefabs stay out of Engine.Objects; Instantiate copies one as "name(Clone)" with its tag,
	/// the names the tests look for, such as "Bottle0(Clone)".
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		var p = Engine.Prefab(name);
		p.tag = tag;
		return p;
	}

	static GameObject[] Bows(GameObject parent)
	{
		var bows = new GameObject[6];
		for (int i = 0; i < bows.Length; i++)
			bows[i] = Obj("Bow" + i, parent, i == 0);
		return bows;
	}

	static void Loading()
	{
		var loading = Obj("FakeLoading").AddComponent<FakeLoading>();
		loading.ProgressBar = Add<Image>("ProgressBar");
		// Starts empty rather than at Image's default of 1, so the loading fill can be seen to
		// rise.
		loading.ProgressBar.fillAmount = 0;
		loading.Progress = Add<Text>("Progress");
	}

	static void Menu()
	{
		// Inside Scenes the name Menu means the method below, so global:: is needed to reach the
		// Menu script.
		Obj("Menu").AddComponent<global::Menu>();
		Obj("ButtonPlay").AddComponent<SceneSwaper>();

		// The shop popup starts inactive: its Shop script wakes only on the first frame after it
		// is activated.
		var popup = Obj("PopupShop", null, false);
		var shop = popup.AddComponent<Shop>();
		shop.BowsContiener = Obj("BowsContiener", popup);
		shop.ArrowsContiener = Obj("ArrowsContiener", popup, false);
		shop.bows = Bows(shop.BowsContiener);
		// Prices by bow index, bow 0 free; buying bow 1 from 2600 coins leaves 2100.
		shop.bowPrices = new[] { 0, 500, 1000, 1500, 2000, 3000 };
		shop.boughtBows = new bool[6];
		shop.stabilisationCount = 200;
		shop.btnUpgrade = Obj("ButtonUpgrade", popup);
		shop.barStabilisation = Add<Image>("BarStabilisation", popup);
		shop.price = Obj("PriceTag", popup);
		shop.PriceT = Add<Text>("Price", shop.price);
		shop.Money = Add<Text>("Money", popup);
		shop.MoneyYour = Add<Text>("MoneyYour", popup);
		shop.btnBuy = Add<Button>("ButtonSelect", popup);
		shop.btnText = Add<Text>("ButtonSelectText", shop.btnBuy.gameObject);
		shop.ButtonBUY = Obj("ButtonBUY", popup);
	}

	static void Game()
	{
		var canvas = Obj("CanvasGame");
		var gm = canvas.AddComponent<GameManager>();
		gm.PopupGame = Obj("PopupGame", canvas);
		gm.PopupPause = Obj("PopupPause", canvas, false);
		gm.PopupWin = Obj("PopupWin", canvas, false);
		gm.PopupLose = Obj("PopupLose", canvas, false);
		gm.btnPlay = Obj("btnPlay", gm.PopupWin);
		gm.World = Prefab("World");
		// Arrow bursts and counts only objects tagged "Bottle", and flags objects tagged "People"
		// through isMan.
		gm.Bottles = new[] { Prefab("Bottle0", "Bottle"), Prefab("Bottle1", "Bottle") };

		Obj("LANRIDORFlurry").AddComponent<LANRIDORFlurry>();
		Obj("SoundClick").AddComponent<AudioSource>();
		RenderSettings.skybox = new Material();

		var general = Obj("GeneralScript");
		var gs = general.AddComponent<GeneralScript>();
		gs.peoples = new GameObject[15];
		for (int i = 0; i < gs.peoples.Length; i++)
		{
			var person = gs.peoples[i] = Obj("People" + i, general, false);
			person.tag = "People";
			for (int j = 0; j < 2; j++)
				Obj("People" + i + "Place" + j, person).AddComponent<PlaceBottle>();
		}
		gs.bows = Bows(general);
		gs.BowAnimM = new Animator[gs.bows.Length];
		for (int i = 0; i < gs.bows.Length; i++)
			gs.BowAnimM[i] = gs.bows[i].AddComponent<Animator>();

		// Camera1 holds the main Camera and the AudioListener that the sound setting turns off;
		// Camera2 starts inactive.
		gs.Camera1 = Obj("Camera1", general);
		gm.CameraMain = gs.Camera1.AddComponent<Camera>();
		gm.CameraAudioListener = gs.Camera1.AddComponent<AudioListener>();
		gs.Camera2 = Obj("Camera2", general, false);
		gs.Camera2.transform.position = new Vector3(0, 2, -3);
		gs.Camera2.AddComponent<Camera>();
		gs.Camera2.AddComponent<LookAtCamera>();

		gs.ShootPoint = Add<Text>("Coins", canvas);
		gs.MissionText = Add<Text>("Mission", canvas);
		gs.countArrowsText = Add<Text>("Arrows", canvas);
		gs.Points = Add<Text>("Points", canvas);
		gs.WindSpeedText = Add<Text>("WindSpeed", canvas);
		gs.WindSpeedMin = 0.5f;
		gs.WindSpeedMax = 2f;

		gs.Point = Prefab("PointC");
		// The Destroyer flag is copied into every clone, so score popups count their life in
		// unscaled time.
		gs.Point.AddComponent<Destroyer>().IsUnscaledTimer = true;
		gs.ShootPrefab = Prefab("arrow");
		gs.ShootPrefab.transform.position = new Vector3(0, 1.5f, 0);
		gs.ShootPrefab.AddComponent<Arrow>().ParticleBottle = Prefab("ParticleBottle");
	}
}
