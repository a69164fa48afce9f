/*
 * The start: plays Unity's part. It builds and loads the game's scene (Scene.cs), shows the start
 * screen, then reads the player's commands from standard input, one a line, until its end.
 * Its argument, where given, names the PlayerPrefs file; else playerprefs.txt here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Main(string[] args) {
		Host.Reset(args.Length > 0 ? args[0] : "playerprefs.txt");
		Scene.Build();
		Commands.Do("wait " + Host.frameTime, Console.Out);
		Commands.Do("show", Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
			Commands.Do(line, Console.Out);
	}
}

public static class Commands {

	/// <summary>show | click NAME | slide NAME VALUE | key NAME | mouse X Y | wait SECONDS; a click, a
	/// slide, a key and a mouse press each take one frame.</summary>
	public static void Do(string line, TextWriter output) {
		string[] words = line.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		try {
			switch (words[0]) {
			case "": break;
			case "show": Show(output); break;
			case "wait": Host.Run(Number(rest)); break;
			case "click":
				Button button = Find<Button>(rest, output);
				if (button != null && !button.interactable)
					output.WriteLine(rest + " is not interactable");
				else if (button != null)
					button.onClick.Invoke();
				Host.Run(Host.frameTime);
				break;
			case "slide":
				int cut = rest.LastIndexOf(' ');
				Slider slider = cut < 0 ? null : Find<Slider>(rest.Substring(0, cut), output);
				if (slider != null)
					slider.value = Number(rest.Substring(cut + 1));
				Host.Run(Host.frameTime);
				break;
			case "key":
				Input.PressKey(rest);
				Host.Run(Host.frameTime);
				break;
			case "mouse":
				string[] xy = rest.Split(' ');
				Input.PressMouse(new Vector3(Number(xy[0]), Number(xy[1]), 0));
				Host.Run(Host.frameTime);
				break;
			default:
				output.WriteLine("unknown command: " + words[0] + " (show, click, slide, key, mouse, wait)");
				break;
			}
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			output.WriteLine("usage: show | click NAME | slide NAME VALUE | key NAME | mouse X Y | wait SECONDS");
		} catch (Exception e) {
			Debug.LogError(e);
		}
	}

	static float Number(string text) {
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Each active object in hierarchy order with its path.
	static IEnumerable<(GameObject o, string path, int depth)> Active(GameObject o, string path, int depth) {
		if (!o.activeSelf) yield break;
		yield return (o, path, depth);
		foreach (Transform child in o.transform)
			foreach (var d in Active(child.gameObject, path + "/" + child.gameObject.name, depth + 1))
				yield return d;
	}

	static IEnumerable<(GameObject o, string path, int depth)> Screen() {
		return Host.scene.SelectMany(root => Active(root, root.name, 0));
	}

	/// <summary>The active one of that name, or of that path's end where names repeat.</summary>
	public static T Find<T>(string name, TextWriter output) where T : Component {
		var found = Screen().Where(a => (a.path == name || a.path.EndsWith("/" + name)) && a.o.GetComponent<T>() != null).ToList();
		if (found.Count == 1)
			return found[0].o.GetComponent<T>();
		output.WriteLine(found.Count == 0 ? "there is no active " + typeof(T).Name.ToLower() + " " + name
			: name + " names several, say which: " + string.Join(", ", found.Select(a => a.path)));
		return null;
	}

	static void Show(TextWriter output) {
		foreach (var a in Screen()) {
			List<string> parts = new List<string> { new string(' ', a.depth * 2) + a.o.name };
			Text text = a.o.GetComponent<Text>();
			if (text != null)
				parts.Add("\"" + text.text.Replace("\n", " ") + "\"" + Tint(text.color));
			Image image = a.o.GetComponent<Image>();
			if (image != null && image.fillAmount < 1)
				parts.Add("fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
			if (image != null)
				parts.Add(Tint(image.color).Trim());
			Button button = a.o.GetComponent<Button>();
			if (button != null)
				parts.Add(button.interactable ? "[button]" : "[button, not interactable]");
			Slider slider = a.o.GetComponent<Slider>();
			if (slider != null)
				parts.Add("[slider " + slider.minValue + ".." + slider.maxValue + "] = " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
			LineRenderer line = a.o.GetComponent<LineRenderer>();
			if (line != null)
				parts.Add("line of " + line.positionCount + " points");
			float turn = a.o.transform.rotation.eulerAngles.y % 360;
			if (turn != 0)
				parts.Add("turned " + turn.ToString("0", CultureInfo.InvariantCulture) + "°");
			output.WriteLine(string.Join(" ", parts.Where(p => p.Trim() != "")));
		}
	}

	static string Tint(Color c) {
		return c == Color.white ? "" : string.Format(" #{0:X2}{1:X2}{2:X2}{3:X2}", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255), (int)(c.a * 255));
	}
}
