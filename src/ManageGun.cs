/*
 * Fires a projectile from SpawnProjectile every projectileDelay seconds, names it with this
 * object's name and a running count, parents it under projectileParent, and plays a gunshot.
 */
using UnityEngine;

public class ManageGun : MonoBehaviour {
	public float projectileDelay = 1f;
	private ProjectileType typeProjectile;
	private float nextProjectileTime;
	public Transform projectileParent;
	public GameObject ProjectileNormal;
	public Transform SpawnProjectile;
	public AudioClip GunShotSound;
	private int numProjectile;
	public Transform target;
	
	void Start () {
		// Starting at the current time makes the first shot fire on the first Update.
		nextProjectileTime = Time.time;
	}

	
	void Update () {
		if (Time.time >= nextProjectileTime) {
			GameObject Projectile = Instantiate(ProjectileNormal, SpawnProjectile.position, transform.rotation)as GameObject;
			Projectile.name = "Projectile_" + gameObject.name + "_" + numProjectile++;
			Projectile.transform.parent = projectileParent;
			nextProjectileTime = Time.time + projectileDelay;
			audio.PlayOneShot (GunShotSound);
		}
	}
}
