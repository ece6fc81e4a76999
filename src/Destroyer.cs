/*
 * Counts Life down each frame, scaled or unscaled, and destroys its object once it drops below
 * zero.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour 
{	
	public bool IsUnscaledTimer;
	public float Life = 1f;

	void Update()
	{
		if (IsUnscaledTimer) Life -= Time.unscaledDeltaTime;
		else Life -= Time.deltaTime;
		
		if (Life < 0) Destroy (gameObject);
	}

}
