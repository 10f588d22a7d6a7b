// The host's part for a run here: Unity's scenes are engine data and are not written, so this builds
// each scene's objects in code, wired as the scene would wire them, then plays a short session.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays one scripted session through the three scenes. Main hooks Build into scene loading, then
/// steps frames with Host and prints what the scripts did after each step.
/// </summary>
static class Program {

	/// <summary>
	/// Menu and Level fill these as each scene is built, so Main can read them after the load.
	/// Host.Load removes every scene object, so a field set in an earlier scene points at a
	/// destroyed object once the next scene loads.
	/// </summary>
	static GameObject menuBall, playSpace, paddle, ball, mainCamera;
	static ButtonBallSpike spike;
	static LevelButton levelButton;
	static LaserShoot laser;
	static Brick plain, fire, ice, spawn;

	static void Main () {
		// This must be set before Host.Start, which loads scene 0 at once and raises sceneLoaded
		// inside Load. Plain assignment replaces any earlier handler.
		SceneManager.sceneLoaded = Build;
		// The build order gives the indices Build and LevelManager.Start branch on: Menu is 0,
		// LevelLoader 1 and Level_01 2.
		Host.Start("Menu", "LevelLoader", "Level_01");
		// The first frame sends Start to the menu scripts before any button is used.
		Host.Frame();
		// Per the tests, CheckPreff hides the lock and makes the Button interactable, undoing what
		// Locked set up.
		spike.CheckPreff();
		spike.Activate();
		// One second is 50 frames of 0.02 s.
		Host.Run(1f);
		Say($"menu: spike ball chosen (buttonMenu {PlayerPrefs.GetInt("buttonMenu")}, highlight {spike.active.activeSelf}); menu ball moved to {menuBall.transform.position}");
		// Per the tests, LevelLoad stores the label "Level_01" under "LL" and asks for scene 1.
		// The load itself only happens at the end of the next Frame.
		levelButton.LevelLoad();
		Host.Frame();
		Say($"level button: \"LL\" is {PlayerPrefs.GetString("LL")}, scene {SceneManager.GetActiveScene().name}");
		// Scene 1 was loaded at the end of the last frame. In this frame LevelManager.Start runs,
		// reads "LL" and asks for index 2, which loads at this frame's end.
		Host.Frame();
		Say($"then scene {SceneManager.GetActiveScene().name}, play space hidden: {!playSpace.activeSelf}");
		// At 0.02 s per frame this is 530 frames, past the ten seconds after which the tests
		// expect EnablePlay to show the play space.
		Host.Run(10.6f);
		Say($"{LevelManager.breakableCount} breakable bricks counted; the play space is shown: {playSpace.activeSelf}");
		// Paddle.Update maps x across the play area: 600 / 800 * 16 = 12.
		Input.mousePosition = new Vector3(600f, 0f, 0f);
		Host.Frame();
		Say($"mouse at x 600 of 800: paddle at {paddle.transform.position}, ball follows at {ball.transform.position}");
		// The button counts as down only in the next frame, so of the two frames run next, just
		// the first sees GetMouseButtonDown.
		Host.PressMouse();
		Host.Run(0.04f);
		Say($"click: ball launched at speed {ball.GetComponent<Rigidbody2D>().velocity.magnitude:0.#} with the spike skin: {ball.GetComponent<Ball>().spike.activeSelf}");
		// Host.Contact does nothing for a brick whose collider is off or already destroyed, so the
		// order of the four matters.
		foreach (Brick brick in new[] { plain, fire, ice, spawn }) Host.Contact(ball, brick.gameObject);
		Host.Run(0.06f);
		// !spawn uses Object's bool conversion, which turns false once the brick is destroyed.
		Say($"contacts: plain brick to level {plain.colorChange}, fire ball on: {fire.GetComponent<FireBrick>().fireBall.activeSelf}, frost on: {mainCamera.GetComponent<FrostEffect>().enabled}, balls: {Count("Ball(Clone)")} spawned, spawn brick gone: {!spawn}");
		laser.RunLaser();
		// 1.1 s is 55 frames, enough for the first laser pair, which the tests expect about one
		// second after RunLaser.
		Host.Run(1.1f);
		Say($"laser on: gun shown {laser.laserGun.activeSelf}, {Count("Laser(Clone)")} lasers in flight");
		Host.Contact(ball, plain.gameObject);
		Say($"fire ball active, one contact breaks the last brick: {Count("Smoke(Clone)")} smoke puff, {LevelManager.breakableCount} left");
		// Destroys and the pending scene load both run at the end of this frame, so the menu,
		// index 0, is active afterwards.
		Host.Frame();
		Say($"level cleared: scene {SceneManager.GetActiveScene().name}");
	}

