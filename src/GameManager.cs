/*
 * Runs the game scene's popups and level flow. Start spawns the World prefab. Win and Lose freeze
 * time, swap the game popup for a result popup, remove any "PointC(Clone)" object and report
 * through GBNHZshow and LANRIDORFlurry. Win also pays a level reward into
 * GeneralScript.Instance.Money and saves it. The scene-loading buttons reset timeScale to 1 first,
 * since Win, Lose and pause leave it at 0.
 */
using UnityEngine;



public class GameManager : MonoBehaviour {

	[Header("Игровые параметры")]

	
	[Header("GUI")]

	public GameObject PopupGame;
	public GameObject PopupPause;
	public GameObject PopupWin;
	public GameObject PopupLose;
	public GameObject PopupShop;

	
	public GameObject[] StarsEnabled;
	public GameObject[] StarsDisabled;
	public GameObject[] Bottles;
	
	
	public UnityEngine.UI.Text TextScores;
	
	
	
	[Header("Главная камера")]
	public Camera CameraMain;	
	public AudioListener CameraAudioListener;
	public int id;

	public GameObject ArrowCamera;

	public GameObject TouchContoller;

	public GameObject World;

	void Start () 
	{

		Instantiate (World);
		// Defaults to level 1 when no level is saved; Win reads this cached value, not the stored
		// key, for its reward.
		levelCurrent = PlayerPrefs.GetInt("levelCurrent", 1);
	}
	
	GameObject pointPopup;

	
	public void OpenGameURL(string sURL) 
	{
		Application.OpenURL(sURL);
	}
	
	void Update()
	{

		// W and L force a win or a loss; P and M do nothing.
		if(Input.GetKeyDown(KeyCode.W))
		{
			Win();
		}
		if(Input.GetKeyDown(KeyCode.L))
		{
			Lose();
		}
		if (Input.GetKeyDown(KeyCode.P))
		{
		}
		if (Input.GetKeyDown(KeyCode.M))
		{
		}
		ftimer += Time.unscaledDeltaTime;
	}

	[Header("Звуки")]
	float ftimer;


	public void ButtonRestart()
	{
		Time.timeScale = 1;
		Application.LoadLevel("Game");
		
	}
	public int levelCurrent;
	public void ButtonNextLevel()
	{		
		Debug.Log ("<color=yellow><b>Уровень "+(PlayerPrefs.GetInt("levelCurrent")+1).ToString()+" загружен</b></color>");

		Time.timeScale = 1;
		// Advances only while below "levelMax", so at the last level the same level reloads; for
		// example, current 4 with max 10 saves 5.
		if(PlayerPrefs.GetInt ("levelCurrent") < PlayerPrefs.GetInt ("levelMax"))
			PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt ("levelCurrent") + 1);

		Application.LoadLevel("Game");

		
	}
	
	public void SoundPlay(string s)
	{
		GameObject.Find(s).GetComponent<AudioSource>().Play();
	}
	
	public void ButtonMainMenu()
	{
		Time.timeScale = 1;
		Application.LoadLevel("Menu");
	}

	public void ButtonPause(bool pauseOn)
	{
		if (pauseOn)
		{
			pointPopup = GameObject.Find("PointC(Clone)");
			Destroy(pointPopup);

			Time.timeScale = 0;
			PopupPause.SetActive(true);
		}
		else 
		{
			Time.timeScale = 1;
			
			PopupPause.SetActive(false);
		}
	}

	public void Win()
	{
		// In hard mode btnPlay is hidden; isWin then stops GeneralScript's out-of-arrows loss
		// check.
		if (GeneralScript.Instance.isHard)
			btnPlay.SetActive(false);
		GeneralScript.Instance.isWin = true;
		
		GBNHZshow.Instance.Show("win");
		GameObject.Find ("LANRIDORFlurry").GetComponent<LANRIDORFlurry>().pSetEventStr ("User Win");

		int countStars = 3;
		
		// Always stores 3 stars under a per-level key, for example "levelStars4" for level 4.
		PlayerPrefs.SetInt("levelStars"+PlayerPrefs.GetInt("levelCurrent").ToString(),countStars);

		pointPopup = GameObject.Find("PointC(Clone)");
		Destroy(pointPopup);
		
		PopupGame.SetActive(false);

		// Hard rewards rise by 30 per level from 300, so level 4 pays 390, and hard levels above
		// 10 pay nothing. Normal mode pays 100 up to level 5, 200 up to 10, 300 up to 15 and 400
		// beyond.
		if (GeneralScript.Instance.isHard)
		{
			if (levelCurrent == 1)
				GeneralScript.Instance.Money += 300;
			else if (levelCurrent == 2)
				GeneralScript.Instance.Money += 330;
			else if (levelCurrent == 3)
				GeneralScript.Instance.Money += 360;
			else if (levelCurrent == 4)
				GeneralScript.Instance.Money += 390;
			else if (levelCurrent == 5)
				GeneralScript.Instance.Money += 420;
			else if (levelCurrent == 6)
				GeneralScript.Instance.Money += 450;
			else if (levelCurrent == 7)
				GeneralScript.Instance.Money += 480;
			else if (levelCurrent == 8)
				GeneralScript.Instance.Money += 510;
			else if (levelCurrent == 9)
				GeneralScript.Instance.Money += 540;
			else if (levelCurrent == 10)
				GeneralScript.Instance.Money += 570;

		}

		else if (levelCurrent <= 5)
			GeneralScript.Instance.Money += 100;
		else if (levelCurrent > 5 && levelCurrent <= 10)
			GeneralScript.Instance.Money += 200;
		else if (levelCurrent > 10 && levelCurrent <= 15)
			GeneralScript.Instance.Money += 300;
		else if (levelCurrent > 15)
			GeneralScript.Instance.Money += 400;
		
		Time.timeScale = 0;
		PopupWin.SetActive(true);
		
		GeneralScript.Instance.Save();
	}

	public GameObject btnPlay;
	public void Lose()
	{
		GameObject.Find ("LANRIDORFlurry").GetComponent<LANRIDORFlurry>().pSetEventStr ("User Lose");
		GBNHZshow.Instance.Show("lose");
		
		Time.timeScale = 0;
		PopupLose.SetActive(true);
		PopupGame.SetActive(false);
		
		pointPopup = GameObject.Find("PointC(Clone)");
		Destroy(pointPopup);
	}
	
	/// <summary>
	/// Undoes the popup swap and time freeze that Lose made, so play can resume.
	/// </summary>
	public void RewardAndContinue()
	{
		PopupLose.SetActive(false);
		PopupGame.SetActive(true);
		Time.timeScale = 1;
	}
	
	void Awake()
	{
		Time.timeScale = 1;
		// Sound is on only when the "sound" key is 1; an unset key reads 0 and mutes the listener.
		// Awake also clears any time freeze left from the previous scene.
		CameraAudioListener.enabled = PlayerPrefs.GetInt ("sound") == 1;
	}

}
