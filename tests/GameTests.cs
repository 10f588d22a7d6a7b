// What the game does, through its scripts over the engine stand-in, then the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Host, PlayerPrefs, LevelManager.breakableCount and Brick.fireBallActive are static, which is why
/// the assembly turns off parallel tests.
/// </summary>
public class GameTests {

	/// <summary>
	/// This runs before each test. Host.Start with no sceneLoaded handler loads an empty scene 0;
	/// objects a test then creates join that scene and wake at once, since no build is in progress.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll();
		LevelManager.breakableCount = 0;
		SceneManager.sceneLoaded = null;
		Host.Start("Menu", "LevelLoader", "Level");
	}

	/// <summary>
	/// Host.Contact returns without a message unless both sides have a Collider2D, so every contact
	/// partner is made here.
	/// </summary>
	static GameObject Solid (string name) {
		GameObject go = new GameObject(name);
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	static int Count (string name) {
		return Host.Scene.Count(o => o.name == name);
	}

	/// <summary>
	/// Unlike the example's ball, this one has no BallRotation, so only the Ball script acts on it.
	/// </summary>
	static Ball NewBall (Paddle paddle) {
		GameObject go = Solid("Ball");
		go.tag = "Ball";
		go.transform.position = new Vector3(8f, 1f, 0f);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<AudioSource>();
		Ball ball = go.AddComponent<Ball>();
		ball.paddle = paddle;
		ball.sphere = new GameObject("Sphere");
		ball.spike = new GameObject("Spike");
		ball.atom = new GameObject("Atom");
		ball.metal = new GameObject("Metal");
		ball.wood = new GameObject("Wood");
		return ball;
	}

	static Ball LevelBall () {
		GameObject paddle = new GameObject("Paddle");
		paddle.transform.position = new Vector3(8f, 0.5f, 0f);
		return NewBall(paddle.AddComponent<Paddle>());
	}

	/// <summary>
	/// Each brick gets its own LevelManager, whose Start does nothing because scene 0 is active. A
	/// fresh smoke prefab per brick keeps puffs apart.
	/// </summary>
	static Brick NewBrick (int level, string tag = "Breakable") {
		GameObject go = Solid("Brick");
		go.tag = tag;
		go.transform.position = new Vector3(3f, 7f, 0f);
		go.AddComponent<SpriteRenderer>().color = Color.yellow;
		Brick brick = go.AddComponent<Brick>();
		brick.colorChange = level;
		brick.cube = new GameObject("Cube");
		brick.cube.AddComponent<Renderer>();
		brick.smoke = Host.Prefab("Smoke");
		brick.smoke.AddComponent<ParticleSystem>();
		brick.levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
		return brick;
	}

	// A level-1 brick hit once, so it stands at level 0.
	static Brick LastHitBrick () {
		Brick brick = NewBrick(1);
		Host.Frame();
		Host.Contact(Solid("Ball"), brick.gameObject);
		Host.Frame();
		return brick;
	}

	[Fact]
	public void BallFollowsThePaddleUntilTheClickLaunchesIt () {
		Ball ball = LevelBall();
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		Input.mousePosition = new Vector3(600f, 0f, 0f);
		Host.Run(0.1f);
		// Five frames with the mouse at 600: the paddle goes to x 12 and the ball keeps its own y
		// of 1.
		Assert.Equal(new Vector3(12f, 1f, 0f), ball.transform.position);
		Host.PressMouse();
		Host.Frame();
		Assert.True(ball.hasStarted);
		// The launch gives (2, 16), about 16.1, and the next frame scales it down to 10.5 with its
		// direction unchanged. Together with the next test, this shows a speed band of 9.5 to
		// 10.5.
		Assert.Equal(new Vector2(2f, 16f), body.velocity);
		Host.Frame();
		Assert.Equal(10.5f, body.velocity.magnitude, 4);
		Assert.Equal(new Vector2(2f, 16f).normalized.x, body.velocity.normalized.x, 4);
	}

	[Fact]
	public void BallSpeedBelowTheBandRisesAndZeroStays () {
		Rigidbody2D body = LevelBall().GetComponent<Rigidbody2D>();
		Host.Run(0.1f);
		Assert.Equal(Vector2.zero, body.velocity);
		body.velocity = new Vector2(0f, 3f);
		Host.Frame();
		// A speed of 3 rises to the band's floor of 9.5, while a zero velocity stays zero because
		// it has no direction to scale.
		Assert.Equal(new Vector2(0f, 9.5f), body.velocity);
	}

	[Fact]
	public void BallContactSoundsAndNudgesOnlyAfterLaunchAndBallsMeetOnce () {
		Ball ball = LevelBall(), other = NewBall(ball.paddle);
		Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
		GameObject wall = Solid("Wall");
		Host.Frame();
		Host.Contact(ball.gameObject, wall);
		Assert.False(ball.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(Vector2.zero, body.velocity);
		ball.hasStarted = true;
		Host.Contact(ball.gameObject, wall);
		Assert.True(ball.GetComponent<AudioSource>().isPlaying);
		Assert.NotEqual(Vector2.zero, body.velocity);
		// The ball–ball contact makes the pair ignored. Host.Contact checks both orders, so the
		// reverse contact that follows is dropped and the velocity stays zero.
		Host.Contact(ball.gameObject, other.gameObject);
		body.velocity = Vector2.zero;
		Host.Contact(other.gameObject, ball.gameObject);
		Assert.Equal(Vector2.zero, body.velocity);
	}

	[Fact]
	public void BallShowsTheChosenSkinAndTheSphereWhenUnset () {
		// With choice 0 the key is unset and GetInt returns 0, which still shows the sphere;
		// Max(choice, 1) - 1 maps choices 0 and 1 to index 0. PlayerPrefs keeps the value across
		// iterations, so each new ball reads the latest.
		for(int choice = 0; choice <= 5; choice++)
		{
			if(choice > 0) PlayerPrefs.SetInt("buttonMenu", choice);
			Ball ball = LevelBall();
			Host.Frame();
			GameObject[] skins = { ball.sphere, ball.spike, ball.atom, ball.metal, ball.wood };
			Assert.Equal(new[] { System.Math.Max(choice, 1) - 1 }, Enumerable.Range(0, 5).Where(i => skins[i].activeSelf));
		}
	}

	[Fact]
	public void BallsSpinInPlaceTheGameBallOnlyOnceLaunched () {
		Ball ball = LevelBall();
		BallRotation spin = ball.gameObject.AddComponent<BallRotation>();
		spin.ball = ball;
		GameObject menuBall = new GameObject("MenuBall");
		menuBall.AddComponent<Rigidbody2D>();
		menuBall.AddComponent<BallMainMenu>();
		menuBall.AddComponent<BallRotationMainMenu>();
		Host.Frame();
		// The game ball does not turn before launch, while the menu ball turns and is set moving
		// at (2, 4).
		Assert.Equal(Quaternion.identity, ball.transform.rotation);
		Assert.NotEqual(Quaternion.identity, menuBall.transform.rotation);
		Assert.Equal(new Vector2(2f, 4f), menuBall.GetComponent<Rigidbody2D>().velocity);
		ball.hasStarted = true;
		Vector3 place = ball.transform.position;
		Host.Frame();
		Assert.NotEqual(Quaternion.identity, ball.transform.rotation);
		Assert.Equal(place, ball.transform.position);
	}

	[Fact]
	public void PaddleFollowsTheMouseAcrossThePlayArea () {
		Paddle paddle = LevelBall().paddle;
		Input.mousePosition = new Vector3(200f, 300f, 0f);
		Host.Frame();
		// 200 / 800 * 16 = 4, with y left at 0.5.
		Assert.Equal(new Vector3(4f, 0.5f, 0f), paddle.transform.position);
	}

	[Fact]
	public void BrickShowsItsLevelAndBreaksWithASmokePuff () {
		Brick red = NewBrick(3), yellow = NewBrick(2), blue = NewBrick(1), green = NewBrick(0);
		Host.Frame();
		Assert.Equal(4, LevelManager.breakableCount);
		// Reading material gives each cube renderer its own copy, so the colours can differ per
		// brick.
		Assert.Equal(new[] { Color.red, Color.yellow, Color.blue, Color.green }, new[] { red, yellow, blue, green }.Select(b => b.cube.GetComponent<Renderer>().material.color));
		GameObject ball = Solid("Ball");
		Host.Contact(ball, blue.gameObject);
		Host.Frame();
		Assert.Equal(Color.green, blue.cube.GetComponent<Renderer>().material.color);
		Host.Contact(ball, blue.gameObject);
		Host.Frame();
		Assert.False(blue);
		Assert.Equal(3, LevelManager.breakableCount);
		// Single also checks that exactly one puff was made. It takes the brick's sprite colour,
		// yellow, and the brick's position.
		GameObject puff = Host.Scene.Single(o => o.name == "Smoke(Clone)");
		Assert.Equal(Color.yellow, puff.GetComponent<ParticleSystem>().startColor);
		Assert.Equal(blue.transform.position, puff.transform.position);
		// A red brick steps down through every level, then breaks on the fourth hit.
		foreach (Color level in new[] { Color.yellow, Color.blue, Color.green })
		{
			Host.Contact(ball, red.gameObject);
			Host.Frame();
			Assert.Equal(level, red.cube.GetComponent<Renderer>().material.color);
		}
		Assert.True(red);
		Host.Contact(ball, red.gameObject);
		Host.Frame();
		Assert.False(red);
	}

	[Fact]
	public void OnlyBreakableBricksCountAndTheFireBallBreaksAtOnce () {
		// The Untagged brick is not counted and survives three fire-ball hits. Of the two counted
		// bricks only the one hit goes, leaving 1.
		Brick wall = NewBrick(1, "Untagged"), brick = NewBrick(3), other = NewBrick(3);
		Host.Frame();
		Brick.fireBallActive = true;
		GameObject ball = Solid("Ball");
		for(int hits = 0; hits < 3; hits++) Host.Contact(ball, wall.gameObject);
		Host.Contact(ball, brick.gameObject);
		Host.Frame();
		Assert.True(wall);
		Assert.False(brick);
		Assert.True(other);
		Assert.Equal(1, LevelManager.breakableCount);
	}

	[Fact]
	public void LevelLoadsThroughTheLoaderAndTheLastBrickBringsTheMenuBack () {
		Brick brick = null;
		SceneManager.sceneLoaded = scene => {
			if(scene.buildIndex == 1) new GameObject("LevelManager").AddComponent<LevelManager>();
			if(scene.buildIndex == 2) brick = NewBrick(1);
		};
		PlayerPrefs.SetString("LL", "Level");
		SceneManager.LoadScene(1);
		Host.Frame();
		Host.Frame();
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
		Host.Frame();
		Host.Contact(Solid("Ball"), brick.gameObject);
		Host.Frame();
		Host.Contact(Solid("Ball"), brick.gameObject);
		Assert.Equal("Level", SceneManager.GetActiveScene().name);
		Host.Frame();
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void BrickDestroyGoesOnContactAndCountsOnce () {
		GameObject brick = Solid("Brick");
		brick.AddComponent<BrickDestroy>();
		// The count is set by hand because BrickDestroy, unlike Brick, is not shown counting
		// itself.
		LevelManager.breakableCount = 2;
		Host.Contact(Solid("Ball"), brick);
		Host.Frame();
		Assert.False(brick);
		Assert.Equal(1, LevelManager.breakableCount);
	}

	[Fact]
	public void BallSpawnBrickLaunchesABallAfterTheFirstSecond () {
		Brick brick = LastHitBrick(), other = NewBrick(1);
		BallSpawnBrick spawner = brick.gameObject.AddComponent<BallSpawnBrick>();
		spawner.brickScript = brick;
		spawner.thisBrick = brick.gameObject;
		spawner.ball = Host.Prefab("Ball");
		spawner.ball.AddComponent<Rigidbody2D>();
		spawner.ball.AddComponent<Ball>();
		while(Count("Ball(Clone)") == 0) Host.Frame();
		// The window accepts a spawn in the first or second frame after one second.
		Assert.True(Time.timeSinceLevelLoad > 1f && Time.timeSinceLevelLoad < 1.03f);
		GameObject spawned = Host.Scene.Single(o => o.name == "Ball(Clone)");
		Assert.True(spawned.GetComponent<Ball>().hasStarted);
		Assert.Equal(new Vector2(8f, 8f), spawned.GetComponent<Rigidbody2D>().velocity);
		Assert.Equal(new Vector3(3f, 7f, 0f), spawned.transform.position);
		Assert.False(brick);
		Assert.Equal(1, LevelManager.breakableCount);
		// A spawn brick that the fire ball breaks is counted once and spawns no ball.
		Object.DestroyImmediate(spawned);
		BallSpawnBrick burnt = new GameObject("Spawner").AddComponent<BallSpawnBrick>();
		burnt.brickScript = NewBrick(1);
		burnt.thisBrick = burnt.brickScript.gameObject;
		burnt.ball = spawner.ball;
		// This frame runs the new brick's Start, raising the count to 2 before the fire ball takes
		// it back to 1.
		Host.Frame();
		Brick.fireBallActive = true;
		Host.Contact(Solid("Ball"), burnt.thisBrick);
		Host.Frame();
		Assert.Equal(0, Count("Ball(Clone)"));
		Assert.Equal(1, LevelManager.breakableCount);
		// A spawn brick that goes last brings the menu back.
		BallSpawnBrick last = other.gameObject.AddComponent<BallSpawnBrick>();
		last.brickScript = other;
		last.thisBrick = other.gameObject;
		last.ball = spawner.ball;
		Brick.fireBallActive = false;
		int loaded = -1;
		// The handler records the index Host.Load raises, confirming that breaking the last brick
		// requests the menu.
		SceneManager.sceneLoaded = scene => loaded = scene.buildIndex;
		Host.Contact(Solid("Ball"), other.gameObject);
		Host.Frame();
		Assert.Equal(0, loaded);
	}

	[Fact]
	public void BlueIceGoesAfterSixteenSecondsOnceItsBrickIsAtLevelZero () {
		Brick brick = LastHitBrick();
		GameObject ice = new GameObject("Ice"), held = new GameObject("Ice");
		ice.AddComponent<BlueIceDestroy>().brick = brick;
		// The held ice watches a level-2 brick, so it must outlast the sixteen seconds.
		held.AddComponent<BlueIceDestroy>().brick = NewBrick(2);
		Host.Run(15.9f);
		Assert.True(ice);
		Host.Run(0.2f);
		Assert.False(ice);
		Assert.True(held);
	}

	static FireBrick Fire (Brick brick) {
		FireBrick fire = brick.gameObject.AddComponent<FireBrick>();
		fire.thisBrick = brick;
		fire.cube = brick.cube;
		fire.fireRenderBrick = new GameObject("FireRender");
		fire.fireBall = new GameObject("FireBall");
		fire.fireBall.SetActive(false);
		return fire;
	}

	[Fact]
	public void FireBrickBurnsForTenSecondsAfterTheStartDelay () {
		Brick brick = LastHitBrick();
		FireBrick fire = Fire(brick);
		Host.Run(10.3f);
		Assert.False(fire.fireBall.activeSelf);
		Host.Run(0.2f);
		Assert.True(fire.fireBall.activeSelf && Brick.fireBallActive);
		Assert.False(fire.cube.activeSelf || brick.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0, LevelManager.breakableCount);
		Host.Run(9.9f);
		Assert.True(brick);
		Host.Run(0.2f);
		Assert.False(fire.fireBall.activeSelf || Brick.fireBallActive);
		Assert.False(brick);
		Assert.Equal(0, LevelManager.breakableCount);
	}

	[Fact]
	public void OnlyOneFireBrickBurnsAtATime () {
		FireBrick first = Fire(LastHitBrick()), second = Fire(LastHitBrick());
		Host.Run(10.6f);
		Assert.NotEqual(first.fireBall.activeSelf, second.fireBall.activeSelf);
		Assert.Equal(1, LevelManager.breakableCount);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void IceBrickFreezesThePlaySpaceForTenSeconds (bool second) {
		Brick brick = LastHitBrick();
		GameObject camera = new GameObject("Main Camera");
		Behaviour frost = second ? camera.AddComponent<FrostEffect1>() : camera.AddComponent<FrostEffect>();
		dynamic ice = second ? brick.gameObject.AddComponent<IceBrick1>() : brick.gameObject.AddComponent<IceBrick>();
		ice.brick = brick;
		ice.cube = brick.cube;
		ice.mainCamera = camera;
		GameObject render = ice.iceRenderBrick = new GameObject("IceRender");
		GameObject collider = ice.iceColliderPlaySpace = new GameObject("IceCollider");
		render.SetActive(false);
		Host.Run(10.6f);
		Assert.True(render.activeSelf && collider.activeSelf && frost.enabled);
		Assert.False(brick.cube.activeSelf || brick.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0, LevelManager.breakableCount);
		Host.Run(10f);
		Assert.False(render.activeSelf || collider.activeSelf || frost.enabled);
		Assert.False(brick);
		Assert.Equal(0, LevelManager.breakableCount);
	}

	[Fact]
	public void EnablePlayShowsThePlaySpaceAfterTenSeconds () {
		GameObject holder = new GameObject("EnablePlay");
		holder.SetActive(false);
		EnablePlay enablePlay = holder.AddComponent<EnablePlay>();
		enablePlay.playSpace = new GameObject("PlaySpace");
		enablePlay.pauseButton = new GameObject("PauseButton");
		holder.SetActive(true);
		Assert.False(enablePlay.playSpace.activeSelf || enablePlay.pauseButton.activeSelf);
		Host.Run(9.9f);
		Assert.False(enablePlay.playSpace.activeSelf);
		Host.Run(0.2f);
		Assert.True(enablePlay.playSpace.activeSelf && enablePlay.pauseButton.activeSelf);
	}

	[Fact]
	public void LasersFireInPairsForTenSeconds () {
		GameObject paddle = new GameObject("Paddle");
		paddle.transform.position = new Vector3(3f, 0.5f, 0f);
		LaserShoot shoot = paddle.AddComponent<LaserShoot>();
		shoot.laserGun = new GameObject("LaserGun");
		shoot.laserBeam = Host.Prefab("Laser");
		shoot.laserBeam.AddComponent<BoxCollider2D>();
		shoot.laserBeam.AddComponent<Rigidbody2D>();
		shoot.laserBeam.AddComponent<LaserDestroy>();
		Host.Frame();
		shoot.RunLaser();
		Assert.True(shoot.laserGun.activeSelf);
		while(Count("Laser(Clone)") == 0) Host.Frame();
		Assert.Equal(1f, Time.timeSinceLevelLoad, 1);
		GameObject[] pair = Host.Scene.Where(o => o.name == "Laser(Clone)").ToArray();
		Assert.Equal(new[] { new Vector3(2.2f, 1.4f, 0f), new Vector3(3.8f, 1.4f, 0f) }, pair.Select(l => l.transform.position));
		Assert.Equal(new Vector2(0f, 5f), pair[0].GetComponent<Rigidbody2D>().velocity);
		Host.Contact(pair[0], Solid("Brick"));
		Host.Frame();
		Assert.False(pair[0]);
		Assert.True(pair[1]);
		// By now the surviving laser and the next pair make 3. The unhit laser is gone within
		// about two seconds of firing.
		Host.Run(1.06f);
		Assert.Equal(3, Count("Laser(Clone)"));
		Host.Run(1f);
		Assert.False(pair[1]);
		// The gun stays on until about ten seconds after RunLaser.
		Host.Run(6.8f);
		Assert.True(shoot.laserGun.activeSelf);
		Host.Run(0.2f);
		Assert.False(shoot.laserGun.activeSelf);
		Host.Run(3f);
		Assert.Equal(0, Count("Laser(Clone)"));
		// A second pickup within the ten seconds runs its own ten seconds.
		shoot.RunLaser();
		Host.Run(6f);
		shoot.RunLaser();
		Host.Run(9.9f);
		Assert.True(shoot.laserGun.activeSelf);
		Host.Run(0.2f);
		Assert.False(shoot.laserGun.activeSelf);
	}

	[Fact]
	public void LevelButtonStoresItsLabelAndLoadsTheLoader () {
		LevelButton button = new GameObject("LevelButton").AddComponent<LevelButton>();
		button.levelText = button.gameObject.AddComponent<Text>();
		button.levelText.text = "Level_02";
		Host.Frame();
		button.LevelLoad();
		Host.Frame();
		Assert.Equal("Level_02", PlayerPrefs.GetString("LL"));
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void BallChooserHighlightsTheChosenButtonAndUnlocksLockedOnes () {
		ButtonBallMenu sphere = new GameObject("Sphere").AddComponent<ButtonBallMenu>();
		ButtonBallSpike spike = new GameObject("Spike").AddComponent<ButtonBallSpike>();
		ButtonBallAtom atom = new GameObject("Atom").AddComponent<ButtonBallAtom>();
		ButtonBallMetal metal = new GameObject("Metal").AddComponent<ButtonBallMetal>();
		ButtonBallWood wood = new GameObject("Wood").AddComponent<ButtonBallWood>();
		dynamic[] buttons = { sphere, spike, atom, metal, wood };
		foreach (dynamic button in buttons)
		{
			button.active = new GameObject("Active");
			if(button is not ButtonBallMenu) button.locked = new GameObject("Lock");
			GameObject go = button.gameObject;
			go.AddComponent<Button>().interactable = false;
		}
		spike.spikeBall = new GameObject("Ball");
		atom.atomBall = spike.spikeBall;
		metal.metalBall = spike.spikeBall;
		wood.woodBall = spike.spikeBall;
		Host.Frame();
		for(int value = 1; value <= 5; value++)
		{
			if(value == 1) sphere.activate(); else buttons[value - 1].Activate();
			Host.Frame();
			Assert.Equal(value, PlayerPrefs.GetInt("buttonMenu"));
			Assert.Equal(new[] { value - 1 }, Enumerable.Range(0, 5).Where(i => buttons[i].active.activeSelf));
		}
		foreach (dynamic button in buttons.Skip(1))
		{
			spike.spikeBall.SetActive(false);
			button.CheckPreff();
			Assert.False(button.locked.activeSelf);
			Assert.True(spike.spikeBall.activeSelf && button.GetComponent<Button>().interactable);
		}
	}

	[Fact]
	public void BackgroundScrollsOnlyWhileShownAndResumesAhead () {
		GameObject background = new GameObject("Background");
		Renderer look = background.AddComponent<Renderer>();
		background.AddComponent<ScrollingUVs_Layers>();
		Host.Run(0.5f);
		Assert.Equal(0.5f, look.sharedMaterial.GetTextureOffset("_MainTex").x, 4);
		look.enabled = false;
		Host.Run(0.5f);
		Assert.Equal(0.5f, look.sharedMaterial.GetTextureOffset("_MainTex").x, 4);
		look.enabled = true;
		Host.Frame();
		Assert.Equal(1.02f, look.sharedMaterial.GetTextureOffset("_MainTex").x, 4);
	}
}
