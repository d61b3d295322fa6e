using UnityEngine;

public class Explosion : MonoBehaviour {
	
	public float radius = 5.0f;
	public float power = 10.0f;
	public float explosiveLift = 1.0f;
	public float damage = 500.0f;
	
	public Collider[] colliders;
	
	public float hitPoints = 100;
	
	public Transform barrel;
	
	public bool hit;
	
	public bool dead;
	
	public GameObject blastEffect;
	
	public GameObject explosionSound;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ApplyDamage(float damage)
	{
		if (hitPoints - damage > 0)
		{
			hitPoints -= damage;
		}
		else {
			hitPoints=0;
		}
		if (hitPoints <= 0 && !dead) {
			SendMessage("Die");
		}
	}
	/// <summary>
	/// Sets dead first so damage arriving during the blast cannot send Die a second time.
	/// </summary>
	public void Die()
	{
		dead = true;
		
		Instantiate (blastEffect, transform.position, transform.rotation);
		Instantiate (explosionSound, transform.position, transform.rotation);
		ExplosionEffect();
	}
	private void ExplosionEffect()
	{
		
		
		// Every collider within the radius is pushed and damaged, including the barrel's own
		// collider and other barrels, which can chain explosions.
		colliders = Physics.OverlapSphere(transform.position, radius);
		foreach (Collider hit in colliders) 
		{
			if (hit.attachedRigidbody)
			{
				hit.attachedRigidbody.AddExplosionForce(power, transform.position, radius, explosiveLift);
				}
			
			
			// Damage is sent up the hierarchy, which starts at the collider's own object, so each
			// receiver gets ApplyDamage once.
			hit.transform.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver); 
			
		}
		// The barrel is removed only after the blast has been applied to everything in range.
		Destroy(this.gameObject);
	}
}
