/*
 * Scores a level exit once: the first physics step a Player stays in the trigger plays a sound,
 * adds to that player's score and the total, and starts the camera's ChangeMap.
 */
using UnityEngine;

public class Door : MonoBehaviour {
	public int changeMap;
	public AudioClip[] DoorSound;
	private int index;

	void OnTriggerStay2D (Collider2D other){
		if (other.tag == "Player"){
			++changeMap;
			if (changeMap == 1){
				index = Random.Range(0, DoorSound.Length);
				audio.PlayOneShot (DoorSound[index]);
				(other.GetComponentInParent(typeof(Controller2D)) as Controller2D).Score +=1;
				Camera.main.SendMessage("ChangeMap",1);
				(Camera.main.GetComponent(typeof(ManageLevel)) as ManageLevel).totalScore +=1;
				Debug.Log("Score total : " + (Camera.main.GetComponent(typeof(ManageLevel)) as ManageLevel).totalScore);
				}
		} 
	}
}
