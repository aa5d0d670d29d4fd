// Stand-in for the Unity engine: the immediate-mode GUI, recording what it draws for the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum EventType { KeyDown = 4, Repaint = 7, Layout = 8 }

	public class Event
	{
		public EventType type;
		public KeyCode keyCode;
		public Vector2 mousePosition;
		public bool isKey => type == EventType.KeyDown;
		public static Event current;
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public RectOffset margin = new RectOffset();
		public RectOffset border = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle("label");
		public GUIStyle textField = new GUIStyle("textfield");
		public GUIStyle[] customStyles = new GUIStyle[0];
	}

	public class GUILayoutOption
	{
		internal float? width, height, maxWidth;
	}

	/// <summary>A control drawn in the last Repaint pass, in screen pixels.</summary>
	public class GUIControl
	{
		public string kind, text, style;
		public Rect rect;
		public override string ToString() { return kind + " \"" + text + "\" [" + style + "]"; }
	}

	public static class GUI
	{
		public static GUISkin skin;
		/// <summary>The controls of the last frame, and the host's mouse and pending click, text and slider values.</summary>
		public static List<GUIControl> controls = new List<GUIControl>();
		public static Vector2 mousePosition = new Vector2(-1, -1);
		public static string pendingClick, pendingText;
		public static readonly Dictionary<int, float> pendingSliders = new Dictionary<int, float>();

		internal static List<GUIControl> drawing;
		internal static int sliderIndex;
		internal static Vector2 origin;
		internal static Rect last;

		/// <summary>
		/// Both methods do nothing in this stub. In Unity they name the next control and move
		/// keyboard focus to a named control.
		/// </summary>
		public static void SetNextControlName(string name) { }
		public static void FocusControl(string name) { }

		/// <summary>Clicks the control of that text: the mouse moves onto it and the next Button drawn with it returns true.</summary>
		public static void Click(string text)
		{
			GUIControl c = controls.LastOrDefault(k => k.text == text);
			if (c != null) mousePosition = c.rect.center;
			pendingClick = text;
		}

		internal static void Frame()
		{
			// No mouse events are raised. A click reaches Button through pendingClick in whichever
			// pass first draws a matching button, not on a MouseUp event as in Unity.
			var passes = new List<EventType> { EventType.Layout };
			if (Input.pressedKeys.Count > 0) passes.Add(EventType.KeyDown);
			passes.Add(EventType.Repaint);
			foreach (EventType type in passes)
			{
				Event.current = new Event { type = type, keyCode = type == EventType.KeyDown ? Input.pressedKeys.First() : KeyCode.None, mousePosition = mousePosition };
				drawing = new List<GUIControl>();
				sliderIndex = 0;
				origin = new Vector2(0, 0);
				GUILayout.Reset(new Rect(0, 0, Screen.width, Screen.height));
				Engine.Each("OnGUI");
				if (type == EventType.Repaint) controls = drawing;
			}
			pendingClick = null;
			pendingText = null;
			pendingSliders.Clear();
		}

		internal static void Record(string kind, string text, GUIStyle style, string defaultStyle, GUILayoutOption[] options)
		{
			last = GUILayout.Place(style, options);
			drawing.Add(new GUIControl { kind = kind, text = text, style = style?.name ?? defaultStyle, rect = new Rect(last.x + origin.x, last.y + origin.y, last.width, last.height) });
		}
	}

	public static class GUILayout
	{
		class Group { public Rect area; public bool horizontal; public float x, y, rowHeight; public Vector2 origin; }
		static readonly Stack<Group> groups = new Stack<Group>();

		internal static void Reset(Rect screen) { groups.Clear(); groups.Push(new Group { area = screen }); }

		/// <summary>Lays controls out one under another, or side by side inside a horizontal group.</summary>
		internal static Rect Place(GUIStyle style, GUILayoutOption[] options)
		{
			Group g = groups.Peek();
			float? w = options.Select(o => o.width ?? o.maxWidth).FirstOrDefault(v => v != null), h = options.Select(o => o.height).FirstOrDefault(v => v != null);
			// Sizes are fixed guesses of 30 pixels, or 1.5 times the font size plus margins,
			// rather than measured from the content as Unity's layout does.
			float height = h ?? (style != null && style.fontSize > 0 ? style.fontSize * 1.5f : 30f) + (style?.margin.top ?? 0) + (style?.margin.bottom ?? 0);
			float width = w ?? (g.horizontal ? 150f : g.area.width);
			Rect r = new Rect(g.x, g.y, width, height);
			if (g.horizontal) { g.x += width; g.rowHeight = Math.Max(g.rowHeight, height); } else g.y += height;
			return r;
		}

		public static void BeginArea(Rect screenRect) { BeginArea(screenRect, null); }
		/// <summary>
		/// The style argument is ignored here. Unity draws it as the area's background.
		/// </summary>
		public static void BeginArea(Rect screenRect, GUIStyle style)
		{
			groups.Push(new Group { area = screenRect, origin = GUI.origin });
			GUI.origin = new Vector2(GUI.origin.x + screenRect.x, GUI.origin.y + screenRect.y);
			Event.current.mousePosition = GUI.mousePosition - GUI.origin;
		}
		public static void EndArea()
		{
			GUI.origin = groups.Pop().origin;
			Event.current.mousePosition = GUI.mousePosition - GUI.origin;
		}
		public static void BeginHorizontal()
		{
			Group outer = groups.Peek();
			groups.Push(new Group { area = outer.area, horizontal = true, x = outer.x, y = outer.y, origin = GUI.origin });
		}
		public static void EndHorizontal()
		{
			Group row = groups.Pop();
			groups.Peek().y += row.rowHeight;
		}
		/// <summary>
		/// No scrolling or clipping happens here, and FlexibleSpace takes no room, unlike Unity,
		/// where it absorbs the spare space.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void FlexibleSpace() { }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.Record("Button", text, style, "button", options);
			if (GUI.pendingClick != text) return false;
			GUI.pendingClick = null;
			return true;
		}
		public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, null, options); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return Button(image == null ? "" : image.name, null, options); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Record("Label", text, style, GUI.skin?.label.name ?? "label", options); }
		public static void Label(string text, params GUILayoutOption[] options) { Label(text, null, options); }

		/// <summary>Text the host typed replaces the field's text, cut at maxLength.</summary>
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
		{
			if (GUI.pendingText != null)
			{
				text = GUI.pendingText.Length > maxLength ? GUI.pendingText.Substring(0, maxLength) : GUI.pendingText;
				GUI.pendingText = null;
			}
			GUI.Record("TextField", text, null, GUI.skin?.textField.name ?? "textfield", options);
			return text;
		}

		/// <summary>A value the host set for the slider at this place (from 1) in the pass takes effect, held to the range.</summary>
		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			if (GUI.pendingSliders.TryGetValue(++GUI.sliderIndex, out float v)) value = Mathf.Clamp(v, leftValue, rightValue);
			GUI.Record("Slider", value.ToString("0.00"), null, "horizontalslider", options);
			return value;
		}

		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption { maxWidth = maxWidth }; }
	}

	public static class GUILayoutUtility
	{
		public static Rect GetLastRect() { return GUI.last; }
	}
}