	/// <summary>
	/// Time.timeSinceLevelLoad restarts at each scene load, so the stamps count from the current
	/// scene's start.
	/// </summary>
	static void Say (string line) {
		Console.WriteLine($"[{Time.timeSinceLevelLoad,5:0.00} s] {line}");
	}

	/// <summary>
	/// Host.Scene lists only live scene objects, so prefab assets are never counted. Destroyed
	/// clones drop out at the end of the frame that removes them.
	/// </summary>
	static int Count (string name) {
		return Host.Scene.Count(o => o.name == name);
	}

	/// <summary>
	/// Host.Load calls this while it holds Awake back, so every field is wired before any script
	/// wakes. Index 1 needs only a LevelManager, whose Start forwards to the level saved under
	/// "LL"; every other index is treated as the level.
	/// </summary>
	static void Build (Scene scene) {
		if(scene.buildIndex == 0) Menu();
		else if(scene.buildIndex == 1) new GameObject("LevelManager").AddComponent<LevelManager>();
		else Level();
	}

	/// <summary>
	/// With prefab set, the object is an asset kept out of the scene list: it gets no messages,
	/// survives loads and serves as an Instantiate source.
	/// </summary>
	static GameObject Make (string name, bool prefab = false) {
		return prefab ? Host.Prefab(name) : new GameObject(name);
	}

	/// <summary>
	/// The button starts non-interactable. The new() constraint is what AddComponent requires.
	/// </summary>
	static T Locked<T> (string name) where T : Component, new() {
		GameObject button = Make(name);
		button.AddComponent<Button>().interactable = false;
		return button.AddComponent<T>();
	}

	/// <summary>
	/// Only the sphere button keeps an interactable Button; the other four are built through
	/// Locked.
	/// </summary>
	static void Menu () {
		menuBall = Make("MenuBall");
		menuBall.AddComponent<Rigidbody2D>();
		menuBall.AddComponent<BallMainMenu>();
		menuBall.AddComponent<BallRotationMainMenu>();
		ButtonBallMenu sphere = Make("SphereButton").AddComponent<ButtonBallMenu>();
		sphere.gameObject.AddComponent<Button>();
		sphere.sphere = Make("SphereBall");
		sphere.active = Make("SphereActive");
		spike = Locked<ButtonBallSpike>("SpikeButton");
		spike.locked = Make("SpikeLock");
		spike.spikeBall = Make("SpikeBall");
		spike.active = Make("SpikeActive");
		ButtonBallAtom atom = Locked<ButtonBallAtom>("AtomButton");
		atom.locked = Make("AtomLock");
		atom.atomBall = Make("AtomBall");
		atom.active = Make("AtomActive");
		ButtonBallMetal metal = Locked<ButtonBallMetal>("MetalButton");
		metal.locked = Make("MetalLock");
		metal.metalBall = Make("MetalBall");
		metal.active = Make("MetalActive");
		ButtonBallWood wood = Locked<ButtonBallWood>("WoodButton");
		wood.locked = Make("WoodLock");
		wood.woodBall = Make("WoodBall");
		wood.active = Make("WoodActive");
		levelButton = Make("LevelButton").AddComponent<LevelButton>();
		levelButton.levelText = levelButton.gameObject.AddComponent<Text>();
		levelButton.levelText.text = "Level_01";
	}

	/// <summary>
	/// This serves the scene ball and the spawner's prefab ball. Instantiate clones components
	/// memberwise, so each spawned ball's skin fields refer to the same skin objects as the
	/// prefab's.
	/// </summary>
	static Ball NewBall (GameObject go, Paddle owner, bool prefab) {
		go.tag = "Ball";
		go.transform.position = new Vector3(8f, 1f, 0f);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<AudioSource>();
		Ball script = go.AddComponent<Ball>();
		script.paddle = owner;
		script.sphere = Make("Sphere", prefab);
		script.spike = Make("Spike", prefab);
		script.atom = Make("Atom", prefab);
		script.metal = Make("Metal", prefab);
		script.wood = Make("Wood", prefab);
		return script;
	}

