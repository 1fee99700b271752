// Stand-in for the Unity engine's UI and event modules (UnityEngine.UI, UnityEngine.Events), and the
// namespaces that the game's scripts only name in a using (UnityEngine.SceneManagement,
// UnityEngine.Advertisements). Widgets keep their state; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		readonly List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();

		public void AddListener(UnityAction call) => calls.Add(call);

		/// <summary>A call wired as the engine's inspector would: a method of a target, kept by Instantiate.</summary>
		public void AddPersistentListener(Object target, string method, params object[] args) => persistent.Add((target, method, args));

		public void Invoke()
		{
			foreach (var (target, method, args) in persistent.ToList())
				if (target)
					Engine.Guard(() => target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
						.First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args));
			foreach (UnityAction call in calls.ToList()) Engine.Guard(() => call());
		}

		internal UnityEvent Copy(Dictionary<Object, Object> map)
		{
			var copy = (UnityEvent)System.Activator.CreateInstance(GetType());
			foreach (var (target, method, args) in persistent)
				copy.persistent.Add((map.TryGetValue(target, out Object mapped) ? mapped : target, method, args));
			return copy;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color;
		public void SetNativeSize() { }
	}

	public class Button : Component
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ScrollRect : Component
	{
		public Vector2 velocity;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement { }
}
