// Helpers for the scene builders: they make what the engine's scene files would hold.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static class Build
{
	public static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		var o = new GameObject(name);
		if (parent != null) o.transform.SetParent(parent.transform);
		if (tag != null) o.tag = tag;
		return o;
	}

	/// <summary>A scene's root canvas; the engine keeps a screen-space one at the screen's centre.</summary>
	public static GameObject RootCanvas()
	{
		GameObject o = Obj("Canvas");
		o.transform.localPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		return o;
	}

	public static Text Label(string name, GameObject parent, string tag = null) => Obj(name, parent, tag).AddComponent<Text>();

	public static Image Picture(string name, GameObject parent, string tag = null) => Obj(name, parent, tag).AddComponent<Image>();

	/// <summary>Adds a script; its public Sprite and AudioClip fields get blank placeholders named after the field.</summary>
	public static T Script<T>(GameObject o) where T : MonoBehaviour, new()
	{
		T script = o.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.FieldType == typeof(Sprite)) f.SetValue(script, new Sprite(f.Name));
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
		return script;
	}

	/// <summary>A button wired as the inspector would: a public handler directly, a private one by SendMessage.</summary>
	public static GameObject Btn(string name, GameObject parent, Object target, string handler, bool fx = false, string tag = null)
	{
		GameObject o = Obj(name, parent, tag);
		o.AddComponent<Image>();
		if (fx) { o.AddComponent<fxBtns>(); o.AddComponent<Animator>(); }
		Wire(o.AddComponent<Button>(), target, handler);
		return o;
	}

	public static void Wire(Button button, Object target, string handler, params object[] args)
	{
		if (target.GetType().GetMethod(handler, BindingFlags.Public | BindingFlags.Instance) != null) button.onClick.AddPersistentListener(target, handler, args);
		else button.onClick.AddPersistentListener(((Component)target).gameObject, "SendMessage", handler);
	}

	public static GameObject Prefab(string name, Action<GameObject> fill) => Engine.Prefab(() =>
	{
		GameObject o = Obj(name);
		fill(o);
		return o;
	});
}
