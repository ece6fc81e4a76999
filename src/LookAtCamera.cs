using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	public GameObject Target;

	/// <summary>
	/// Re-finds the arrow every frame by clone name; it follows whichever "arrow(Clone)" Find
	/// returns.
	/// </summary>
	void Update () {
		Target = GameObject.Find ("arrow(Clone)");
		transform.LookAt (Target.transform);
	}
}
