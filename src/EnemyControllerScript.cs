/*
 * Drives a guard that walks a NavMeshAgent between patrolingPoints until one of six vision rays
 * hits a collider tagged Player, then chases the Target-tagged object and shoots at it.
 * isAttacking is static, so one guard's sighting switches every instance to Attack, and Start on
 * any instance clears it for all; nothing shown resets it afterwards. Each physics step runs
 * either Attack, or Movement plus FixedRaycasts. Within stopping distance, Attack hands off to
 * Shooting, which alternates firing and reloading, and EnemyGunShots spawns shots and applies
 * hit-scan damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyControllerScript : MonoBehaviour {

	public GameObject target;
	public Animator enemyAnim;
	public float damageAmt = 0.5f;
	public float stopingDistanceFromPlayer = 6f;
	public static bool isAttacking = false;

	public Transform[] patrolingPoints;
	public int patrolingPointsIndex;
	public NavMeshAgent enemyNavAgent;
	public Transform aimPoint;
	public GameObject shootSound;
	public GameObject bulletInstantiate;

	private int shootFrames = 20;
	private int currentFrame;
	private float muzzleFlashReduction = 6.5f;
	public Transform muzzleFlash;

	public RaycastHit hit;
	public bool rayCastStart ;
	public float rayCastTime;
	public bool rayCastTimeStart;

	/// <summary>
	/// -1 sets every bit, so by default the rays test all layers.
	/// </summary>
	public LayerMask obstacleLayers = -1;
	/// <summary>
	/// Lengths in world units of the ±45° (wide), ±15° (tight) and ±80° (side) vision rays.
	/// </summary>
	public int wideRayLength = 20;
	public int tightRayLength = 20;
	public int sideRayLength = 3;

	[HideInInspector]
	public Color muzzleFlashColor = new Color(1f,1f,1f,0f);
	private int muzzleShootFrames = 10;
	private int muzzleCurrentFrame = 3;

	public bool shootTime = true;
	public float idleDelayTimer = 3f; 
	/// <summary>
	/// This starting value matters only before the first firing call, because each firing call
	/// resets it to 2.
	/// </summary>
	public float reloadTimer = 1.3f;
	public float shootingTimer= 2f;
	private bool isReloadOnce;
	public float shootTimer;
	public bool shootTimerStart;

	public bool isReloading;
	public bool isShooting;

	// Use this for initialization
	void Start () {
		isAttacking = false;
		muzzleFlash.GetComponent<Renderer> ().enabled = false;
		target = GameObject.FindGameObjectWithTag ("Target");
		enemyAnim = GetComponent<Animator> ();
		enemyNavAgent = GetComponent <NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate()
	{
		if (isAttacking) 
		{
			Attack ();
		} 
		else 
		{
			Movement ();
			FixedRaycasts ();
		}			
	}

	public void Movement()
	{
		// patrolingPoints must be non-empty and patrolingPointsIndex inside it, or this indexing
		// throws.
		enemyNavAgent.SetDestination (patrolingPoints [patrolingPointsIndex].transform.position);
		// Within 1 unit of the point the guard idles. Trace with three points: at indexes 0 and 1
		// it waits 3 seconds before advancing, and at index 2 it resets to 0 at once, with no
		// wait.
		if (enemyNavAgent.remainingDistance <= 1) 
		{
			enemyAnim.SetBool ("Idle", true);
			enemyAnim.SetBool ("Walk", false);
			if (patrolingPointsIndex < patrolingPoints.Length -1) 
			{
				idleDelayTimer -= Time.deltaTime;
				if(idleDelayTimer <= 0)
				{
					patrolingPointsIndex ++;
					idleDelayTimer = 3f;
				}
			}
			else
			{
				patrolingPointsIndex = 0;
			}
		}
		else
		{
			enemyAnim.SetBool ("Idle", false);
			enemyAnim.SetBool ("Walk", true);
		}
	}

	void FixedRaycasts()
	{	
		// The fan is built by rotating the guard's forward direction about its up axis.
		Vector3 rayDirection = transform.TransformDirection(Vector3.forward);
		// Eye point is 1 unit above the guard's world position.
		Vector3 eyePoint = new Vector3 (transform.position.x, transform.position.y + 1f, transform.position.z );
		// The rays are drawn white at full length for the editor view and redrawn red where they
		// hit.
		Debug.DrawRay(eyePoint, Quaternion.AngleAxis(45, transform.up) * rayDirection * wideRayLength , Color.white);
		Debug.DrawRay(eyePoint, Quaternion.AngleAxis(-45, transform.up) * rayDirection * wideRayLength ,  Color.white);
		Debug.DrawRay(eyePoint, Quaternion.AngleAxis(15, transform.up) * rayDirection * tightRayLength ,  Color.white);
		Debug.DrawRay(eyePoint, Quaternion.AngleAxis(-15, transform.up) * rayDirection * tightRayLength ,  Color.white);
		Debug.DrawRay(eyePoint,Quaternion.AngleAxis(80, transform.up)  * rayDirection* sideRayLength ,  Color.white);
		Debug.DrawRay(eyePoint,Quaternion.AngleAxis(-80, transform.up)  * rayDirection* sideRayLength ,  Color.white);
		RaycastHit hit = new RaycastHit(); 
		// Each ray reports only its first hit, so an obstacle in front hides the player. Trigger
		// colliders and hits whose root is this guard are skipped, and a hit tagged Player latches
		// isAttacking.
		if (Physics.Raycast(eyePoint, Quaternion.AngleAxis(45, transform.up) * rayDirection, out hit, wideRayLength, obstacleLayers.value) && hit.collider.isTrigger == false && (hit.transform.root != transform)) 
		{
			Debug.DrawRay(eyePoint, Quaternion.AngleAxis(45, transform.up) * rayDirection * wideRayLength , Color.red);
			
			if(hit.collider.tag == "Player")
			{
				isAttacking = true;
			}
		}
		if (Physics.Raycast(eyePoint, Quaternion.AngleAxis(-45, transform.up) * rayDirection, out hit, wideRayLength, obstacleLayers.value) && hit.collider.isTrigger == false && (hit.transform.root != transform))  
		{
			Debug.DrawRay(eyePoint, Quaternion.AngleAxis(-45, transform.up) *  rayDirection * wideRayLength , Color.red);
			if(hit.collider.tag == "Player")
			{
				isAttacking = true;
			}
		}
		
		if (Physics.Raycast(eyePoint, Quaternion.AngleAxis(15, transform.up) * rayDirection, out hit, tightRayLength, obstacleLayers.value) && hit.collider.isTrigger == false && (hit.transform.root != transform))  
		{
			Debug.DrawRay(eyePoint, Quaternion.AngleAxis(15, transform.up) *  rayDirection * tightRayLength , Color.red);
			if(hit.collider.tag == "Player")
			{
				isAttacking = true;
			}
		}
		if (Physics.Raycast(eyePoint, Quaternion.AngleAxis(-15, transform.up) * rayDirection, out hit, tightRayLength, obstacleLayers.value) && hit.collider.isTrigger == false && (hit.transform.root != transform))
		{
			Debug.DrawRay(eyePoint, Quaternion.AngleAxis(-15, transform.up) *  rayDirection * tightRayLength , Color.red); 
			if(hit.collider.tag == "Player")
			{
				isAttacking = true;
			}
		}
		
		// With sideRayLength 3, the flank rays notice the player only at close range.
		if (Physics.Raycast(eyePoint, Quaternion.AngleAxis(80, transform.up) * rayDirection, out hit, sideRayLength, obstacleLayers.value) && hit.collider.isTrigger == false  && (hit.transform.root != transform) )
		{
			Debug.DrawRay(eyePoint, Quaternion.AngleAxis(80, transform.up) *  rayDirection * sideRayLength , Color.red);
			if(hit.collider.tag == "Player")
			{
				isAttacking = true;
			}
		}
		if (Physics.Raycast(eyePoint, Quaternion.AngleAxis(-80, transform.up) * rayDirection, out hit, sideRayLength, obstacleLayers.value) && hit.collider.isTrigger == false  && (hit.transform.root != transform))
		{
			Debug.DrawRay(eyePoint, Quaternion.AngleAxis(-80, transform.up) *  rayDirection * sideRayLength, Color.red);
			if(hit.collider.tag == "Player")
			{
				isAttacking = true;
			}
		}
	}

	public void Attack()
	{
		// The destination is retargeted every step, and remainingDistance is compared with
		// stopingDistanceFromPlayer (default 6).
		enemyNavAgent.SetDestination (target.transform.position);
		transform.LookAt (target.transform.position);
		if (enemyNavAgent.remainingDistance <= stopingDistanceFromPlayer) 
		{
			enemyAnim.SetBool ("Run", false);
			Shooting ();
		} 
		else
		{
				// Out of range: stop shooting, hide the flash and run at speed 3, halting short by
				// the same distance.
				enemyNavAgent.speed = 3f;
				enemyAnim.SetBool ("Shoot", false);
				muzzleFlash.GetComponent<Renderer>().enabled = false;
				enemyAnim.SetBool ("Run", true);
				enemyNavAgent.stoppingDistance = stopingDistanceFromPlayer;
		}
	}

	public void Shooting()
	{
		// Trace: shootingTimer counts 2 seconds down. Then reloadTimer counts 2 down to 0 and
		// restores shootingTimer to 2, and the next firing call sets reloadTimer back to 2.
		if (shootingTimer > 0 ) {
			reloadTimer = 2f; 
			shootingTimer -= Time.deltaTime;
			enemyAnim.SetBool ("Reload", false); 
			enemyAnim.SetBool ("Idle", false);
			enemyAnim.SetBool ("Shoot", true);
			isReloadOnce = true;
			isShooting = true;
			isReloading = false;
			EnemyGunShots ();
		} else {
			reloadTimer -= Time.deltaTime;
			if (reloadTimer <= 0f) {
				shootingTimer = 2f;
			}
			enemyAnim.SetBool ("Shoot", false);
			muzzleFlash.GetComponent<Renderer> ().enabled = false;
			shootTimerStart = true;
			shootTime = false;
			enemyAnim.SetBool ("Idle", true);
			enemyAnim.SetBool ("Walk", false);
			isShooting = false;
			isReloading = true;
		}
	}

	public void DamageAppliedtoPlayer()
	{
		Vector3 rayDirection = aimPoint.transform.TransformDirection (Vector3.forward * 100);
		
		// Only the direction of the ×100 vector matters, as Raycast has no limit; damage lands
		// only if the first collider hit carries FPSPlayer.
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
		// currentFrame resets to 20 and counts down, so a shot spawns every 21 calls. A shot
		// damages only if a muzzle flash set rayCastStart since the last damaging shot. Trace:
		// shots at calls 1, 22, 43 and flashes at 4, 15, 26, so the first shot deals none and each
		// later one does.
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
		// isShooting is always true on entry from Shooting, so the flash lights for one call and
		// stays off for the next 10.
		if (muzzleCurrentFrame == 0 && isShooting) 
		{
			rayCastStart = true;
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
