/*
 * Holds j, whose position ManageLevel uses as the level spawn point.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {
	public Transform j;
	
	void Start () {
	}
	void Update () {
	}
}
