// One short test a job of shared/GAME.md, then the rules the jobs rest on. Each loads the example's
// scenes, clicks and steps as a player would, with its own PlayerPrefs file.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
	readonly StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so each test writes its prefs to a fresh file in
	/// the temp folder. PlayerPrefs reads the variable on every call, so the change holds at once.
	/// Console output is kept for the tests that check printed lines.
	/// </summary>
	public GameTests()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
		Console.SetOut(output);
	}

	/// <summary>
	/// Commands run without stepping, except key Escape, which steps once; tests add Steps where an
	/// effect needs the loop.
	/// </summary>
	static void Run(params string[] lines) => Array.ForEach(lines, Game.Command);
	static void Steps(int n) { for (int i = 0; i < n; i++) Player.Step(); }
	static GameObject Find(string name) => GameObject.Find(name);
	static T Controller<T>() where T : class => Find("Controller").GetComponent<T>();
	static float Alpha(string panel) => Find(panel).GetComponent<UIPanel>().alpha;
	static string Label(string name) => Find(name).GetComponent<UILabel>().text;
	static Rigidbody2D Body => Find("Ball").GetComponent<Rigidbody2D>();
	static string Sprite => Find("Ball").GetComponent<SpriteRenderer>().sprite.name;
	// Where the one falling ice block is.
	static Vector3 Ice => Object.FindObjectsOfType<Rigidbody2D>().Single(r => r.gameObject.name.StartsWith("IceBlock")).transform.position;

	// Scene "Main" after its Start and the deferred menu labels.
	static void Boot() { Game.Start(1); Steps(2); }
	/// <summary>
	/// The step after the click gives the newly enabled BallController its Start.
	/// </summary>
	static void Play() { Run("click Play"); Steps(1); }

	/// <summary>
	/// Zero gravity and zero velocity keep the ball where it is put, so until something pushes it
	/// the following steps see it at (x, y).
	/// </summary>
	static void Hold(float x, float y)
	{
		Body.gravityScale = 0;
		Body.velocity = new Vector2(0, 0);
		Find("Ball").transform.position = new Vector3(x, y, 0);
	}

	// The right wall's inner edge stands at x = 14.
	static void Crash() { Hold(13.5f, 10); Steps(2); }

	/// <summary>
	/// ClickCount is set one short, so the Jump click that follows counts as tap number clickCount.
	/// The ball is then held at (0, 10), between the walls.
	/// </summary>
	static void Tap(int clickCount)
	{
		Controller<BallController>().ClickCount = clickCount - 1;
		Run("click Jump");
		Hold(0, 10);
	}

	[Fact]
	public void Splash_FadesInThenOutAndLoadsMain()
	{
		// Controller is missing at 4.9 s and present by 5.1 s, so the splash hands over to Main in
		// between; the load runs at the end of a step.
		Game.Start(0);
		var c1 = Find("C1").transform;
		Run("wait 1.5");
		Assert.True(Alpha("Text") > 0);
		Assert.Equal(0, Alpha("Cube"));
		Run("wait 1.5");
		Assert.Equal(1, Alpha("Cube"));
		Assert.InRange(c1.localPosition.x, -10, 0);
		Run("wait 1.9");
		Assert.Equal(0, Alpha("Text") + Alpha("Cube"));
		Assert.Null(Find("Controller"));
		Run("wait 0.2");
		Assert.NotNull(Find("Controller"));
	}

	[Fact]
	public void MainMenu_RestoresSavedProgressAndLaysOutWidgets()
	{
		PlayerPrefs.SetFloat("MaxHeight", 12.5f);
		PlayerPrefs.SetInt("GameCount", 3);
		PlayerPrefs.SetInt("Crystal", 250);
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("item14", 1);
		PlayerPrefs.SetInt("CurrentBall", 4);
		// Prefs are written before Boot because the controllers read them when the scene wakes.
		Boot();
		Assert.Equal("MaxHeight: 12.5m\nGames played: 3\n        x 250", Label("LabelInformation"));
		Assert.Equal("        x 250", Label("ScoreShop"));
		Assert.NotNull(Find("SoundOn"));
		Assert.NotNull(Find("Set4"));
		Assert.Null(Find("Buy4"));
		Assert.Null(Find("Set5"));
		Assert.Equal("Ball 4", Sprite);
		Assert.Equal(180f / 512, Find("Sound").transform.localScale.x, 4);
		Assert.Equal(270, Find("Sound").transform.localPosition.y, 3);
	}

	[Fact]
	public void MainMenu_FirstStartChoosesBallOneMuted()
	{
		Boot();
		Assert.Equal("Ball 1", Sprite);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentBall"));
		Assert.Null(Find("SoundOn"));
	}

	[Fact]
	public void Menus_FadeByFixedStep()
	{
		Boot();
		// Waits for the main menu to reach alpha 1, so the 0.79 below is three fade steps down
		// from 1.
		Steps(15);
		Run("click ToShop");
		Steps(3);
		// Three steps give 0.21, so a fade moves 0.07 per step; 15 steps give 1.05, which the
		// alpha setter clamps to 1.
		Assert.Equal(0.21f, Alpha("ShopPanel"), 3);
		Assert.Equal(0.79f, Alpha("MainMenuPanel"), 3);
		Run("click HideShop", "click ToHelp");
		Steps(15);
		Assert.Equal(0, Alpha("ShopPanel") + Alpha("MainMenuPanel"));
		Assert.Equal(1, Alpha("InformationPanel"));
		Run("click ToMenu");
		Steps(15);
		Assert.Equal(1, Alpha("MainMenuPanel"));
		Assert.Equal(0, Alpha("InformationPanel"));
	}

	[Fact]
	public void Play_EachTapPushesUpAndToTheOtherSide()
	{
		Boot();
		Play();
		Assert.True(Controller<BallController>().enabled);
		Assert.True(Camera.main.GetComponent<MainCameraMove>().Watching);
		Run("click Jump");
		// The first tap pushes right at (10, 15); the tap after 10 steps pushes left with the same
		// upward speed.
		Assert.Equal(10, Body.velocity.x, 3);
		Assert.Equal(15, Body.velocity.y, 3);
		Steps(10);
		Run("click Jump");
		Assert.Equal(-10, Body.velocity.x, 3);
		Assert.Equal(15, Body.velocity.y, 3);
	}

	[Fact]
	public void Camera_FollowsBallShowsHeightAndWallsNeverEnd()
	{
		Boot();
		Play();
		// Held 500 up, the ball pulls the camera to y 512, 12 above it as in the scene layout.
		// Walls must then still stand on both sides within half a 40.96 segment of that height.
		Hold(0, 500);
		Steps(150);
		float y = Camera.main.transform.position.y;
		Assert.Equal(512, y, 0);
		Assert.Equal("Height : 5.1m", Label("Score"));
		var walls = Object.FindObjectsOfType<ForColliderWall>().Select(w => w.transform.position).Where(p => Math.Abs(p.y - y) < 20.48f).ToArray();
		Assert.Contains(walls, p => p.x == -16);
		Assert.Contains(walls, p => p.x == 16);
	}

	[Fact]
	public void Crystal_EveryFifthTapThenSoonerAndCountsWhenTouched()
	{
		Boot();
		Play();
		Tap(4);
		Assert.Null(Find("Crystal1(Clone)"));
		Tap(5);
		var crystal = Find("Crystal1(Clone)");
		Assert.Equal(60, crystal.transform.position.y, 3);
		Assert.InRange(crystal.transform.position.x, -5, 5);
		// Placing the ball on the crystal collects it; Assert.False uses Object's bool conversion,
		// which is false once the object is destroyed.
		Hold(crystal.transform.position.x, 60);
		Steps(2);
		Assert.Equal(1, Controller<BallController>().Crystals);
		Assert.False(crystal);
		Tap(10);
		// 490 steps is 9.8 s of game time and 510 steps is 10.2 s, so the crystal is removed
		// between the two.
		Steps(490);
		Assert.NotNull(Find("Crystal1(Clone)"));
		Steps(20);
		Assert.Null(Find("Crystal1(Clone)"));
		// From 90 taps on, every fourth tap.
		Tap(90);
		// 600 steps let any crystal from tap 90 expire, so a crystal after tap 92, which is no
		// multiple of 5, comes from the every-fourth-tap rule.
		Steps(600);
		Tap(92);
		Assert.NotNull(Find("Crystal1(Clone)"));
	}

	[Fact]
	public void Earthquake_ShakesThenDropsIceWhereBallFourWasWarned()
	{
		PlayerPrefs.SetInt("CurrentBall", 4);
		Boot();
		Play();
		Tap(20);
		var prediction = Find("Prediction");
		Assert.NotNull(prediction);
		bool shook = false;
		for (int i = 0; i < 20; i++, Steps(1))
			shook |= Camera.main.transform.rotation.eulerAngles.z != 0;
		Assert.True(shook);
		Steps(140);
		var ice = Ice;
		Assert.Equal(prediction.transform.position.x, ice.x);
		Assert.InRange(ice.y, Camera.main.transform.position.y + 42, Camera.main.transform.position.y + 45);
		Assert.Equal(2.07f, Time.timeScale, 3);
		Steps(260);
		Assert.Null(Find("Prediction"));
	}

	[Fact]
	public void Wind_ShowsThenPushesAndTiltsSnow()
	{
		Boot();
		Play();
		Steps(100);
		Tap(50);
		Assert.True(Find("WindLeft").GetComponent<UISprite>().enabled);
		// Held still, the ball gets no sideways push for 99 steps. The next 10 steps each add
		// -0.24 (-12 times 0.02), reaching -2.4.
		Steps(99);
		Assert.Equal(0, Body.velocity.x);
		Steps(10);
		Assert.Equal(-12 * 0.02f * 10, Body.velocity.x, 2);
		Assert.InRange(Find("Snow").transform.rotation.eulerAngles.z, 30, 35);
		Steps(50);
		Assert.False(Find("WindLeft").GetComponent<UISprite>().enabled);
		Assert.Equal(2.07f, Time.timeScale, 3);
	}

	[Fact]
	public void Crash_EndsRunOnceSavesAndShowsGameOver()
	{
		PlayerPrefs.SetInt("Crystal", 7);
		Boot();
		Play();
		// The 2 collected here plus the 7 saved give the 9 stored after the crash.
		Controller<BallController>().Crystals = 2;
		Crash();
		Assert.False(Find("Ball"));
		Assert.Equal("Height: 0.1m\nCandies: 2", Label("Result"));
		Assert.Equal(1, PlayerPrefs.GetInt("GameCount"));
		Assert.Equal(9, PlayerPrefs.GetInt("Crystal"));
		Assert.Equal(0.1f, PlayerPrefs.GetFloat("MaxHeight"));
		// Game over starts to fade in between 95 and 105 steps after the crash.
		Steps(95);
		Assert.Equal(0, Alpha("GameOverPanel"));
		Steps(10);
		Assert.True(Alpha("GameOverPanel") > 0);
		Assert.Single(Object.FindObjectsOfType<SpriteRenderer>(), r => r.gameObject.name == "CrashBall1(Clone)");
		Assert.DoesNotContain("interstitial", output.ToString());
		// Lowering the flag fades the panel out again.
		Controller<NGUIController>().ShowGameOver = false;
		Steps(15);
		Assert.Equal(0, Alpha("GameOverPanel"));
	}

	[Fact]
	public void Retry_LoadsMainAgainWithSavedProgress()
	{
		Boot();
		Play();
		Crash();
		Run("click Retry");
		Steps(3);
		Assert.NotNull(Find("Ball"));
		// The reload rebuilds the scene, so BallController is disabled again until Play.
		Assert.False(Controller<BallController>().enabled);
		Assert.Contains("Games played: 1", Label("LabelInformation"));
	}

	[Fact]
	public void Buy_SpendsCrystalsOwnsAndChoosesBall()
	{
		PlayerPrefs.SetInt("Crystal", 250);
		Boot();
		Run("click ToShop", "click Buy2");
		Steps(1);
		// Buying ball 2 takes 200 of the 250 crystals and also chooses it; the second Boot shows
		// that both are saved.
		Assert.Equal(50, PlayerPrefs.GetInt("Crystal"));
		Assert.Equal("        x 50", Label("ScoreShop"));
		Assert.Null(Find("Buy2"));
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentBall"));
		Boot();
		Assert.NotNull(Find("Set2"));
		Assert.Equal("Ball 2", Sprite);
	}

	[Fact]
	public void Buy_ShortOfThePriceChangesNothing()
	{
		PlayerPrefs.SetInt("Crystal", 200);
		Boot();
		// Set2 is inactive while ball 2 is not owned, so its click never reaches Controller.
		Run("click ToShop", "click Buy2", "click Set2");
		Steps(1);
		Assert.Equal(200, PlayerPrefs.GetInt("Crystal"));
		Assert.False(PlayerPrefs.HasKey("item2"));
		Assert.NotNull(Find("Buy2"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentBall"));
		Assert.Equal("Ball 1", Sprite);
	}

	[Fact]
	public void Set_AppliesTheBallAndSavesTheChoice()
	{
		PlayerPrefs.SetInt("item79", 1);
		Boot();
		Run("click Set9");
		var ball = Controller<BallController>();
		Assert.Equal("Ball 9", Sprite);
		// 1.4 is Ball9's prefab radius, 0.95 + 9 times 0.05, now applied to the scene ball.
		Assert.Equal(1.4f, Find("Ball").GetComponent<CircleCollider2D>().radius, 3);
		Assert.Equal(1.7f, Body.mass);
		Assert.Equal(2.2f, Time.timeScale);
		Assert.Equal(1350, ball.ForceUp);
		Assert.Same(Controller<ButtonController>().CBalls[8], ball.CrashBall);
		Assert.Equal(9, PlayerPrefs.GetInt("CurrentBall"));
	}

	[Fact]
	public void Set_StoredBallOutsideOneToNineLeavesSceneBall()
	{
		PlayerPrefs.SetInt("CurrentBall", 12);
		Boot();
		// A stored choice of 12 matches no prefab, so the scene ball's sprite and timeScale 1 stay
		// unchanged.
		Assert.Equal("Scene ball", Sprite);
		Assert.Equal(12, Controller<ButtonController>().CurrBall);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Sound_TogglesEverySoundAndSavesTheChoice()
	{
		Boot();
		// Sound starts off on a fresh file, so the first click turns it on and the second turns it
		// off again.
		Run("click Sound");
		Steps(1);
		Assert.NotNull(Find("SoundOn"));
		Assert.All(Object.FindObjectsOfType<UIPlaySound>(), s => Assert.Equal(1, s.volume));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Run("click Sound");
		Steps(1);
		Assert.Null(Find("SoundOn"));
		Assert.All(Object.FindObjectsOfType<UIPlaySound>(), s => Assert.Equal(0, s.volume));
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void Share_StartsIntentWithBestHeight()
	{
		PlayerPrefs.SetFloat("MaxHeight", 3.4f);
		Boot();
		Run("click Share");
		Assert.Matches("startActivity .*ACTION_SEND.*text/plain.*EXTRA_TEXT, .*highscore - 3.4m", output.ToString());
	}

	[Fact]
	public void Rate_OpensStorePage()
	{
		Boot();
		Run("click Rate");
		Assert.Contains("Application.OpenURL: market://details?id=", output.ToString());
	}

	[Fact]
	public void Rating_ShowsLeaderboard()
	{
		Boot();
		Run("click Rating");
		Steps(1);
		Assert.Contains("leaderboard shown", output.ToString());
	}

	[Fact]
	public void BackKey_Quits()
	{
		Boot();
		// key Escape steps once, and the quit it causes clears Player.Running.
		Run("key Escape");
		Assert.False(Player.Running);
		Assert.Contains("Application.Quit", output.ToString());
	}

	[Fact]
	public void Colours_BackgroundDriftsAndListedWidgetsFollow()
	{
		Boot();
		var start = Camera.main.backgroundColor;
		Steps(100);
		var now = Camera.main.backgroundColor;
		Assert.NotEqual(start, now);
		Assert.Equal(now, Find("LabelTitle").GetComponent<UILabel>().color);
		Assert.Equal(now, Find("Play").GetComponent<UIButton>().defaultColor);
	}

	[Fact]
	public void JumpZone_SetsZoneJumpOnlyWhileCanJump()
	{
		Boot();
		var ball = Controller<BallController>();
		ball.ZoneJump = ball.CanJump = false;
		Hold(0, 6);
		Steps(1);
		Assert.False(ball.ZoneJump);
		// Moving to y 20 leaves the zone, so returning to y 6 is a new OnTriggerEnter2D; the stub
		// sends one only for pairs that were not touching on the step before.
		Hold(0, 20);
		Steps(1);
		ball.CanJump = true;
		Hold(0, 6);
		Steps(1);
		Assert.True(ball.ZoneJump);
	}

	[Fact]
	public void Interstitial_ShowsAfterEveryThirdGameOnly()
	{
		PlayerPrefs.SetInt("GameCount", 1);
		Boot();
		Play();
		Crash();
		// GameCount goes from 1 to 2 here and reaches 3 after the second run, which is when the ad
		// is shown.
		Steps(1);
		Assert.DoesNotContain("interstitial", output.ToString());
		Run("click Retry");
		Steps(3);
		Play();
		Crash();
		Steps(1);
		Assert.Contains("interstitial shown", output.ToString());
	}

	[Fact]
	public void Ice_BallsEightAndNinePassThroughOthersCrash()
	{
		// The loop reuses one prefs file, and each Boot reloads Main with the next stored choice.
		foreach (var (choice, crashes) in new[] { (8, false), (9, false), (1, true) }) {
			PlayerPrefs.SetInt("CurrentBall", choice);
			Boot();
			Play();
			Tap(20);
			Steps(160);
			var ice = Ice;
			// The ball is put where the falling ice block is, so only the ball choice decides
			// whether it survives.
			Hold(ice.x, ice.y);
			Steps(3);
			Assert.Equal(crashes, !Find("Ball"));
		}
	}

	[Fact]
	public void Wind_PushAlternatesSidesAndIsHalfForBallsSevenAndNine()
	{
		PlayerPrefs.SetInt("CurrentBall", 7);
		Boot();
		Play();
		Tap(50);
		Steps(110);
		float v = Body.velocity.x;
		Steps(1);
		// Ball 7 gets -0.12 per step, half of ball 1's -0.24; at tap 100 the wind comes from the
		// other side.
		Assert.Equal(-0.12f, Body.velocity.x - v, 3);
		Steps(60);
		Tap(100);
		Steps(110);
		v = Body.velocity.x;
		Steps(1);
		Assert.Equal(0.12f, Body.velocity.x - v, 3);
	}
}