	/// <summary>
	/// The bricks sit in a row at y 8, four units apart. colorChange is the level, which the tests
	/// show as 3 red, 2 yellow, 1 blue and 0 green; all bricks share one smoke prefab.
	/// </summary>
	static Brick NewBrick (string name, float x, int level, LevelManager manager, GameObject smoke) {
		GameObject go = Make(name);
		go.tag = "Breakable";
		go.transform.position = new Vector3(x, 8f, 0f);
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<SpriteRenderer>().color = Color.yellow;
		Brick brick = go.AddComponent<Brick>();
		brick.colorChange = level;
		brick.levelManager = manager;
		brick.smoke = smoke;
		brick.cube = Make(name + "Cube");
		// The level colour is read from the cube's Renderer material, so the cube needs one.
		brick.cube.AddComponent<Renderer>();
		return brick;
	}

	static void Level () {
		mainCamera = Make("Main Camera");
		mainCamera.AddComponent<FrostEffect>();
		mainCamera.AddComponent<FrostEffect1>();
		paddle = Make("Paddle");
		paddle.transform.position = new Vector3(8f, 0.5f, 0f);
		paddle.AddComponent<BoxCollider2D>();
		Paddle owner = paddle.AddComponent<Paddle>();
		laser = paddle.AddComponent<LaserShoot>();
		laser.laserGun = Make("LaserGun");
		// The laser prefab carries its body, collider and LaserDestroy, so every fired clone gets
		// its own copies.
		laser.laserBeam = Make("Laser", true);
		laser.laserBeam.AddComponent<Rigidbody2D>();
		laser.laserBeam.AddComponent<BoxCollider2D>();
		laser.laserBeam.AddComponent<LaserDestroy>();
		ball = Make("Ball");
		laser.ball = ball;
		// NewBall adds the Ball to the existing "Ball" object, and BallRotation is handed that
		// same Ball.
		ball.AddComponent<BallRotation>().ball = NewBall(ball, owner, false);
		LevelManager manager = Make("LevelManager").AddComponent<LevelManager>();
		EnablePlay enablePlay = Make("EnablePlay").AddComponent<EnablePlay>();
		playSpace = enablePlay.playSpace = Make("PlaySpace");
		enablePlay.pauseButton = Make("PauseButton");
		GameObject background = Make("Background");
		background.AddComponent<Renderer>();
		background.AddComponent<ScrollingUVs_Layers>();
		GameObject smoke = Make("Smoke", true);
		smoke.AddComponent<ParticleSystem>();
		// At level 2 one contact leaves the plain brick at level 1, the value printed after the
		// contacts.
		plain = NewBrick("Brick", 2f, 2, manager, smoke);
		fire = NewBrick("FireBrick", 6f, 1, manager, smoke);
		FireBrick flame = fire.gameObject.AddComponent<FireBrick>();
		flame.thisBrick = fire;
		flame.cube = fire.cube;
		flame.fireRenderBrick = Make("FireRender");
		flame.fireBall = Make("FireBall");
		// The fire ball starts hidden, and the Say line reports whether the contact turned it on;
		// the ice render likewise starts hidden.
		flame.fireBall.SetActive(false);
		ice = NewBrick("IceBrick", 10f, 1, manager, smoke);
		IceBrick frost = ice.gameObject.AddComponent<IceBrick>();
		frost.brick = ice;
		frost.cube = ice.cube;
		frost.mainCamera = mainCamera;
		frost.iceRenderBrick = Make("IceRender");
		frost.iceRenderBrick.SetActive(false);
		frost.iceColliderPlaySpace = Make("IceCollider");
		spawn = NewBrick("BallSpawnBrick", 14f, 1, manager, smoke);
		BallSpawnBrick spawner = spawn.gameObject.AddComponent<BallSpawnBrick>();
		spawner.brickScript = spawn;
		spawner.thisBrick = spawn.gameObject;
		// Clones of this prefab are named "Ball(Clone)", the name Main counts.
		spawner.ball = Make("Ball", true);
		NewBall(spawner.ball, owner, true);
	}
}
