// The start: plays Unity's part for the game's scripts. It builds the scenes, runs the frames and
// turns each line typed on standard input into a player's tap or button press.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
	const string Help = @"commands:
  tap [N]              tap the screen (N times)
  hit                  every summoned character that still has its collider touches the enemy
  wait SECONDS         let game time pass
  click NAME [METHOD]  press the UI element NAME: send it METHOD; with no METHOD, a pointer-down on it
  open NAME / close NAME   show or hide a panel
  yes / no             answer the dialog on top
  pause / resume       the app goes to the background / comes back
  scene NAME           load a scene
  show [NAME]          print the texts on screen and any open dialog; with NAME, that object
  quit                 save and end";

	/// <summary>
	/// Loads the tutorial and then steps two frames before printing the help. LoadScene only names
	/// the scene for the next frame, so these steps are what build it and start its scripts before
	/// the first command.
	/// </summary>
	static void Main()
	{
		Engine.Reset("PlayerPrefs.txt");
		Scenes.Register();
		SceneManager.LoadScene("tutorial");
		Engine.Step(2);
		Console.WriteLine(Help);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splitting drops empty entries, so a blank line is skipped. Words after the third are
			// ignored.
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			if (words[0] == "quit") break;
			Run(words[0], words.Length > 1 ? words[1] : null, words.Length > 2 ? words[2] : null);
		}
		// Ending, by quit or when input runs out, sends the app to the background just as pause
		// does, and that is when Database writes cardSum and tekiRestHp.
		Engine.Pause(true);
	}

	static void Run(string command, string arg, string method)
	{
		// tap, wait, show and unknown words return at once. Every other command is followed by one
		// Engine.Step, so its effects run before the next line is read.
		switch (command) {
		case "tap":
			// N must parse as an integer; 0 or a negative N taps nothing.
			for (int i = 0; i < (arg == null ? 1 : int.Parse(arg)); i++) Engine.Tap();
			return;
		case "hit":
			Scenes.Hit();
			break;
		case "wait":
			// With no SECONDS given, one second passes.
			Engine.Wait(float.Parse(arg ?? "1"));
			return;
		case "click":
			Click(arg, method);
			break;
		case "open":
		case "close":
			// Matches on the name alone, with no check that the object is active, and takes the
			// first match in Engine.Objects when several share the name.
			var panel = Engine.Objects.FirstOrDefault(g => g.name == arg);
			if (panel == null) Console.WriteLine("(no " + arg + ")");
			else panel.SetActive(command == "open");
			break;
		case "yes":
		case "no":
			if (!DialogManager.Instance.Answer(command == "yes")) Console.WriteLine("(no dialog is open)");
			break;
		case "pause":
		case "resume":
			Engine.Pause(command == "pause");
			break;
		case "scene":
			SceneManager.LoadScene(arg);
			break;
		case "show":
			Show(arg);
			return;
		default:
			Console.WriteLine(Help);
			return;
		}
		Engine.Step();
	}

	static void Click(string name, string method)
	{
		// Only an object active in its hierarchy qualifies. With no METHOD it must also carry an
		// IPointerDownHandler, so a same-named object without one is passed over in favour of one
		// that has it.
		var target = Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy
			&& (method != null || g.GetComponent<IPointerDownHandler>() != null));
		var button = target?.GetComponent<Button>();
		// A disabled Button blocks both paths. An object with no Button at all is pressed as soon
		// as it is found.
		if (target == null || button != null && !button.enabled) {
			Console.WriteLine("(" + name + " can't be pressed now)");
		} else if (method != null) {
			target.SendMessage(method);
		} else {
			target.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
		}
	}

	static void Show(string name)
	{
		// With no name, lists every enabled Text with non-empty text as parent/name: text, with
		// newlines shown as " / ". A Text at the root prints with an empty parent part.
		if (name == null) {
			foreach (var text in Engine.Live().OfType<Text>().Where(t => t.enabled && t.text != string.Empty))
				Console.WriteLine(text.transform.parent?.name + "/" + text.name + ": " + text.text.Replace("\n", " / "));
		} else {
			var target = Engine.Objects.FirstOrDefault(g => g.name == name);
			if (target == null) {
				Console.WriteLine("(no " + name + ")");
				return;
			}
			Console.WriteLine(name + (target.activeInHierarchy ? "" : " (hidden)") + " at " + target.transform.position + ", rotation " + target.transform.rotation);
			foreach (var c in Engine.Hierarchy(target).SelectMany(g => g.GetComponents<Component>())) {
				if (c is Text t) Console.WriteLine("  " + t.name + ": " + t.text.Replace("\n", " / "));
				if (c is Image i) Console.WriteLine("  " + i.name + ": image " + i.sprite + " " + i.color + (i.enabled ? "" : " (off)"));
				if (c is SpriteRenderer s) Console.WriteLine("  " + s.name + ": sprite " + s.sprite + " " + s.color);
			}
		}
		// Open dialogs are listed in both cases; only a name that matches nothing returns before
		// this point.
		foreach (var dialog in DialogManager.Instance.open) Console.WriteLine("[dialog open] " + dialog);
	}
}
