/*
 * Holds the bow-shooting game state and checks each level's goal. Awake reads hard mode, finds the
 * GameManager on "CanvasGame" and calls MissionStart, which activates the level's people, may turn
 * on wind, and sets the mission text and, in hard mode, the arrow limit. Start then equips the
 * saved bow and draws the wind speed. When HitThisSheet is raised, Update waits half a second,
 * shows the bottle count, restores the main camera and compares currentBottle with the level's
 * goal. It then calls WinScreen or, once arrows run out, Lose.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GeneralScript : MonoBehaviour {

	private static GeneralScript _instance;
	public Animator BowAnim;
	public bool ArrowTurn;
	public GameObject ShootPrefab;
	public int HitPoint;
	public Text ShootPoint;
	public bool WindHave;
	public float WindSpeed;
	public float WindSpeedMin;
	public float WindSpeedMax;
	public Text WindSpeedText;
	public Material SkyThis;
	private float WindSpeedForText;
	public GameObject WindArrow;
	public GameObject[] Target;
	GameManager GM;
	public Text MissionText;
	public float ShootTimer;
	public bool Natyag;
	public Animator[] BowAnimM;
	public bool  HitThisSheet;
	public GameObject Point;
	public Text Points;
	public float pointsTimer;
	public Text ArrowHave;
	bool NoLose;

	public Text MissionText1;
	public Text MissionText2;

	public Text MissionWinText1;
	public Text MissionWinText2;

	public GameObject Camera1;
	public GameObject Camera2;


	/// <summary>
	/// Bottles knocked off this level, compared with the goal each time a hit resolves.
	/// </summary>
	public int currentBottle;

	/// <summary>
	/// Lazy singleton: returns the scene's GeneralScript, or creates a new GameObject carrying one
	/// if none exists.
	/// </summary>
	public static GeneralScript Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<GeneralScript>();
				
				if (_instance == null) {
					GameObject go = new GameObject("GeneralScript");
					_instance = go.AddComponent<GeneralScript>();
				}
			}	
			
			return _instance;
		}
		
		
}

	void Awake()
	{
		// A huge limit means arrows never run out unless MissionStart sets a hard-mode limit.
		countArrowToWin = 99999;
		pointsTimer = 0.5f;
		if ( PlayerPrefs.GetInt("isHard", 0) == 1)
			isHard = true;

		// Needs an object named "CanvasGame" with a GameManager; MissionStart runs here so that
		// WindHave is set before Start reads it.
		GM = GameObject.Find("CanvasGame").GetComponent<GameManager>();
		MissionStart ();
		ShootTimer = 10;
	}

	public GameObject particle;
	public bool isMan;
	public float timer;
	public bool isCameraArrow;

	// Use this for initialization
	void Start ()
	{




		// Money starts from the saved "YourMoney" balance that GameManager.Win adds to and Save
		// writes back.
		Money = PlayerPrefs.GetInt ("YourMoney");
		// selectedBow is written by the shop and indexes both bows and BowAnimM, so the two arrays
		// must line up.
		selectedBow = PlayerPrefs.GetInt("selectedBow");
		foreach(var i in bows)
		{
			i.SetActive(false);
		}
		bows[selectedBow].SetActive(true);
		BowAnim = BowAnimM[selectedBow];
		Debug.Log("COUNT" + selectedBow);
		SkyThis = RenderSettings.skybox;
		// Animator speed 0 holds the bow pose until something else changes the speed.
		BowAnim.speed = 0;
		// Wind speed is drawn once per level load, and the same value drives both the label and
		// the sky rotation.
		if (WindHave)
			WindSpeedForText = WindSpeed = Random.Range(WindSpeedMin, WindSpeedMax);
	}

	public GameObject[] bottles;

	public GameObject[] peoples;
	public GameObject[] bows;

	/// <summary>
	/// Read from the "isHard" key in Awake; it switches arrow limits, goals and rewards.
	/// </summary>
	public bool isHard;

	public int countPeoples;
	public int countBottles;


	public int countArrows;
	/// <summary>
	/// The number of arrows allowed in hard mode; Update calls Lose when countArrows reaches it
	/// without a win.
	/// </summary>
	public int countArrowToWin;
	public Text countArrowsText;

	public void MissionStart()
	{

		// Each range activates the first n entries of peoples: levels 1-2 one, 3-8 two, 9-11
		// eight, 12 fifteen, 13 one, 14-15 two, 16 three, 17 ten, and 18 and above fifteen. Wind
		// is switched on for levels 3-5 and 7-8.
		if (PlayerPrefs.GetInt ("levelCurrent") <= 2)
		{
			peoples[0].SetActive(true);
		}
		if (PlayerPrefs.GetInt ("levelCurrent") >= 3 && PlayerPrefs.GetInt ("levelCurrent") <= 5)
		{
			for (int i =0; i<= 1;i++)
			{
				peoples[i].SetActive(true);	
			}
			WindHave = true;
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 6)
		{
			
			for (int i =0; i<= 1;i++)
			{
				peoples[i].SetActive(true);	
			}
		}
		
		if (PlayerPrefs.GetInt ("levelCurrent") >= 7 && PlayerPrefs.GetInt ("levelCurrent") <= 8)
		{
			
			for (int i =0; i<= 1;i++)
			{
				peoples[i].SetActive(true);	
			}
			WindHave = true;
		}
		
		if (PlayerPrefs.GetInt ("levelCurrent") >= 9 && PlayerPrefs.GetInt ("levelCurrent") <= 11)
		{
			
			for (int i =0; i<= 7;i++)
			{
				peoples[i].SetActive(true);	
			}
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 12)
		{
			for (int i =0; i<= 14;i++)
			{
				peoples[i].SetActive(true);	
			}
		}


		if (PlayerPrefs.GetInt ("levelCurrent") == 13)
		{

			peoples[0].SetActive(true);	

		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 14)
		{

			for (int i =0; i<= 1;i++)
			{
				peoples[i].SetActive(true);	
			}


		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 15)
		{

			for (int i =0; i<= 1;i++)
			{
				peoples[i].SetActive(true);	
			}

		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 16)
		{
			for (int i =0; i<= 2;i++)
			{
				peoples[i].SetActive(true);	
			}
		}
		if (PlayerPrefs.GetInt ("levelCurrent") == 17)
		{
			for (int i =0; i<= 9;i++)
			{
				peoples[i].SetActive(true);	
			}
		}

		if (PlayerPrefs.GetInt ("levelCurrent") >= 18)
		{
			for (int i =0; i<= 14;i++)
			{
				peoples[i].SetActive(true);	
			}
		}





		// Sets the mission text and hard-mode arrow limits per level; for example, level 9 hard
		// asks for 10 bottles with 15 arrows, and normal asks for 7. Hard limits exist only for
		// levels 1-10, so later levels keep the 99999 default.
		if(PlayerPrefs.GetInt ("levelCurrent") == 1)
		{
			if (isHard)
				countArrowToWin = 2;
			MissionText.text = "Knock off 1 bottle";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 2 ||PlayerPrefs.GetInt ("levelCurrent") == 3)
		{
			if (isHard)
				countArrowToWin = 2;
			MissionText.text = "Knock off 2 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 4)
		{
			if (isHard)
				countArrowToWin = 4;
			MissionText.text = "Knock off 3 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 5)
		{
			if (isHard)
				countArrowToWin = 5;
			MissionText.text = "Knock off 4 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 6)
		{
			if (isHard)
			{
				MissionText.text = "Knock off 5 bottles";
				countArrowToWin = 5;
			}
			else
				MissionText.text = "Knock off 4 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 7)
		{
			if (isHard)
				countArrowToWin = 7;
			MissionText.text = "Knock off 5 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 8)
		{
			if (isHard)
			{
				MissionText.text = "Knock off 8 bottles";
				countArrowToWin = 10;
			}
			else
				MissionText.text = "Knock off 5 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 9)
		{
			if (isHard)
			{
				MissionText.text = "Knock off 10 bottles";
				countArrowToWin = 15;
			}
			else
				MissionText.text = "Knock off 7 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 10)
		{
			if (isHard)
			{
				MissionText.text = "Knock off 15 bottles";
				countArrowToWin = 20;
			}
			else
				MissionText.text = "Knock off 10 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 11)
		{
			MissionText.text = "Knock off 12 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 12)
		{
			MissionText.text = "Knock off 15 bottles";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 13)
		{
			MissionText.text = "Knock off 1 bottle";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 14)
		{
			MissionText.text = "Knock off 2 bottle";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 15)
		{
			MissionText.text = "Knock off 3 bottle";
		}
		if(PlayerPrefs.GetInt ("levelCurrent") == 16)
		{
			MissionText.text = "Knock off 5 bottle";
		}

		if(PlayerPrefs.GetInt ("levelCurrent") == 17)
		{
			MissionText.text = "Knock off 10 bottle";
		}

		if(PlayerPrefs.GetInt ("levelCurrent") == 18)
		{
			MissionText.text = "Knock off 15 bottle";
		}

		if(PlayerPrefs.GetInt ("levelCurrent") == 19)
		{
			MissionText.text = "Knock off 20 bottle";
		}

		if(PlayerPrefs.GetInt ("levelCurrent") == 20)
		{
			MissionText.text = "Knock off 25 bottle";
		}

		if(PlayerPrefs.GetInt ("levelCurrent") == 21)
		{
			MissionText.text = "Knock off 30 bottle";
		}

	}

	/// <summary>
	/// Writes Money to "YourMoney", the balance Shop loads.
	/// </summary>
	public void Save()
	{
		PlayerPrefs.SetInt("YourMoney", Money);
	}

	/// <summary>
	/// Goes through GameManager.Win, which sets isWin; NoLose is set afterwards.
	/// </summary>
	public void WinScreen()
	{
		GameObject.Find("CanvasGame").GetComponent<GameManager>().Win();
		NoLose = true;
	}

	/// <summary>
	/// What the touch control calls on release: counts the arrow, shoots it and follows it with
	/// the arrow camera.
	/// </summary>
	public void Shoot()
	{
		countArrows++;
		Instantiate(ShootPrefab);
		Camera1.SetActive(false);
		Camera2.SetActive(true);
		isCameraArrow = true;
	}

	public int countArrow;
	int id;
	public int currentBottles;

	int selectedBow;

	public bool isRotate;

	private float skyRotation;

	public int Money;

	public bool isWin;



	public GameObject ScrenDontTouch;

	void Update ()
	{

		// Hard mode shows used and allowed arrows, for example "ARROWS: 3/10".
		if(isHard)
			countArrowsText.text = "ARROWS: " + countArrows.ToString() + "/" +countArrowToWin.ToString();
		else
			countArrowsText.text = "ARROWS: " + countArrows.ToString();


			// Once isMan is set, Lose follows after one second of scaled time, and then the flag
			// and timer reset.
			if(isMan)
			{
				timer+= Time.deltaTime;
				if(timer>= 1)
				{
					GM.Lose();
				
					timer= 0;
					isMan = false;
				}
			}


	



		// HitThisSheet starts a 0.5 s delay. After it, the bottle count is shown, a Point object
		// is spawned, the bottle particle is destroyed and the goal is checked once.
		if (HitThisSheet == true)

		{		
			pointsTimer-= Time.deltaTime;
			
			if(pointsTimer <= 0)
			{
				particle = GameObject.Find("ParticleBottle(Clone)");
				HitThisSheet = false;
				pointsTimer = 0.5f;
				Points.text = currentBottle.ToString();
				Instantiate (Point);


				// While isMan is set, the arrow camera stays on.
				if(isMan == false)
				{
					Camera1.SetActive(true);
					Camera2.SetActive(false);
				}
				isCameraArrow = false;

				Destroy(particle);



		// Goals match MissionText; for example, level 6 needs 5 bottles in hard mode and 4
		// otherwise, while levels 13-21 have the same goal in both modes.
		if(PlayerPrefs.GetInt ("levelCurrent") == 1 && currentBottle >= 1)
			{
				WinScreen();
			}

			if(PlayerPrefs.GetInt ("levelCurrent") >= 2 &&
			   PlayerPrefs.GetInt ("levelCurrent") <= 3 && currentBottle >= 2)
			{
				WinScreen();
			}

		if(PlayerPrefs.GetInt ("levelCurrent") == 4 && currentBottle >= 3)
			{

				WinScreen();
			}
		if(PlayerPrefs.GetInt ("levelCurrent") >= 5 && PlayerPrefs.GetInt ("levelCurrent") < 6 && currentBottle >= 4)
			{

				WinScreen();
			}

		if(PlayerPrefs.GetInt ("levelCurrent") == 6)
			{
				if (isHard)
				{
					if (currentBottle >= 5)
					{
						WinScreen();
					}
				}
				else
				{
					if(currentBottle >= 4)
					{	

						WinScreen();
					}
				}
			}




			if(PlayerPrefs.GetInt ("levelCurrent") >= 7 && PlayerPrefs.GetInt ("levelCurrent") < 8 && currentBottle >= 5)
			{
				
				WinScreen();
			}
			if(PlayerPrefs.GetInt ("levelCurrent") == 8)
			{
					if (isHard)
				{
					if (currentBottle >= 8)
					{
						WinScreen();
					}
				}
				else
				{
					if(currentBottle >= 5)
					{	
						
						WinScreen();
					}
				}
			}

			
			if(PlayerPrefs.GetInt ("levelCurrent") == 9)
			{
				if (isHard)
				{
					if (currentBottle >= 10)
					{
						WinScreen();
					}
				}
				else
				{
					if(currentBottle >= 7)
					{	
						
						WinScreen();
					}
				}
			}
			if(PlayerPrefs.GetInt ("levelCurrent") == 10)
			{
				if (isHard)
				{
					if (currentBottle >= 15)
					{
						WinScreen();
					}
				}
				else
				{
					if(currentBottle >= 10)
					{	
						
						WinScreen();
					}
				}
			}
		if(PlayerPrefs.GetInt ("levelCurrent") == 11 && currentBottle >= 12)
			{

				WinScreen();
			}
		if(PlayerPrefs.GetInt ("levelCurrent") == 12 && currentBottle >= 15)
			{

				WinScreen();
			}
		if(PlayerPrefs.GetInt ("levelCurrent") == 13 && currentBottle >= 1)
			{

				WinScreen();
			}

		if(PlayerPrefs.GetInt ("levelCurrent") == 14 && currentBottle >= 2)
			{

				WinScreen();
			}
		if(PlayerPrefs.GetInt ("levelCurrent") == 15 && currentBottle >= 3)
			{

				WinScreen();
			}

		if(PlayerPrefs.GetInt ("levelCurrent") == 16 && currentBottle >= 5)
			{

				WinScreen();
			}

		if(PlayerPrefs.GetInt ("levelCurrent") == 17 && currentBottle >= 10)
			{

				WinScreen();
			}
		if(PlayerPrefs.GetInt ("levelCurrent") == 18 && currentBottle >= 15)
			{
				
				WinScreen();
			}

		if(PlayerPrefs.GetInt ("levelCurrent") == 19 && currentBottle >= 20)
			{

				WinScreen();
			}
		if(PlayerPrefs.GetInt ("levelCurrent") == 20 && currentBottle >= 25)
			{

				WinScreen();
			}
		if(PlayerPrefs.GetInt ("levelCurrent") == 21 && currentBottle >= 30)
			{

				WinScreen();
			}



			// Checked only as a hit resolves. In hard level 8 with 10 arrows, the tenth shot's hit
			// brings countArrowToWin - countArrows to 0 and calls Lose, unless the win checks
			// above already set isWin.
			if(isWin == false)
			if(countArrowToWin - countArrows <= 0)
				{
					
					FindObjectOfType<GameManager>().Lose();
				}
			
			}
		}
		// The format " 0 " prints the integer between spaces, so 150 shows as " 150 ".
		ShootPoint.text = Money.ToString(" 0 ");
		


		WindSpeedText.text = WindSpeedForText.ToString("0.0");

		// Each unit of WindSpeed adds 100 per second to _Rotation; for example, wind 0.3 adds 30
		// per second.
		skyRotation+=(Time.deltaTime * (WindSpeed*100));
		SkyThis.SetFloat("_Rotation", skyRotation);

	

		if (ArrowTurn == true) {
			BowAnim.Play (null);
		} 
	}


}
