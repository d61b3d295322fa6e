using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the build list and each scene's objects as the engine would load them, with
/// the real scripts and the fields that a scene sets. The loaded scene's scripts are kept here for
/// the player's clicks.
/// </summary>
public static class Scenes {
	public static readonly string[] buildList = { "MainMenu", "LevelSelection", "WeaponSelection", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10" };

	public static MainMenuManager mainMenu;
	public static LevelSelectionManager levelSelection;
	public static GameManager gameManager;
	public static StorryLineScrip story;
	public static FPSPlayer player;
	public static EnemyControllerScript[] guards;
	public static EnemyControllerForTop gunman;
	public static Explosion barrel;

	/// <summary>
	/// Makes the objects of the named scene; WeaponSelection has none, as its script is not here.
	/// </summary>
	public static void Make (string name) {
		if (name == "MainMenu") {
			MainMenu ();
		} else if (name == "LevelSelection") {
			LevelSelection ();
		} else if (name != "WeaponSelection") {
			Mission ();
		}
	}

	static void MainMenu () {
		mainMenu = Add ("MainMenuManager", true).AddComponent<MainMenuManager> ();
		mainMenu.soundOn = Add ("SoundOn", true);
		mainMenu.soundOff = Add ("SoundOff", false);
		mainMenu.loadingPanel = Add ("LoadingPanel", false);
		mainMenu.loadingBar = Add ("LoadingBar", true).AddComponent<Image> ();
		mainMenu.warningPanel = Add ("WarningPanel", false);
	}

	static void LevelSelection () {
		levelSelection = Add ("LevelSelectionManager", true).AddComponent<LevelSelectionManager> ();
		levelSelection.Levels = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			levelSelection.Levels [i] = Add ("Level" + (i + 1), false);
		}
		levelSelection.backword = Add ("Backword", true);
		levelSelection.forward = Add ("Forward", true);
		levelSelection.startMission = Add ("StartMission", true);
		levelSelection.levellock = Add ("LevelLock", false);
	}

	/// <summary>
	/// One layout for all ten missions: one kill completes the objective, two the mission.
	/// </summary>
	static void Mission () {
		GameObject bullet = Effect ("Bullet", 1f);
		bullet.GetComponent<AutoDistructor> ().isBullet = true;
		GameObject shootSound = Effect ("ShootSound", 1f);

		gameManager = Add ("GameManager", true).AddComponent<GameManager> ();
		gameManager.PausePanel = Add ("PausePanel", false);
		gameManager.MissionCompletePanel = Add ("MissionCompletePanel", false);
		gameManager.MissionFailedPanel = Add ("MissionFailedPanel", false);
		gameManager.loadingPanel = Add ("LoadingPanel", false);
		gameManager.loadingBar = Add ("LoadingBar", true).AddComponent<Image> ();
		gameManager.objectiveCompleteText = Add ("ObjectiveCompleteText", false);
		gameManager.objectiveExtractionText = Add ("ObjectiveExtractionText", false);
		gameManager.levelLoadFadeObj = Effect ("LevelLoadFade", 2f);
		gameManager.totalEnemy = 1;
		gameManager.completeEnemy = 2;

		GameObject panel = Add ("StoryPanel", false);
		story = panel.AddComponent<StorryLineScrip> ();
		story.storyPanel = panel;
		story.image1 = Add ("Image1", true, panel.transform, new Vector3 ());
		story.image2 = Add ("Image2", false, panel.transform, new Vector3 ());
		story.image3 = Add ("Image3", false, panel.transform, new Vector3 ());
		story.totalImages = 3;
		gameManager.storyPanel = panel;

		GameObject body = Add ("Player", true);
		body.tag = "Player";
		body.AddComponent<CapsuleCollider> ().center = new Vector3 (0, 1, 0);
		player = body.AddComponent<FPSPlayer> ();
		Add ("Target", true, body.transform, new Vector3 ()).tag = "Target";

		guards = new EnemyControllerScript[] { Guard ("Guard1", 4f, bullet, shootSound), Guard ("Guard2", -4f, bullet, shootSound) };

		GameObject roof = Add ("RooftopGunman", true, null, new Vector3 (12, 10, 20));
		roof.AddComponent<Animator> ();
		gunman = roof.AddComponent<EnemyControllerForTop> ();
		Arm (gunman.gameObject, out gunman.aimPoint, out gunman.muzzleFlash);
		gunman.shootSound = shootSound;
		gunman.bulletInstantiate = bullet;

		GameObject drum = Add ("Barrel", true, null, new Vector3 (-3.5f, 0, 7));
		drum.AddComponent<SphereCollider> ().center = new Vector3 (0, 0.5f, 0);
		drum.AddComponent<Rigidbody> ();
		barrel = drum.AddComponent<Explosion> ();
		barrel.blastEffect = Effect ("BlastEffect", 3f);
		barrel.explosionSound = Effect ("ExplosionSound", 3f);
	}

	/// <summary>
	/// A guard that patrols from z 30 to z 10 along x, with its damage and its gun.
	/// </summary>
	static EnemyControllerScript Guard (string name, float x, GameObject bullet, GameObject shootSound) {
		GameObject body = Add (name, true, null, new Vector3 (x, 0, 30));
		body.AddComponent<CapsuleCollider> ().center = new Vector3 (0, 1, 0);
		body.AddComponent<NavMeshAgent> ().speed = 1.5f;
		EnemyDamage damage = body.AddComponent<EnemyDamage> ();
		damage.enemyAnimator = body.AddComponent<Animator> ();
		EnemyControllerScript guard = body.AddComponent<EnemyControllerScript> ();
		guard.patrolingPoints = new Transform[] { Add (name + "Point1", true, null, new Vector3 (x, 0, 30)).transform, Add (name + "Point2", true, null, new Vector3 (x, 0, 10)).transform };
		Arm (body, out guard.aimPoint, out guard.muzzleFlash);
		guard.shootSound = shootSound;
		guard.bulletInstantiate = bullet;
		return guard;
	}

	/// <summary>
	/// The gun's aim point, at chest height just outside the body, and its muzzle flash.
	/// </summary>
	static void Arm (GameObject body, out Transform aimPoint, out Transform muzzleFlash) {
		aimPoint = Add ("AimPoint", true, body.transform, new Vector3 (0, 1, 0.6f)).transform;
		muzzleFlash = Add ("MuzzleFlash", true, body.transform, new Vector3 (0, 1, 0.8f)).transform;
		muzzleFlash.gameObject.AddComponent<Renderer> ().material.SetColor ("_TintColor", new Color (1f, 0.8f, 0.4f, 0.5f));
	}

	/// <summary>
	/// A prefab that removes itself destroyDelay seconds after it is spawned.
	/// </summary>
	static GameObject Effect (string name, float destroyDelay) {
		GameObject prefab = Engine.Prefab (name);
		prefab.AddComponent<AutoDistructor> ().destroyDelay = destroyDelay;
		return prefab;
	}

	static GameObject Add (string name, bool active) {
		return Add (name, active, null, new Vector3 ());
	}

	static GameObject Add (string name, bool active, Transform parent, Vector3 localPosition) {
		GameObject obj = new GameObject (name);
		obj.SetActive (active);
		obj.transform.parent = parent;
		obj.transform.localPosition = localPosition;
		return obj;
	}
}
