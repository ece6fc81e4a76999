/*
 * An empty component whose Awake does nothing, so attaching it has no effect.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour {

	void Awake () {

	}
}
