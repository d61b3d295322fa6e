/*
 * Destroys its object destroyDelay seconds after Start and, when isBullet is set, moves it forward
 * every frame.
 */
using UnityEngine;

public class AutoDistructor : MonoBehaviour {
	public bool isBullet;
	public float destroyDelay = 1f;
	public float bulletSpeed = 100.0f;
	
	void Start()
	{
		Destroy (gameObject, destroyDelay);
	}
	
	void Update()
	{
		if (isBullet) 
		{			
			transform.Translate (Vector3.forward * Time.deltaTime * bulletSpeed);
		}
	}		
}
