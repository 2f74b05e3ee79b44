// The start: does Unity's part for the game's scripts. It builds the two scenes' objects in code over
// the stand-ins in stubs/, runs the player loop and reads typed commands, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Game
{
	const string Usage = "usage: click NAME | wait SECONDS | key Escape | show";
	static readonly Regex Buttons = new Regex("^(Play|Jump|ToHelp|ToMenu|ToShop|HideShop|Sound|Share|Rate|Rating|Retry|Buy[2-9]|Set[1-9])$");

	static Game()
	{
		Player.AddScene("Splash", Scenes.Splash);
		Player.AddScene("Main", Scenes.MainScene);
	}

	public static void Main()
	{
		Start(0);
		Console.WriteLine(Usage);
		string line;
		while (Player.Running && (line = Console.ReadLine()) != null)
			Command(line);
	}

	// Loads a scene as the player does at launch.
	public static void Start(int scene)
	{
		Time.timeScale = 1;
		Player.Running = true;
		Player.Load(scene);
	}

	public static void Command(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 2 && w[0] == "click" && Buttons.IsMatch(w[1]))
			Click(w[1]);
		else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var s))
			Wait(s);
		else if (w.Length == 2 && w[0] == "key" && w[1] == "Escape") {
			Input.Press(KeyCode.Escape);
			Player.Step();
		} else if (w.Length == 1 && w[0] == "show")
			Show();
		else
			Console.WriteLine(Usage);
	}

	// A tap reaches a button only while it is on screen; its message goes to "Controller".
	static void Click(string name)
	{
		var controller = GameObject.Find("Controller");
		if (controller && GameObject.Find(name))
			controller.SendMessage(name);
		else
			Console.WriteLine(name + " is not on screen");
	}

	// Each 0.02 step of game time takes 0.02 / Time.timeScale on the player's clock.
	public static void Wait(float seconds)
	{
		for (double t = 0; t < seconds - 1e-6 && Player.Running; t += Time.fixedDeltaTime / Time.timeScale)
			Player.Step();
	}

	static void Show()
	{
		Console.WriteLine("panels: " + string.Join(", ", Object.FindObjectsOfType<UIPanel>().Select(p => p.gameObject.name + " " + p.alpha.ToString("0.00", CultureInfo.InvariantCulture))));
		foreach (var l in Object.FindObjectsOfType<UILabel>())
			Console.WriteLine("label " + l.gameObject.name + ": " + l.text.Replace("\n", " / "));
		var c = GameObject.Find("Controller");
		if (!c)
			return;
		var ball = GameObject.Find("Ball");
		var bc = c.GetComponent<BallController>();
		Console.WriteLine("shop: " + string.Join(" ", Enumerable.Range(1, 9).SelectMany(i => new[] { "Set" + i, "Buy" + i }).Where(n => GameObject.Find(n))));
		Console.WriteLine("sound on: " + (bool)GameObject.Find("SoundOn") + ", volume " + Object.FindObjectsOfType<UIPlaySound>().FirstOrDefault()?.volume);
		Console.WriteLine("ball: " + (ball ? ball.transform.position.ToString() : "gone") + ", crystals " + bc.Crystals + ", taps " + bc.ClickCount + ", zone jump " + bc.ZoneJump);
		Console.WriteLine("time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + ", background " + Camera.main.backgroundColor);
	}
}
