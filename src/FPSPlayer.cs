using UnityEngine;

/// <summary>
/// The player: enemy fire lowers its hit points, and at zero it dies and the mission fails.
/// </summary>
public class FPSPlayer : MonoBehaviour {
	public float hitPoints = 100;
	/// <summary>
	/// Static so GameManager can read it without a reference; Start clears it because statics
	/// survive scene reloads.
	/// </summary>
	public static bool isMissionFailed = false;

	// Use this for initialization
	void Start () {
		isMissionFailed = false;
	}

	public void ApplyDamage(float damage, Transform attacker, bool isExplosion)
	{
		if (hitPoints - damage > 0)
		{
			hitPoints -= damage;
		}
		else {
			hitPoints=0;
			isMissionFailed = true;
		}
	}
}
