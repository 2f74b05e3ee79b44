// The two scenes' objects, made in code with the fields set as a scene would hold them. Prefabs are
// inactive objects: they get no messages and Find does not see them. Art is a blank placeholder.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each builder runs inside Player.Load while loading is set, so AddComponent and SetActive wake
/// nothing here. Load then sends Awake to the active objects in the order they were made, so the
/// order of the statements below matters.
/// </summary>
public static class Scenes
{
	// Scene 0: the splash.
	public static void Splash()
	{
		var splash = new GameObject("Splash").AddComponent<ObbeVio>();
		splash.Text = Panel("Text");
		splash.Cube = Panel("Cube");
		splash.C1 = Widget<UISprite>("C1", -300, 0);
		splash.C2 = Widget<UISprite>("C2", 300, 0);
		splash.C3 = Widget<UISprite>("C3", 0, 300);
	}

	// Scene 1 "Main".
	public static void MainScene()
	{
		// SaveController comes first, so its Awake has read Sound when ButtonController's reads it.
		var controller = new GameObject("Controller");
		var save = controller.AddComponent<SaveController>();
		var buttons = controller.AddComponent<ButtonController>();
		var ballC = controller.AddComponent<BallController>();
		// Disabled, BallController still gets Awake when the scene loads, but it gets no Start,
		// FixedUpdate or Update until enabled is set again; the tests see the Play click turn it
		// on.
		ballC.enabled = false;
		var ngui = controller.AddComponent<NGUIController>();
		var colors = controller.AddComponent<ColorController>();

		var ball = new GameObject("Ball");
		ball.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Scene ball" };
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<CircleCollider2D>().radius = 1;
		// The floor is solid and has no body, so a falling ball is set on its top: for the scene
		// ball, y = -2 + 1 + 1 = 0 (floor centre, floor half height, ball radius).
		Widget<BoxCollider2D>("Floor", 0, -2).size = new Vector2(28, 2);
		// A trigger box spanning y 5 to 7 across the whole width; a ball passing it is not stopped
		// and only gets trigger messages.
		var zone = Widget<ForColliderJumpZone>("JumpZone", 0, 6).gameObject;
		Collider<BoxCollider2D>(zone, true).size = new Vector2(28, 2);
		new GameObject("GooglePlayObject").AddComponent<ForGooglePlayConsole>();

		var camera = Widget<Camera>("Main Camera");
		camera.transform.localPosition = new Vector3(0, 12, -10);
		var move = camera.gameObject.AddComponent<MainCameraMove>();
		move.Ball = ball;
		// Wall segments' inner edges stand at x = -14 and 14, inside the +-16 they are placed at.
		move.Wall = Prefabs("Wall", 5, (w, i) => Collider<BoxCollider2D>(w, true).size = new Vector2(4, 40.96f));

		ngui.MainMenuPanel = Panel("MainMenuPanel");
		ngui.InformationPanel = Panel("InformationPanel");
		ngui.GameOverPanel = Panel("GameOverPanel");
		ngui.PlayPanel = Panel("PlayPanel");
		ngui.ShopPanel = Panel("ShopPanel");
		ngui.SoundOff = Button("Sound");
		// Both controllers hold the same SoundOn object, just as LabelInformation, Result and
		// ScoreShop below are shared with SaveController.
		ngui.SoundOn = buttons.SoundOn = Button("SoundOn");
		ngui.Rating = Button("Rating");
		ngui.Info = Button("ToHelp");
		ngui.Shop = Button("ToShop");
		ngui.Crystal = Widget<UISprite>("CrystalIcon");
		ngui.LabelInformation = save.ScoreMeinMenu = Widget<UILabel>("LabelInformation");
		ngui.LabelTitle = Widget<UILabel>("LabelTitle");
		ngui.TapToPlay = Button("Play");
		ngui.Score = move.Score = Widget<UILabel>("Score");
		ngui.TapPlay = Button("Jump");
		// WindDirection holds the left arrow at index 0 and the right one at index 1.
		ballC.WindDirection = new[] { ngui.WindLeft = Widget<UISprite>("WindLeft"), ngui.WindRight = Widget<UISprite>("WindRight") };
		ngui.WindLeft.enabled = ngui.WindRight.enabled = false;
		ngui.Prediction = ballC.Prediction = Widget<UISprite>("Prediction").gameObject;
		// Inactive, the prediction marker is invisible to GameObject.Find until something
		// activates it.
		ngui.Prediction.SetActive(false);
		ngui.Retry = Button("Retry");
		ngui.Rate = Button("Rate");
		ngui.Share = Button("Share");
		ngui.Result = save.ScoreAfterPlay = Widget<UILabel>("Result");
		ngui.Back = Button("ToMenu");
		ngui.HelpLabel = Widget<UILabel>("HelpLabel");
		ngui.BackShop = Button("HideShop");
		ngui.ScoreShop = save.ScoreShop = Widget<UILabel>("ScoreShop");
		ngui.CrystalShop = Widget<UISprite>("CrystalShop");
		ngui.ScrollBar = Widget<UIScrollBar>("ScrollBar");
		ngui.ScrollBar.foregroundWidget = Widget<UISprite>("ScrollForeground");
		ngui.ScrollView = Widget<UIPanel>("ScrollView");
		ngui.Grid = Widget<UIGrid>("Grid");
		ngui.Grid.gameObject.AddComponent<UIPanel>();
		ngui.Grid.enabled = false;
		ngui.Items = Enumerable.Range(1, 9).Select(i => new GameObject("Item" + i)).ToArray();

		// Slot 1 is owned from the start; the others show their Buy button until bought.
		buttons.BallButtons = Enumerable.Range(1, 9).Select(i => Shown(Widget<UIButton>("Set" + i), i == 1)).ToArray();
		// An inactive Set or Buy button cannot be clicked, since Game.Click needs GameObject.Find
		// to see the button.
		buttons.BoxButtons = Enumerable.Range(1, 9).Select(i => Shown(Widget<UIButton>("Buy" + i), i != 1)).ToArray();
		// Prefab i carries sprite "Ball i" and radius 0.95 + 0.05 i, so Ball1 has 1.0 and Ball9
		// has 1.4; named Ball1 to Ball9, none of them is found by Find("Ball").
		buttons.Balls = Prefabs("Ball", 9, (b, i) => {
			b.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Ball " + i };
			b.AddComponent<CircleCollider2D>().radius = 0.95f + i * 0.05f;
		});
		buttons.CBalls = Prefabs("CrashBall", 9, (b, i) => b.AddComponent<SpriteRenderer>());

		ballC.Ball = ball;
		ballC.Snow = new GameObject("Snow");
		// IceBlock1 is 3 by 2 and IceBlock2 is 4 by 2; their Rigidbody2D makes each copy fall once
		// it is instantiated.
		ballC.IceBlocks = Prefabs("IceBlock", 2, (b, i) => {
			Collider<BoxCollider2D>(b, true).size = new Vector2(2 + i, 2);
			b.AddComponent<Rigidbody2D>();
		});
		// The single crystal prefab is Crystal1, so a copy is named Crystal1(Clone), the name the
		// tests look for.
		ballC.Crystal = Prefabs("Crystal", 1, (b, i) => {
			Collider<CircleCollider2D>(b, true).radius = 1.5f;
			b.AddComponent<CollectCrystal>();
		})[0];
		// Walls and ice blocks get the same ForColliderWall component; the tests crash a ball
		// against each.
		foreach (var hazard in move.Wall.Concat(ballC.IceBlocks))
			hazard.AddComponent<ForColliderWall>();

		colors.ColorBackground = new[] { new Color(0.55f, 0.75f, 0.95f), new Color(0.7f, 0.85f, 1), new Color(0.6f, 0.9f, 0.9f), new Color(0.8f, 0.8f, 0.95f) };
		colors.Labels = new List<UILabel> { ngui.LabelTitle, ngui.HelpLabel };
		// Only these listed widgets take the background colour, which the Colours test checks on
		// LabelTitle and Play.
		colors.Buttons = new List<UIButton> { ngui.TapToPlay, ngui.Retry };
	}

