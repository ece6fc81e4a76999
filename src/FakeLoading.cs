/*
 * Fakes a loading screen: a bar and a percent label advance at a randomly redrawn speed, and the
 * Menu scene loads once progress passes FakeLoadingTime.
 */
using UnityEngine;
using UnityEngine.UI;

public class FakeLoading : MonoBehaviour {
	
	public Image ProgressBar;
	public Text Progress;
	public float FakeLoadingTime = 3f;
	private float percent;
	private float time;
	private float speed;
	private float speedTimer;
	
	void Awake()
	{
		time = 0;
	}

	void Update () {
		
		speedTimer+= Time.deltaTime * Random.Range(0.25f,1.5f);
		if (speedTimer>1)
		{
			// Speed starts at zero, so nothing moves until this first redraw.
			speed = Random.Range(0.1f,3f);
			speedTimer = 0;
		}
		
		time += Time.deltaTime * speed;
		
		percent = time / FakeLoadingTime;
		ProgressBar.fillAmount = percent;
		Progress.text = "LOADING..." + ((int)(100 * percent)).ToString()  + "%";
		
		if (time > FakeLoadingTime) Application.LoadLevel("Menu");
	}
}
