// The start: the host's part of the game in a console. It builds the scenes, runs the frame loop and takes
// typed commands (tap X, type X TEXT, wait S, show, quit), printing the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Program
{
	static readonly List<GameObject> shown = new List<GameObject>();

	public static void Main()
	{
		Scenes.Boot(null);
		Run("show");
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) Run(line);
	}

	public static void Run(string command)
	{
		string[] words = command.Trim().Split(' ', 3);
		GameObject target = words.Length > 1 ? Find(words[1]) : null;
		switch (words[0]) {
		case "tap":
			Button button = target?.GetComponent<Button>();
			EventTrigger trigger = target?.GetComponent<EventTrigger>();
			if (button != null && button.enabled && button.interactable) button.onClick.Invoke();
			else if (trigger != null) trigger.triggers.ForEach(e => e.callback.Invoke(new BaseEventData()));
			else Console.WriteLine("cannot tap " + words.ElementAtOrDefault(1));
			Host.Frame();
			break;
		case "type" when target?.GetComponent<Text>() != null && words.Length == 3:
			target.GetComponent<Text>().text = words[2];
			break;
		case "wait" when words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds):
			for (int i = 0; i < Math.Round(seconds * 60); i++) Host.Frame();
			break;
		case "show":
			break;
		default:
			Console.WriteLine("commands: tap X, type X TEXT, wait S, show, quit");
			break;
		}
		Print();
	}

	/// <summary>X is a number of the last printout or the name of a shown object.</summary>
	static GameObject Find(string x) =>
		int.TryParse(x, out int n) && n >= 1 && n <= shown.Count ? shown[n - 1] : shown.FirstOrDefault(o => o.name == x);

	static void Print()
	{
		var lines = new List<(GameObject obj, string text)>();
		foreach (GameObject root in Host.Roots) Collect(root, 0, lines);
		shown.Clear();
		shown.AddRange(lines.Select(l => l.obj));
		Console.WriteLine("== " + Host.Scene);
		for (int i = 0; i < lines.Count; i++) Console.WriteLine((i + 1) + " " + lines[i].text);
	}

	/// <summary>Adds a shown object and its shown children; one with nothing to show and no such children is left out.</summary>
	static void Collect(GameObject obj, int depth, List<(GameObject, string)> lines)
	{
		if (!obj.activeSelf) return;
		var parts = new List<string> { new string(' ', 2 * depth) + obj.name };
		Text text = obj.GetComponent<Text>();
		Image image = obj.GetComponent<Image>();
		Button button = obj.GetComponent<Button>();
		Rigidbody body = obj.GetComponent<Rigidbody>();
		ScrollRect scroll = obj.GetComponent<ScrollRect>();
		if (text != null) parts.Add("\"" + text.text + "\"");
		if (image?.sprite != null) parts.Add("[" + image.sprite.name + (image.color.a == 0f ? ", hidden]" : "]"));
		if (button != null) parts.Add(button.enabled && button.interactable ? "(button)" : "(button, off)");
		if (obj.GetComponent<EventTrigger>() != null) parts.Add("(tap)");
		if (body != null && (body.velocity.x != 0f || body.velocity.y != 0f || body.velocity.z != 0f))
			parts.Add(FormattableString.Invariant($"velocity ({body.velocity.x:0.##}, {body.velocity.y:0.##}, {body.velocity.z:0.##})"));
		if (scroll != null) parts.Add("scroll " + scroll.verticalNormalizedPosition.ToString(CultureInfo.InvariantCulture));
		int at = lines.Count;
		lines.Add((obj, string.Join(" ", parts)));
		foreach (Transform child in obj.transform.Children) Collect(child.gameObject, depth + 1, lines);
		if (parts.Count == 1 && lines.Count == at + 1) lines.RemoveAt(at);
	}
}
