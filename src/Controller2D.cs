/*
 * Drives one player: reads the axis and action button chosen by playerNum, sets horizontal
 * velocity, flips the sprite by its x scale, and jumps only when a short downward ray finds
 * ground. Hazards reach Kill by SendMessage. Kill plays a sound, leaves a marker object under
 * tagParent, and asks the main camera's Respawn to move this player back to the level's spawn
 * point. Door raises Score, and Update shows it each frame.
 */
using UnityEngine;


public class Controller2D : MonoBehaviour {
	public float jumpHeight = 10f;
	/// <summary>
	/// Length, in world units, of the downward ground ray cast from the transform position.
	/// </summary>
	public float dist = 0.1f;
	public Transform tagParent;
	public int playerNum;
	public bool isGrounded;
	public GameObject WastedP1;
	public GameObject WastedP2;

	public int Score;
	public UnityEngine.UI.Text ScoreText;

	public AudioClip[] KillSound;

	public GameObject ManageGame;

	/// <summary>
	/// Positive starting x scale; each frame with input, its sign is set to face the direction of
	/// movement.
	/// </summary>
	private float scaleX;
	private int speed = 10;
	private string InputHorriz;
	private string InputAction;


	public bool Action;


	private int index;

	public Animator animator;

	void Start () {

		if (playerNum == 1){
			InputHorriz =  "Horizontal1";
			InputAction = "Action1";
		}

		if (playerNum == 2){
			InputHorriz =  "Horizontal2";
			InputAction = "Action2";
		}
		ManageGame = GameObject.FindGameObjectWithTag("ManageGame");
		// With one player chosen, the second player takes no part in the match.
		if (playerNum == 2 && (ManageGame.GetComponent(typeof(ManageGameScript)) as ManageGameScript).SelectedPlayer == 1){
			this.gameObject.active = false;
		}
		scaleX = this.gameObject.transform.localScale.x;
	}

	void Update () {
		float movement = Input.GetAxis(InputHorriz);
		animator.SetFloat ("AnimMove",movement);

		Action = Input.GetButtonDown(InputAction);

		IsGrounded();

		if (movement < 0) {
			this.gameObject.rigidbody2D.velocity = new Vector3(-speed,this.gameObject.rigidbody2D.velocity.y,0);
			Vector3 localScale = transform.localScale;
			localScale.x = -scaleX;
			transform.localScale = localScale;
		}
		if (movement > 0) {	
			this.gameObject.rigidbody2D.velocity = new Vector3(speed,this.gameObject.rigidbody2D.velocity.y,0);
			Vector3 localScale = transform.localScale;
			localScale.x = scaleX;
			transform.localScale = localScale;
		}
		// Exact zero stops sideways motion at once but keeps vertical velocity, so falls and jumps
		// carry on.
		if (movement == 0){
			this.gameObject.rigidbody2D.velocity = new Vector3(0,this.gameObject.rigidbody2D.velocity.y,0);
		}
		if (Action == true) {
			// GetButtonDown is true only on the frame of the press, and ground is also needed, so
			// holding the button gives one jump.
			if (isGrounded == true) {
				Jump ();
				animator.SetBool ("IsJumping",true);
			}
		}
		if (isGrounded == false) {
			animator.SetFloat ("AnimMove",0);
		}
		ScoreText.text = Score.ToString ();
	}

	void Jump () {
		// Default force mode, so jumpHeight acts as a force for one physics step.
		this.gameObject.rigidbody2D.AddForce (Vector2.up * jumpHeight);
	}

	public void IsGrounded() {
		// The ray starts inside the player's own collider, which it must not meet.
		Physics2D.raycastsStartInColliders = false;
		RaycastHit2D hit = Physics2D.Raycast (this.gameObject.transform.position, -Vector2.up, dist);
		if (!hit) { 
			isGrounded = false;
		} else {
			isGrounded = true;
			animator.SetBool ("IsJumping",false);
		}
	}
	void Kill (){
		index = Random.Range(0, KillSound.Length);
		if (playerNum == 1){
			audio.PlayOneShot (KillSound[index]);
			GameObject WastedClone = Instantiate (WastedP1, this.gameObject.transform.position, Quaternion.identity)as GameObject;
			WastedClone.transform.parent = tagParent;
			Camera.main.SendMessage("Respawn",playerNum,SendMessageOptions.DontRequireReceiver);
		}
		if (playerNum == 2){
			audio.PlayOneShot (KillSound[index]);
			GameObject WastedClone = Instantiate (WastedP2, this.gameObject.transform.position, Quaternion.identity)as GameObject;
			WastedClone.transform.parent = tagParent;
			Camera.main.SendMessage("Respawn",playerNum,SendMessageOptions.DontRequireReceiver);
		}
	}
}
