/*
 * Sends Kill to any Player-tagged collider that enters this trigger.
 */
using UnityEngine;

public class Pointe : MonoBehaviour {
	
	void Start () {
		
	}
	
	void Update () {
		
	}
	
	void OnTriggerEnter2D (Collider2D other){
		if (other.tag == "Player"){
			other.SendMessage ("Kill", SendMessageOptions.DontRequireReceiver);
		} 
	}
}
