/*
 * Spawns the bottle prefab picked by the saved "Bottle" index from GameManager.Bottles at this
 * spot, parented to this object.
 */
using UnityEngine;

public class PlaceBottle : MonoBehaviour {
	public GameManager gm;
	int id;
	GameObject bottle;
	public GameObject target;
	// Use this for initialization
	void Start () {
		id =PlayerPrefs.GetInt ("Bottle", 0);
		gm = GameObject.Find("CanvasGame").GetComponent<GameManager> ();
		bottle = Instantiate(gm.Bottles[id], transform.position, transform.rotation);	
		bottle.transform.parent = transform;
	}


}
