using UnityEngine;

/// <summary>
/// On the arrow prefab: a struck bottle bursts and is counted, a struck person loses the level, and
/// any strike has GeneralScript judge the result.
/// </summary>
public class Arrow : MonoBehaviour {

	public GameObject ParticleBottle;

	void OnCollisionEnter(Collision collision)
	{
		GameObject g = collision.gameObject;
		if (g.tag == "Bottle")
		{
			Instantiate(ParticleBottle, g.transform.position, g.transform.rotation);
			Destroy(g);
			GeneralScript.Instance.currentBottle++;
		}
		if (g.tag == "People")
			GeneralScript.Instance.isMan = true;
		GeneralScript.Instance.HitThisSheet = true;
	}
}
