// The start: plays the game on the engine stand-in, doing the host's part and no more. It builds each
// scene, feeds the user's typed commands to the scripts as input, and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class Session
{
	public bool Ended { get; private set; }

	public Session(string firstScene, string prefsFile, bool android = false, int width = 800, int height = 480)
	{
		Host.Reset();
		Screen.width = width;
		Screen.height = height;
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
		Host.SceneBuilder = Scenes.Build;
		PlayerPrefs.Load(prefsFile);
		Host.LoadScene(firstScene);
	}

	// Runs one command and returns what the game printed meanwhile, then the screen. An empty line plays one frame.
	public string Run(string line)
	{
		var saved = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { Execute(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)); }
		finally { Console.SetOut(saved); }
		if (Host.QuitRequested) Quit();
		return log + (Ended ? "quit\n" : ScreenText());
	}

	void Execute(string[] words)
	{
		string command = words.Length > 0 ? words[0] : "";
		Func<int, float> number = i => float.Parse(words[i], CultureInfo.InvariantCulture);
		switch (command)
		{
			case "": Frame(); break;
			case "click":
				string name = string.Join(" ", words.Skip(1));
				var control = Host.Drawn.FirstOrDefault(d => (d.kind == "button" || d.kind == "toggle") && (d.style == name || d.text == name));
				if (control == null) { Console.WriteLine("nothing named " + name + " on screen"); return; }
				Host.Click(control.rect.x + control.rect.width / 2, control.rect.y + control.rect.height / 2);
				Frame();
				break;
			case "key":
				Host.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
				Frame();
				break;
			case "touch":
				Input.touches = new[] { new Touch {
					phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), words[1], true),
					position = new Vector2(number(2), number(3)),
					deltaPosition = words.Length > 5 ? new Vector2(number(4), number(5)) : Vector2.zero,
					deltaTime = Time.fixedDeltaTime } };
				Frame();
				break;
			case "wait":
				for (int i = 0; i < Math.Round(number(1) / Time.fixedDeltaTime) && !Host.QuitRequested; i++) Frame();
				break;
			case "move":
				var target = Named(words[1]);
				if (target) target.transform.position = new Vector3(number(2), number(3), number(4));
				Frame();
				break;
			case "show":
				var shown = Named(words[1]);
				if (shown) Console.WriteLine(Describe(shown));
				break;
			case "quit": Quit(); break;
			default: Console.WriteLine("unknown command: " + command); break;
		}
	}

	// One frame; when it switched scenes, frames until the new scene has drawn.
	static void Frame()
	{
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
		var size = args.Select(a => a.Split('x')).FirstOrDefault(p => p.Length == 2 && p.All(n => n.Length > 0 && n.All(char.IsDigit)));
		string scene = args.FirstOrDefault(a => !a.StartsWith("--") && (size == null || a != string.Join("x", size))) ?? "MainMenuScene";
		var session = size == null ? new Session(scene, "PlayerPrefs.txt", args.Contains("--android"))
			: new Session(scene, "PlayerPrefs.txt", args.Contains("--android"), int.Parse(size[0]), int.Parse(size[1]));
		Console.Write(session.Run(""));
		string line;
		while (!session.Ended && (line = Console.ReadLine()) != null)
			Console.Write(session.Run(line.Trim()));
		session.Run("quit");
	}
}
