// The start: a console program that does the engine's host part for the game's scripts. It builds
// the loaded scene (Scenes.cs), runs frames and relays the player's typed clicks; see README.md.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A UI button: the handlers the scene wires to its OnClick, run in order.</summary>
public class Clickable : MonoBehaviour {
	/// <summary>
	/// Scenes.Button fills this from its params, so a button with no handlers, such as Start Game,
	/// holds an empty array.
	/// </summary>
	public Action[] onClick;
}

public static class Host {
	/// <summary>
	/// Time advances by this step each frame: "wait 1" runs Math.Round(1 / (1f / 30)) = 30 frames,
	/// "wait 0.5" runs 15.
	/// </summary>
	const float frame = 1f / 30;

	public static void Main(string[] args) {
		Start(args.Length > 0 ? args[0] : "menu");
		string line;
		while ((line = Console.ReadLine()) != null) Do(line);
	}

	public static void Start(string scene) {
		// Set before the first Load, which calls it at once; later loads from a command or at the
		// end of a frame build through it too.
		Engine.BuildScene = name => {
			Console.WriteLine("scene: " + name);
			Scenes.Build(name);
		};
		Engine.Load(scene);
	}

	public static void Do(string line) {
		// Only the first space splits: "click Rank Status" gives the argument "Rank Status".
		var parts = line.Trim().Split(' ', 2);
		var arg = parts.Length > 1 ? parts[1] : "";
		switch (parts[0]) {
		case "click":
			var button = Visible<Clickable>().FirstOrDefault(b => b.name == arg);
			// Handlers run in array order inside one frame, after Start calls and before Update.
			if (button) Frame(() => { foreach (var handler in button.onClick) handler(); });
			else Console.WriteLine("no button " + arg + " on screen");
			break;
		case "toggle":
			// The last space ends the object name: "toggle AnswerPanel 3" flips child 3 of
			// AnswerPanel, without running a frame.
			var at = arg.LastIndexOf(' ');
			var toggle = Named(arg.Substring(0, at)).transform.GetChild(int.Parse(arg.Substring(at + 1))).GetComponent<Toggle>();
			toggle.isOn = !toggle.isOn;
			break;
		case "key":
			// Engine.Frame clears held keys at its end, so the key counts only in the next frame
			// run.
			Input.Hold(arg);
			break;
		case "wait":
			for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / frame); i > 0; i--) Frame();
			break;
		case "set":
			var words = arg.Split(' ');
			// Each MonoBehaviour on the object with a public field of that name gets the third
			// word, converted with invariant culture.
			foreach (var c in Named(words[0]).GetComponents<MonoBehaviour>()) {
				var field = c.GetType().GetField(words[1]);
				if (field != null) field.SetValue(c, Convert.ChangeType(words[2], field.FieldType, CultureInfo.InvariantCulture));
			}
			break;
		case "load":
			Engine.Load(arg);
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("commands: click NAME, toggle PANEL N, key K, wait SECONDS, set OBJECT FIELD VALUE, load SCENE, show");
			break;
		}
	}

	/// <summary>One frame; Parse replies, which come on another thread, get a moment to land.</summary>
	static void Frame(Action click = null) {
		Engine.Frame(frame, click);
		Thread.Sleep(1);
	}

	static GameObject Named(string name) {
		// Finds hidden and inactive objects too; First throws when none has the name.
		return Engine.Objects.First(g => g.name == name);
	}

	/// <summary>Active and not scaled to nothing, nor under a parent that is.</summary>
	static bool OnScreen(Transform t) {
		return t == null || t.gameObject.activeInHierarchy && t.localScale.x != 0 && OnScreen(t.parent);
	}

	static T[] Visible<T>() where T : Component {
		return Engine.Objects.Select(g => g.GetComponent<T>()).Where(c => c && OnScreen(c.transform)).ToArray();
	}

	static void Show() {
		Console.WriteLine("on screen in " + Application.loadedLevelName + ":");
		foreach (var t in Visible<Text>()) Console.WriteLine(t.name + ": " + t.text);
		Console.WriteLine("buttons: " + string.Join(", ", Visible<Clickable>().Select(b => b.name)));
		foreach (var p in Visible<PanelBehaviour>()) {
			var image = p.GetComponent<Image>();
			var tint = image && image.color.r != 1 ? " tinted " + string.Join(",", new[] { image.color.r, image.color.g, image.color.b, image.color.a }.Select(f => Math.Round(f * 255))) : "";
			// One character per child: x inactive, 1 on, 0 off, e.g. "10x00000".
			Console.WriteLine(p.name + " bits: " + string.Concat(p.transform.Cast<Transform>().Select(b =>
				!b.gameObject.activeSelf ? 'x' : b.GetComponent<Toggle>().isOn ? '1' : '0')) + tint);
		}
		// For each slot, the index of its first active symbol, -1 when none.
		foreach (var p in Visible<TripplePanelBehaviour>()) Console.WriteLine(p.name + " symbols: " + string.Concat(p.transform.Cast<Transform>().Select(s =>
			s.Cast<Transform>().ToList().FindIndex(c => c.gameObject.activeSelf))));
		foreach (var a in Engine.Objects.Select(g => g.GetComponent<Animator>()).Where(a => a)) Console.WriteLine(a.name + " animator: state " + a.state
			+ ", trigger " + a.trigger + string.Concat(a.integers.Select(i => ", " + i.Key + " " + i.Value)));
	}
}
