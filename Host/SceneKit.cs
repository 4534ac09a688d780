/*
 * Builds scene content in code. It makes named objects with optional parents and tags, and fresh
 * objects that each carry one component. It also makes inactive panels, labels, buttons bound to a
 * target and a handler name for the host's click command, placeholder art and clips, and arrays
 * filled by index.
 */
using UnityEngine;

namespace Host
{
	/// <summary>What the scene files hold, made in code: objects, labels, buttons and blank art.</summary>
	public static class Kit
	{
		public static GameObject Obj(string name, GameObject parent = null, string tag = null)
		{
			GameObject g = new GameObject(name);
			// False keeps the local position as set, which is what the host's Shown adds up.
			if (parent != null) g.transform.SetParent(parent.transform, false);
			if (tag != null) g.tag = tag;
			return g;
		}

		public static T Add<T>(string name, GameObject parent = null, string tag = null) where T : Component
		{
			return Obj(name, parent, tag).AddComponent<T>();
		}

		public static GameObject Hidden(string name, GameObject parent = null)
		{
			GameObject g = Obj(name, parent);
			// Inactive, so the buttons and labels beneath it count as hidden until a script turns
			// it on.
			g.SetActive(false);
			return g;
		}

		public static UILabel Label(string name, GameObject parent, string text = "")
		{
			UILabel l = Add<UILabel>(name, parent);
			l.text = text;
			return l;
		}

		/// <summary>A button object that calls target's method when clicked, while it is shown.</summary>
		public static GameObject Button(string name, GameObject parent, MonoBehaviour target, string method)
		{
			GameObject g = Obj(name, parent);
			Button b = g.AddComponent<Button>();
			b.target = target; b.method = method;
			return g;
		}

		/// <summary>The curtain every scene fades through.</summary>
		public static SceneFadeScript Fader()
		{
			// Its tag matches the tag lookup in SeasonHomeScript.Awake.
			return Add<SceneFadeScript>("ScreenFader", null, "ScreenFader");
		}

		public static Texture Tex(string name) { return new Texture { name = name }; }
		public static Material Mat(string name) { return new Material { name = name }; }
		public static AudioClip Clip(string name, float length = 1f) { return new AudioClip { name = name, length = length }; }

		public static T[] Many<T>(int count, System.Func<int, T> make)
		{
			T[] a = new T[count];
			// make receives each index from 0 to count-1.
			for (int i = 0; i < count; i++) a[i] = make(i);
			return a;
		}
	}
}
