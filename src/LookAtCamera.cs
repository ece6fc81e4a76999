using UnityEngine;

public class LookAtCamera : MonoBehaviour {

	public GameObject Target;

	/// <summary>
	/// Re-finds the arrow every frame by clone name; it follows whichever "arrow(Clone)" Find
	/// returns, and holds still while there is none.
	/// </summary>
	void Update () {
		Target = GameObject.Find ("arrow(Clone)");
		if (Target != null)
			transform.LookAt (Target.transform);
	}
}
