// Stand-in for the game engine's immediate-mode GUI: each call is recorded with its screen rectangle, text,
// style name and state, so the host can print the screen; a click at a point makes the control under it
// return true once.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleToFit }

	public class Font : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class GUIStyle
	{
		public string name;
		public int fontSize;
		public Font font;
	}

	public class GUISkin
	{
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle label = new GUIStyle { name = "label" };
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	// One thing the GUI drew this frame, on the screen.
	public class Drawn
	{
		public string kind, style, text;
		public Rect rect;
		public bool? on;
		public override string ToString()
		{
			return kind + (style == "" ? "" : " " + style) + " \"" + text + "\"" + (on.HasValue ? (on.Value ? " on" : " off") : "")
				+ string.Format(" at {0:F0} {1:F0}", rect.x, rect.y);
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin = new GUISkin();
		internal static readonly List<Drawn> drawn = new List<Drawn>();
		internal static Vector2? click;
		static Vector2 offset;
		static Rect clip = new Rect(float.MinValue / 4, float.MinValue / 4, float.MaxValue / 2, float.MaxValue / 2);

		static Rect ToScreen(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }

		static Drawn Record(string kind, Rect r, string text, string style, bool? on)
		{
			var d = new Drawn { kind = kind, rect = ToScreen(r), text = text ?? "", style = style, on = on };
			drawn.Add(d);
			return d;
		}

		static bool Clicked(Drawn d)
		{
			if (click == null || !d.rect.Contains(click.Value) || !clip.Contains(click.Value)) return false;
			click = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("button", position, text, style.name, null)); }

		public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
		{
			return Clicked(Record("toggle", position, text, style.name, value)) ? !value : value;
		}

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, style.name, null); }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Record("texture", position, image ? image.name : "", "", null);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Record("window", clientRect, text, "window", null);
			Vector2 saved = offset; Rect savedClip = clip;
			clip = ToScreen(clientRect);
			offset = new Vector2(clip.x, clip.y);
			// The window's contents are run at once, in place; Unity calls window functions
			// separately, after the other controls.
			func(id);
			offset = saved; clip = savedClip;
			return clientRect;
		}

		static readonly Stack<Tuple<Vector2, Rect>> scrolls = new Stack<Tuple<Vector2, Rect>>();

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			scrolls.Push(Tuple.Create(offset, clip));
			clip = ToScreen(position);
			offset = new Vector2(clip.x - scrollPosition.x, clip.y - scrollPosition.y);
			// No input ever scrolls the view, unlike Unity.
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			var saved = scrolls.Pop();
			offset = saved.Item1; clip = saved.Item2;
		}
	}
}
