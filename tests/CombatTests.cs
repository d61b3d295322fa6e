/*
 * Runs scene "01" frame by frame through Play's helpers and checks guard patrol and chase, line of
 * sight, the rooftop gunman's turning, bursts and range, enemy death, barrel blasts and bullet
 * flight. Each test starts with Mission or Load, and shooters that would disturb a check are
 * switched off with SetActive(false) first. Spawned finds a prefab copy by its "(Clone)" name, so
 * a non-null result shows that the copy was made and still exists.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Inheriting Play means its constructor runs before each test: it empties the held keys, restores
/// timeScale and audio, zeroes the saved levels and sends the console into log.
/// </summary>
public class CombatTests : Play {

	[Fact]
	public void GuardPatrolsSpotsThePlayerThenEveryGuardChasesAndFires () {
		Mission ();
		// With the rooftop gunman off, the guards are the only shooters, so the bullets, the sound
		// and the player's lost hit points below come from them.
		Scenes.gunman.gameObject.SetActive (false);
		EnemyControllerScript guard = Scenes.guards [0];
		// The guard is still idle at its first point at 2.9 seconds and has moved on to index 1 a
		// second later, so its wait ends between those two times.
		Run (2.9f);
		Assert.Equal (0, guard.patrolingPointsIndex);
		Assert.True (guard.enemyAnim.GetBool ("Idle"));
		Run (1);
		Assert.Equal (1, guard.patrolingPointsIndex);
		Assert.True (guard.enemyAnim.GetBool ("Walk"));
		Assert.True (guard.transform.position.z < 30);
		// isAttacking is read on the type, so one flag is shared by every guard; guard 1 shooting
		// afterwards is what shows the others join in.
		Assert.False (EnemyControllerScript.isAttacking);
		Assert.True (Program.RunUntil (() => EnemyControllerScript.isAttacking, 15));
		Assert.True (Program.RunUntil (() => Scenes.guards [1].isShooting, 10));
		Assert.Equal (3, guard.enemyNavAgent.speed);
		Assert.True (guard.enemyNavAgent.remainingDistance <= guard.stopingDistanceFromPlayer);
		Assert.NotNull (Spawned ("Bullet"));
		Assert.NotNull (Spawned ("ShootSound"));
		Assert.True (Program.RunUntil (() => guard.muzzleFlash.GetComponent<Renderer> ().enabled, 1));
		// Guard fire must bring the player below its starting 100 hit points within two seconds,
		// and a reload must follow within three.
		Assert.True (Program.RunUntil (() => Scenes.player.hitPoints < 100, 2));
		Assert.True (Program.RunUntil (() => guard.isReloading, 3));
	}

	[Fact]
	public void AWallBetweenGuardAndPlayerBlocksItsSight () {
		Mission ();
		// Only guard 0 stays active, so nothing else can set the shared flag.
		Scenes.guards [1].gameObject.SetActive (false);
		GameObject wall = new GameObject ("Wall");
		// A sphere of radius 1.5 at (2, 1, 7.5) is the wall the test places between guard 0 and
		// the player; after 30 seconds the flag must still be false.
		wall.transform.position = new Vector3 (2, 1, 7.5f);
		wall.AddComponent<SphereCollider> ().radius = 1.5f;
		Run (30);
		Assert.False (EnemyControllerScript.isAttacking);
	}

	[Fact]
	public void RooftopGunmanTurnsAndFiresBurstsWithReloadsHurtingThePlayerEveryTwoSeconds () {
		Mission ();
		foreach (EnemyControllerScript guard in Scenes.guards) {
			guard.gameObject.SetActive (false);
		}
		EnemyControllerForTop gunman = Scenes.gunman;
		Run (1);
		// Forward scaled by gunman.distance is compared with the vector to the target; only x and
		// z are checked, to two decimals, so the gunman's height does not count.
		Vector3 facing = gunman.transform.TransformDirection (Vector3.forward) * gunman.distance;
		Vector3 toTarget = gunman.target.transform.position - gunman.transform.position;
		Assert.Equal (toTarget.x, facing.x, 2);
		Assert.Equal (toTarget.z, facing.z, 2);
		Assert.True (gunman.isShooting);
		// After 1 + 5.1 + 4 seconds, about ten, a hit every two seconds gives at most five hits,
		// and the range allows three to five; with a damageAmt of 10 that is 50 to 70 hit points.
		Run (5.1f);
		Assert.True (gunman.isReloading);
		Run (4);
		Assert.True (gunman.isShooting);
		Assert.InRange (Scenes.player.hitPoints, 100 - 5 * gunman.damageAmt, 100 - 3 * gunman.damageAmt);
	}

	[Fact]
	public void RooftopGunmanBeyondThirtyUnitsHoldsFire () {
		// Load runs only the frame that brings the scene in, so the gunman is moved 40 units out
		// on z before its scripts first run.
		Load ("01");
		Scenes.gunman.transform.position = new Vector3 (0, 10, 40);
		Run (3);
		Assert.False (Scenes.gunman.isAttacking);
		Assert.Null (Spawned ("Bullet"));
	}

	[Fact]
	public void EnemyDiesOnceAtZeroAndItsBodyGoesFiveSecondsLater () {
		Mission ();
		EnemyDamage enemy = Scenes.guards [0].GetComponent<EnemyDamage> ();
		// 60 damage leaves 40 hit points; the second 60 stops at 0, not -20, and the third must
		// not raise enemyDied above 1.
		enemy.ApplyDamage (60);
		Assert.Equal (40, enemy.hitPoints);
		Assert.Equal (0, GameManager.enemyDied);
		enemy.ApplyDamage (60);
		Assert.Equal (0, enemy.hitPoints);
		Assert.True (enemy.enemyAnimator.GetBool ("Die"));
		Assert.False (enemy.GetComponent<CapsuleCollider> ().enabled);
		Assert.False (Scenes.guards [0].enabled);
		enemy.ApplyDamage (60);
		Assert.Equal (1, GameManager.enemyDied);
		Run (4.9f);
		// Assert.True(enemy) uses the object's conversion to bool, which turns false once the
		// object is destroyed, so the body lasts between 4.9 and 5.1 seconds.
		Assert.True (enemy);
		Run (0.2f);
		Assert.False (enemy);
	}

	[Fact]
	public void BarrelBlastPushesAndDamagesEverythingInItsRadiusThenGoes () {
		Mission ();
		// Guard 1 is moved inside the blast and guard 0 is left outside it; the crate, with 1500
		// hit points, survives, so its exact loss of barrel.damage can be read.
		Scenes.guards [1].transform.position = new Vector3 (-3.5f, 0, 9);
		GameObject crate = new GameObject ("Crate");
		crate.transform.position = new Vector3 (-1.5f, 0, 7);
		crate.AddComponent<SphereCollider> ();
		Rigidbody body = crate.AddComponent<Rigidbody> ();
		EnemyDamage crateDamage = crate.AddComponent<EnemyDamage> ();
		crateDamage.hitPoints = 1500;
		// One hit of 60 does not set the barrel off and a second one does, so its limit lies above
		// 60 and at most 120.
		Scenes.barrel.ApplyDamage (60);
		Assert.Null (Spawned ("BlastEffect"));
		Scenes.barrel.ApplyDamage (60);
		Assert.NotNull (Spawned ("BlastEffect"));
		Assert.NotNull (Spawned ("ExplosionSound"));
		Assert.True (body.velocity.x > 0);
		Assert.True (Scenes.guards [1].GetComponent<EnemyDamage> ().dead);
		Assert.False (Scenes.guards [0].GetComponent<EnemyDamage> ().dead);
		Assert.Equal (1, GameManager.enemyDied);
		Assert.Equal (1500 - Scenes.barrel.damage, crateDamage.hitPoints);
		Engine.RunFrame ();
		Assert.False (Scenes.barrel);
	}

	[Fact]
	public void ABarrelInTheBlastExplodesToo () {
		Mission ();
		// The copy sits near the first barrel, and 100 damage in one hit is enough to set the
		// first one off.
		Explosion second = ((GameObject)Object.Instantiate (Scenes.barrel.gameObject, new Vector3 (-3.5f, 0, 10), Scenes.barrel.transform.rotation)).GetComponent<Explosion> ();
		Scenes.barrel.ApplyDamage (100);
		Assert.True (second.dead);
		Engine.RunFrame ();
		Assert.False (second);
	}

	[Fact]
	public void BulletsFlyForwardAndSpawnedEffectsGoAfterTheirDelay () {
		Mission ();
		Assert.True (Program.RunUntil (() => Spawned ("Bullet") != null, 1));
		GameObject bullet = Spawned ("Bullet");
		GameObject sound = Spawned ("ShootSound");
		// The expected place is one fixed step of bulletSpeed along the bullet's own forward axis
		// from where it is after one frame; the next frame must land there to three decimals.
		Engine.RunFrame ();
		Vector3 expected = bullet.transform.position + bullet.transform.TransformDirection (Vector3.forward) * (bullet.GetComponent<AutoDistructor> ().bulletSpeed * Engine.fixedStep);
		Engine.RunFrame ();
		Assert.Equal (expected.x, bullet.transform.position.x, 3);
		Assert.Equal (expected.y, bullet.transform.position.y, 3);
		Assert.Equal (expected.z, bullet.transform.position.z, 3);
		// The bullet and its sound must both exist after 0.8 seconds and both be gone 0.2 seconds
		// later.
		Run (0.8f);
		Assert.True (bullet && sound);
		Run (0.2f);
		Assert.False (bullet || sound);
	}
}
