// Small helpers the scene builders use to make objects, art placeholders, sounds, colliders and UI.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Build
{
	public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, int layer = 0, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
			go.tag = tag;
		go.layer = layer;
		if (!active)
			go.SetActive(false);
		return go;
	}

	// A UI object: its transform is a RectTransform, as on a canvas.
	public static GameObject Ui(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		if (parent != null)
			go.transform.SetParent(parent.transform);
		if (!active)
			go.SetActive(false);
		return go;
	}

	public static RectTransform Rect(GameObject go)
	{
		return (RectTransform)go.transform;
	}

	public static T Add<T>(this GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	// Art is a blank sprite of a size (world units).
	public static Sprite Art(string name, float width = 1, float height = 1)
	{
		return UnityEngine.Sprite.Create(name, width, height);
	}

	public static SpriteRenderer Sprite(GameObject go, string name, float width = 1, float height = 1)
	{
		SpriteRenderer r = go.AddComponent<SpriteRenderer>();
		r.sprite = Art(name, width, height);
		return r;
	}

	public static AudioClip Clip(string name)
	{
		return new AudioClip(name);
	}

	public static AudioSource Source(GameObject go, string clip)
	{
		AudioSource s = go.AddComponent<AudioSource>();
		s.clip = Clip(clip);
		return s;
	}

	public static BoxCollider2D Box(GameObject go, float width, float height)
	{
		BoxCollider2D c = go.AddComponent<BoxCollider2D>();
		c.size = new Vector2(width, height);
		c.isTrigger = true;
		return c;
	}

	public static CircleCollider2D Circle(GameObject go, float radius)
	{
		CircleCollider2D c = go.AddComponent<CircleCollider2D>();
		c.radius = radius;
		c.isTrigger = true;
		return c;
	}

	// An animator whose triggers lead to the named states, as the controller asset would.
	public static Animator Anim(GameObject go, params string[] triggerStatePairs)
	{
		Animator a = go.AddComponent<Animator>();
		for (int i = 0; i + 1 < triggerStatePairs.Length; i += 2)
			a.MapTrigger(triggerStatePairs[i], triggerStatePairs[i + 1]);
		return a;
	}

	public static Text Label(string name, GameObject parent, string text = "", bool active = true)
	{
		Text t = Ui(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	public static Image Img(string name, GameObject parent, bool active = true)
	{
		Image i = Ui(name, parent, active).AddComponent<Image>();
		i.sprite = Art(name);
		return i;
	}

	// A button wired to the given calls, as a scene wires its onClick.
	public static Button Btn(string name, GameObject parent, params UnityAction[] onClick)
	{
		GameObject go = Ui(name, parent);
		go.AddComponent<Image>().sprite = Art(name);
		Button b = go.AddComponent<Button>();
		foreach (UnityAction call in onClick)
			b.onClick.AddListener(call);
		return b;
	}
}
