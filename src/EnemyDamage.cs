/*
 * Holds an enemy's hit points and its death. ApplyDamage lowers them, clamped at zero; Die
 * disables the enemy, adds one to GameManager.enemyDied and starts a timer that Update uses to
 * destroy the object five seconds later.
 */
using UnityEngine;

public class EnemyDamage : MonoBehaviour {
	public float hitPoints=100;
	
	public bool hit;
	public Animator enemyAnimator;
	public GameObject ragdoll;
	public bool dead;
	public bool destroyBody;
	public float timerDestroyBody=0;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if(destroyBody){
			timerDestroyBody += Time.deltaTime;
			if(timerDestroyBody >= 5){
				destroyBody=false;
				Destroy(this.gameObject);
			}
		}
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
		// The dead flag stops repeat hits from counting one enemy twice.
		if (hitPoints <= 0 && !dead) {
			SendMessage("Die");
		}
	}
	public void Die()
	{
		enemyAnimator.SetBool("Die", true);
		GetComponent<CapsuleCollider>().enabled = false;
		GetComponent<EnemyControllerScript>().enabled = false;
		GameManager.enemyDied ++;
		destroyBody = true;
		dead = true;
	}
}
