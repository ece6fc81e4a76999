using UnityEngine;

/// <summary>
/// Menu scene settings that the Game reads: the last level, the first level, hard mode and sound.
/// </summary>
public class Menu : MonoBehaviour {

	void Awake()
	{
		PlayerPrefs.SetInt("levelMax", 21);
		PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent", 1));
	}

	public void ButtonHard(bool on)
	{
		PlayerPrefs.SetInt("isHard", on ? 1 : 0);
	}

	public void ButtonSound(bool on)
	{
		PlayerPrefs.SetInt("sound", on ? 1 : 0);
	}
}
