/*
 * Moves a projectile each frame according to its type. It is removed after two seconds, or when it
 * hits a Player, which it sends Kill. Normal flies along the negative local x axis. Heavy homes on
 * a target set by SetTarget. The type falls back to Normal whenever no target is held.
 */
using UnityEngine;
using System.Collections;


public enum ProjectileType {
	Normal,
	Heavy,
}

public class Projectile : MonoBehaviour {
	public ProjectileType type = ProjectileType.Normal;
	public Transform focus;
	private Transform target;
	public Vector3 direction;
	public float NormalSpeed = 10f;
	public int NormalDamage =10;
	public int HeavySpeed = 5;
	public int HeavyDamage = 20;
	public GameObject ParticleShot;

	IEnumerator Start () {
		yield return new WaitForSeconds (2);
		Destroy (this.gameObject);
	}
	
	void Update () {
		switch(type) {
		case ProjectileType.Normal: 
			ProjectileNormal();
			break;
		case ProjectileType.Heavy: 
			ProjectileHeavy();
			break;
		default:
			break;
		};

		// A projectile set to Heavy in the Inspector without SetTarget turns Normal after its
		// first frame.
		if(target == null)
			type = ProjectileType.Normal;
	}
	
	void ProjectileNormal() {
		this.transform.position += -this.transform.right * (NormalSpeed * Time.deltaTime);
	}

	void ProjectileHeavy() {
		// Closes on the target at HeavySpeed units per second, scaled by frame time like Normal.
		if(target != null)
			this.transform.position = Vector3.MoveTowards(this.transform.position, target.position, HeavySpeed * Time.deltaTime);
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.tag == "Player"){
			other.SendMessage ("Kill", SendMessageOptions.DontRequireReceiver);
			Destroy (this.gameObject);
		}
	}
	public void SetTarget(Transform newTarget, ProjectileType typeProjectile) {		
		type = typeProjectile;
		target = newTarget;
		transform.LookAt(newTarget.position);
	}
}