	static T Widget<T>(string name, float x = 0, float y = 0) where T : Component, new()
	{
		var o = new GameObject(name);
		o.transform.localPosition = new Vector3(x, y, 0);
		return o.AddComponent<T>();
	}

	static UIPanel Panel(string name)
	{
		var panel = Widget<UIPanel>(name);
		// Every panel starts at alpha 0, hidden until something fades it in.
		panel.alpha = 0;
		return panel;
	}

	static UIButton Button(string name)
	{
		var button = Widget<UIButton>(name);
		// Each button carries a UIPlaySound, the set on which the Sound test checks the volume
		// change.
		button.gameObject.AddComponent<UIPlaySound>();
		return button;
	}

	static GameObject Shown(UIButton button, bool active)
	{
		button.gameObject.SetActive(active);
		return button.gameObject;
	}

	static T Collider<T>(GameObject o, bool trigger) where T : Collider2D, new()
	{
		var c = o.AddComponent<T>();
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Prefabs are numbered from 1 and made inactive before make adds components, so Load never
	/// wakes them and Find and FindObjectsOfType skip them. Instantiate produces active, awoken
	/// copies.
	/// </summary>
	static GameObject[] Prefabs(string name, int count, System.Action<GameObject, int> make) =>
		Enumerable.Range(1, count).Select(i => {
			var o = new GameObject(name + i);
			o.SetActive(false);
			make(o, i);
			return o;
		}).ToArray();
}
