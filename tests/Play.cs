/*
 * Test helpers: a new start of the game on the scene that example/ builds, and what a player does
 * through its typed commands.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Play {
	public static StringWriter Sound;

	// A new run of the program: the statics as it starts, the scene loaded and its first frame run.
	public static void New(string prefs = null) {
		Variables.stopCounters = true;
		Variables.gameTasks = null;
		Variables.gameType = null;
		Variables.gameMode = 0;
		Variables.score = Variables.comboAnswer = Variables.answersCorrect = Variables.answersWrong = 0;
		Variables.scoreToAdd = Variables.scorePenalty = 0;
		Variables.currentTime = 0;
		Sound = new StringWriter();
		Console.SetOut(Sound);
		Host.Reset(prefs);
		Scene.Build();
		Host.Run(Host.frameTime);
	}

	public static string Do(string command) {
		StringWriter output = new StringWriter();
		Commands.Do(command, output);
		return output.ToString();
	}

	public static string Screen { get { return Do("show"); } }

	public static T Get<T>(string name) where T : Component {
		return Commands.Find<T>(name, TextWriter.Null);
	}

	public static string Text(string name) {
		return Get<Text>(name).text;
	}

	public static int Sounds(string name) {
		return Regex.Matches(Sound.ToString(), "♪ " + name + "\n").Count;
	}

	// Opens a practice type's settings, sets its sliders ("Time 1", ...), plays and waits out the countdown.
	public static void Practice(string type, params string[] slides) {
		Do("click Practice");
		Do("click " + type);
		foreach (string slide in slides)
			Do("slide " + slide);
		Do("click Play");
		Do("wait 4");
	}

	public static void Level(int chapter, int level) {
		Do("click Play");
		Do("click Chapter " + chapter);
		Do("click Level " + level);
		Do("wait 4");
	}

	public static EquationMaker[] Field() {
		return Get<Transform>("Field").GetComponentsInChildren<EquationMaker>().Where(m => m.gameObject.name != "Sign").ToArray();
	}

	static int Value(string name) {
		return Get<EquationMaker>("Field/" + name).equals;
	}

	// Clicks what answers the task on the field, or else what does not, and lets the answer land.
	public static void Answer(bool right = true) {
		EquationMaker[] field = Field();
		string[] names = field.Select(m => m.gameObject.name).ToArray();
		if (names.Contains("Left")) {
			int side = Value("Left").CompareTo(Value("Right"));
			string sign = side < 0 ? "<" : side > 0 ? ">" : "=";
			if (names.Contains("Verdict"))
				Do("click " + ((Text("Sign/Label") == sign) == right ? "True" : "False"));
			else
				Do("click " + (right ? sign : sign == "<" ? ">" : "<"));
		} else if (names.Contains("Equation") || names.Contains("Number")) {
			int question = field[0].equals;
			Do("click " + field.Skip(1).First(m => (m.equals == question) == right).gameObject.name);
		} else {
			EquationMaker first = field.First(m => field.Count(n => n.equals == m.equals) == 2);
			Do("click " + first.gameObject.name);
			Do("click " + field.First(m => m != first && (m.equals == first.equals) == right).gameObject.name);
		}
		Do("wait 0.1");
	}

	// What a written equation comes to: a+b, a-(b), a*b, a/b, a², a³, √a, p% of q.
	public static double Worth(string equation) {
		Match m = Regex.Match(equation, @"^(-?[\d.]+)([-+*/])\(?(-?[\d.]+)\)?$");
		if (m.Success) {
			double a = double.Parse(m.Groups[1].Value), b = double.Parse(m.Groups[3].Value);
			switch (m.Groups[2].Value) {
			case "+": return a + b;
			case "-": return a - b;
			case "*": return a * b;
			default: return a / b;
			}
		}
		if (equation.StartsWith("√"))
			return Math.Sqrt(double.Parse(equation.Substring(1)));
		if (equation.EndsWith("²") || equation.EndsWith("³"))
			return Math.Pow(double.Parse(equation.Substring(0, equation.Length - 1)), equation.EndsWith("²") ? 2 : 3);
		m = Regex.Match(equation, @"^(\d+)% of (\d+)$");
		return m.Success ? double.Parse(m.Groups[1].Value) * double.Parse(m.Groups[2].Value) / 100 : double.NaN;
	}
}
