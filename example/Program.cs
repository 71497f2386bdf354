// The start: plays the game on the engine stand-in, doing the host's part and no more. It builds each
// scene, feeds the user's typed commands to the scripts as input, and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Host is static, and each new Session starts by resetting it.
/// </summary>
public class Session
{
	public bool Ended { get; private set; }

	public Session(string firstScene, string prefsFile, bool android = false, int width = 800, int height = 480)
	{
		Host.Reset();
		Screen.width = width;
		Screen.height = height;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
		// The builder is set before the first LoadScene, which builds that scene through it.
		Host.SceneBuilder = Scenes.Build;
		PlayerPrefs.Load(prefsFile);
		Host.LoadScene(firstScene);
	}

	// Runs one command and returns what the game printed meanwhile, then the screen. An empty line plays one frame.
	public string Run(string line)
	{
		var saved = Console.Out;
		var log = new StringWriter();
		// Everything printed while the command runs, the scripts' output included, goes to log.
		// finally puts the console back even when a command throws.
		Console.SetOut(log);
		try { Execute(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); }
		finally { Console.SetOut(saved); }
		// Checked after the command, so a quit the game asked for during it saves prefs and ends
		// the session.
		if (Host.QuitRequested) Quit();
		return log + (Ended ? "quit\n" : ScreenText());
	}

	void Execute(string[] words)
	{
		string command = words.Length > 0 ? words[0] : "";
		string name = string.Join(" ", words.Skip(1));
		float[] numbers;
		switch (command)
		{
			case "": Frame(); break;
			case "click":
				if (name == "") { Usage("click NAME"); return; }
				// Picks the first button or toggle whose style or text equals the whole rest of
				// the line. The click lands at its centre, so a rect at x 10 and 100 wide is
				// clicked at x 60.
				var control = Host.Drawn.FirstOrDefault(d => (d.kind == "button" || d.kind == "toggle") && (d.style == name || d.text == name));
				if (control == null) { Console.WriteLine("nothing named " + name + " on screen"); return; }
				Host.Click(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
				Frame();
				break;
			case "key":
				KeyCode key;
				// The key name must match a KeyCode exactly, case included.
				if (words.Length != 2 || !Enum.TryParse(words[1], out key)) { Usage("key KEY"); return; }
				Host.KeyUp(key);
				Frame();
				break;
			case "touch":
				TouchPhase phase;
				float[] delta = { 0, 0 };
				// DX DY default to 0, and a lone DX without DY fails the command.
				if (words.Length < 2 || !Enum.TryParse(words[1], true, out phase) || (numbers = Numbers(words, 2, 2)) == null
					|| (words.Length > 4 && (delta = Numbers(words, 4, 2)) == null)) { Usage("touch PHASE X Y [DX DY]"); return; }
				Input.touches = new[] { new Touch {
					phase = phase,
					position = new Vector2(numbers[0], numbers[1]),
					deltaPosition = new Vector2(delta[0], delta[1]),
					deltaTime = Time.fixedDeltaTime } };
				Frame();
				break;
			case "wait":
				if ((numbers = Numbers(words, 1, 1)) == null) { Usage("wait SECONDS"); return; }
				// Seconds become a rounded frame count: with a 0.02 fixed step, "wait 1" plays 50
				// frames. Zero or negative plays none.
				for (int i = 0; i < Math.Round(numbers[0] / Time.fixedDeltaTime) && !Host.QuitRequested; i++) Frame();
				break;
			case "move":
				// The last three words are the coordinates and everything between is the name, so
				// names may hold spaces.
				if (words.Length < 5 || (numbers = Numbers(words, words.Length - 3, 3)) == null) { Usage("move OBJECT X Y Z"); return; }
				var target = Named(string.Join(" ", words.Skip(1).Take(words.Length - 4)));
				if (target) target.transform.position = new Vector3(numbers[0], numbers[1], numbers[2]);
				Frame();
				break;
			case "show":
				if (name == "") { Usage("show OBJECT"); return; }
				var shown = Named(name);
				if (shown) Console.WriteLine(Describe(shown));
				break;
			case "quit": Quit(); break;
			default: Console.WriteLine("unknown command: " + command); break;
		}
	}

	// The count numbers from the word at first on, or null when one is missing or can't be read.
	static float[] Numbers(string[] words, int first, int count)
	{
		var numbers = new float[count];
		// Invariant culture reads "1.5" the same under any locale.
		for (int i = 0; i < count; i++)
			if (first + i >= words.Length || !float.TryParse(words[first + i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])) return null;
		return numbers;
	}

	static void Usage(string form) { Console.WriteLine("can't read that command; it goes: " + form); }

	// One frame; when it switched scenes, frames until the new scene has drawn.
	static void Frame()
	{
		// Stops after at most five steps, so a scene that keeps switching still returns.
		for (int i = 0; i < 5; i++)
		{
			string scene = Host.SceneName;
			Host.Step();
			if (Host.SceneName == scene) return;
		}
	}

	static GameObject Named(string name)
	{
		var go = Host.Objects.FirstOrDefault(g => g.name == name);
		if (!go) Console.WriteLine("nothing named " + name);
		return go;
	}

	static string Describe(GameObject go)
	{
		var text = new StringBuilder(go.name + ": position " + go.transform.position + " rotation " + go.transform.eulerAngles);
		if (go.rigidbody) text.Append(" velocity " + go.rigidbody.velocity);
		text.Append(" active " + go.activeInHierarchy);
		var renderer = go.GetComponent<Renderer>();
		if (renderer) text.Append(" offset " + renderer.material.mainTextureOffset + " scale " + renderer.material.mainTextureScale);
		return text.ToString();
	}

	void Quit()
	{
		// Prefs are saved once, even if both the game and the user quit.
		if (Ended) return;
		PlayerPrefs.Save();
		Ended = true;
	}

	static string ScreenText()
	{
		var text = new StringBuilder("[" + Host.SceneName + "]\n");
		foreach (var d in Host.Drawn) text.Append("  " + d + "\n");
		foreach (var t in Host.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<GUIText>()).Where(t => t))
			text.Append("  text \"" + t.text + "\"\n");
		return text.ToString();
	}

	public static void Main(string[] args)
	{
		// The first argument made of two digit runs joined by x, such as 1024x600, sets the screen
		// size.
		var size = args.Select(a => a.Split('x')).FirstOrDefault(p => p.Length == 2 && p.All(n => n.Length > 0 && n.All(char.IsDigit)));
		// The first other argument that doesn't start with -- names the first scene.
		string scene = args.FirstOrDefault(a => !a.StartsWith("--") && (size == null || a != string.Join("x", size))) ?? "MainMenuScene";
		var session = size == null ? new Session(scene, "PlayerPrefs.txt", args.Contains("--android"))
			: new Session(scene, "PlayerPrefs.txt", args.Contains("--android"), int.Parse(size[0]), int.Parse(size[1]));
		Console.Write(session.Run(""));
		string line;
		while (!session.Ended && (line = Console.ReadLine()) != null)
			Console.Write(session.Run(line.Trim()));
		// Saves prefs when input ends without a quit. After a quit it changes nothing.
		session.Run("quit");
	}
}
