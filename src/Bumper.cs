/*
 * Plays a random bump sound when a Player-tagged collider enters the trigger, and pushes it with
 * bumperForce each physics step while it stays inside.
 */
using UnityEngine;

public class Bumper : MonoBehaviour {
	public Vector2 bumperForce;
	public AudioClip[] bumpSound;
	private int index;
	
	void Start () {
	
	}

	void Update () {
		
	}

	void OnTriggerEnter2D (Collider2D other){
		if (other.tag == "Player"){
			index = Random.Range(0, bumpSound.Length);
			audio.PlayOneShot (bumpSound[index]);
		} 
	}
	void OnTriggerStay2D (Collider2D other){
		if (other.tag == "Player"){	
			other.rigidbody2D.AddForce (bumperForce);
		} 
	}
}
