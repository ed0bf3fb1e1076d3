// Turns a typed line into time, touches, key presses, button clicks and app messages for the stand-in engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
	public static void Run(string line)
	{
		string[] p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#"))
			return;
		switch (p[0])
		{
			case "wait": EngineHost.Run(F(p[1])); return;
			case "touch": EngineHost.Touch(F(p[1]), F(p[2])); break;
			case "drag": EngineHost.Drag(F(p[1]), F(p[2])); break;
			case "release": EngineHost.Release(); break;
			case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1])); break;
			case "click": Click(string.Join(" ", p.Skip(1))); break;
			case "hold": Hold(string.Join(" ", p.Skip(1).Take(p.Length - 2)), F(p[p.Length - 1])); return;
			case "focus": EngineHost.SendToAll("OnApplicationFocus", p[1] == "on"); break;
			case "pause": EngineHost.SendToAll("OnApplicationPause", p[1] == "on"); break;
			case "show": Show(); return;
			default: EngineHost.Print("unknown command: " + line); return;
		}
		EngineHost.Step();
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// The active object of that name, unless a screen stands over it.
	static GameObject Find(string name)
	{
		GameObject go = EngineHost.All<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		if (go == null)
			EngineHost.Print("no active object named " + name);
		else if (Covered(go))
		{
			EngineHost.Print(name + " is covered by another screen");
			return null;
		}
		return go;
	}

	// A screen with a background image, built after the one holding the object, covers it and takes its
	// pointer, as a canvas drawn above does.
	static bool Covered(GameObject go)
	{
		List<Transform> all = EngineHost.All<Transform>().ToList();
		return all.Skip(all.IndexOf(go.transform.root) + 1)
			.Any(t => t.parent == null && t.gameObject.activeInHierarchy && t is RectTransform && t.GetComponent<Image>() != null);
	}

	static void Click(string name)
	{
		GameObject go = Find(name);
		Button button = go == null ? null : go.GetComponent<Button>();
		if (button != null && button.interactable)
			button.onClick.Invoke();
		else if (go != null)
			EngineHost.Print(name + " can't be clicked");
	}

	// Presses a button for some seconds, as its pointer-down and pointer-up events do.
	static void Hold(string name, float seconds)
	{
		GameObject go = Find(name);
		if (go == null)
			return;
		PointerEventData data = new PointerEventData(null);
		foreach (IPointerDownHandler h in go.GetComponents<MonoBehaviour>().OfType<IPointerDownHandler>().ToList())
			h.OnPointerDown(data);
		EngineHost.Run(seconds);
		foreach (IPointerUpHandler h in go.GetComponents<MonoBehaviour>().OfType<IPointerUpHandler>().ToList())
			h.OnPointerUp(data);
		EngineHost.Step();
	}

	// Prints every active text, sprite-font text and GUI label with its object's name.
	static void Show()
	{
		foreach (Text t in EngineHost.All<Text>().Where(t => t.gameObject.activeInHierarchy && t.enabled))
			EngineHost.Print("[" + t.name + "] " + t.text);
		foreach (SpriteFont f in EngineHost.All<SpriteFont>().Where(f => f.gameObject.activeInHierarchy && f.enabled))
			EngineHost.Print("[" + f.name + "] " + f.text);
		foreach (string label in GUI.LastLabels)
			EngineHost.Print("[label] " + label);
	}
}
