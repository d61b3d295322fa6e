/*
 * Turns an enemy toward the object tagged Target and fires at it while it is within 30 units.
 * Update measures the distance and latches isAttacking, which is never cleared here. FixedUpdate
 * then runs Attack and the Shooting cycle. EnemyGunShots spawns sound and bullet objects and
 * flashes the muzzle, and a timer started by the first shot gates hit-scan damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyControllerForTop : MonoBehaviour {

	public GameObject target;
	public Animator enemyAnim;
	public float damageAmt = 0.5f;
	public bool isAttacking;

	public Transform aimPoint;
	public GameObject shootSound;
	public GameObject bulletInstantiate;

	/// <summary>
	/// Number of EnemyGunShots calls between spawned shots; the countdown runs from 20 to 0, so one
	/// shot every 21 calls.
	/// </summary>
	private int shootFrames = 20;
	private int currentFrame;
	private float muzzleFlashReduction = 6.5f;
	public Transform muzzleFlash;

	public RaycastHit hit;
	public bool rayCastStart ;
	public float rayCastTime;
	public bool rayCastTimeStart;


	[HideInInspector]
	public Color muzzleFlashColor = new Color(1f,1f,1f,0f);
	private int muzzleShootFrames = 10;
	private int muzzleCurrentFrame = 3;

	public float idleDelayTimer = 3f; 
	public float reloadTimer = 3f;
	public float shootingTimer= 6f;

	public float distance;
	public bool isReloading;
	public bool isShooting;

	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag ("Target");
		enemyAnim = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {


		distance = Vector3.Distance (transform.position, target.transform.position );
		if(distance <= 30f)
		{
			isAttacking = true;
		}

		// After the first shot starts this timer, rayCastStart turns true after 2 seconds.
		// DamageAppliedtoPlayer clears both, so damage lands at most once per 2-second window.
		if (rayCastTimeStart) 
		{
			rayCastTime += Time.deltaTime;
			if(rayCastTime >= 2f)
			{
				rayCastStart = true;
			}
		}
	}

	void FixedUpdate()
	{
		if (isAttacking) 
		{
			Attack ();
		}
	}

	public void Attack()
	{
		transform.LookAt (target.transform.position);


		if (distance <= 30f) {
			aimPoint.transform.LookAt (target.transform.position);
			Shooting ();
		} else 
		{
			enemyAnim.SetBool ("Shoot", false);
		}
	}

	public void Shooting()
	{
		// Trace: shootingTimer counts 6 seconds of physics steps down. Then reloadTimer counts 3
		// down to 0 and restores shootingTimer to 6, and the next firing call sets reloadTimer
		// back to 3.
		if (shootingTimer > 0 ) {
			reloadTimer = 3f; 
			shootingTimer -= Time.deltaTime;
			enemyAnim.SetBool ("Reload", false);
			enemyAnim.SetBool ("Shoot", true);
			isShooting = true;
			isReloading = false;
			EnemyGunShots ();
		} else {
			reloadTimer -= Time.deltaTime;
			if (reloadTimer <= 0f) {
				shootingTimer = 6f;
			}
			enemyAnim.SetBool ("Reload", true);
			isShooting = false;
			isReloading = true;
		}
	}

	 public void DamageAppliedtoPlayer()
	{
		// Raycast has no distance limit, so the ×100 only scales a direction; only a first hit
		// carrying FPSPlayer takes damage.
		Vector3 rayDirection = aimPoint.transform.TransformDirection (Vector3.forward * 100);
		
		if (Physics.Raycast (aimPoint.transform.position, rayDirection, out hit)) 
		{
			if (hit.collider.gameObject.GetComponent<FPSPlayer> ()) 
			{
				hit.collider.gameObject.GetComponent<FPSPlayer> ().ApplyDamage (damageAmt, null, false);
			}
		}
		rayCastStart = false;
		rayCastTime = 0;

	}

	void EnemyGunShots()
	{
		if (currentFrame == 0)
		{
			Instantiate(shootSound, transform.position, transform.rotation);
			Instantiate(bulletInstantiate, aimPoint.transform.position, aimPoint.transform.rotation);
			rayCastTimeStart = true;
			 if (rayCastStart) 
			 {
				 DamageAppliedtoPlayer ();
			 }
			currentFrame = shootFrames;
		}
		else
		{
			currentFrame -= 1;
		}
		// isShooting is always true on entry from Shooting, so the flash shows for one call, then
		// stays off for 10.
		if (muzzleCurrentFrame == 0 && isShooting) 
		{
			muzzleFlash.GetComponent<Renderer> ().enabled = true;
			muzzleFlashColor = muzzleFlash.GetComponent<Renderer> ().material.GetColor ("_TintColor");
			muzzleCurrentFrame = muzzleShootFrames;
			Debug.Log ("MuzzleFlash");
		} else 
		{
			muzzleCurrentFrame -= 1;
			muzzleFlash.GetComponent<Renderer> ().enabled = false;
		}
		Debug.Log ("MuzzleFlash"+ muzzleCurrentFrame);
	}
}
