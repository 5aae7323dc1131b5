// Stand-in for the Unity 4 engine: immediate-mode GUI. Nothing is rendered: each pass keeps what was drawn
// (kind, absolute rect, texture or style background, text, rotation) for the host to print, and a click
// set by the host goes to the first button drawn over its point.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public sealed class Drawn {
		public string kind, image, text;
		public Rect rect;
		public float angle;
		public Vector2 pivot;

		public override string ToString () {
			string s = kind + " " + rect + " " + (image ?? "-") + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"");
			if (angle != 0)
				s += string.Format(CultureInfo.InvariantCulture, " rotated {0:0.#} around {1}", angle, pivot);
			return s;
		}
	}

	public class GUI {
		public static Color color = Color.white;
		public static bool enabled = true;
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		internal static List<Drawn> drawn = new List<Drawn>();
		static Stack<Rect[]> groups = new Stack<Rect[]>();

		internal static void Reset () {
			groups.Clear();
			matrix = new Matrix4x4();
		}

		internal static Rect Absolute (Rect r) {
			if (groups.Count > 0) {
				r.x += groups.Peek()[0].x;
				r.y += groups.Peek()[0].y;
			}
			return r;
		}

		public static void BeginGroup (Rect position) {
			Rect abs = Absolute(position);
			Rect clip = abs;
			if (groups.Count > 0) {
				Rect outer = groups.Peek()[1];
				float x = Math.Max(abs.x, outer.x), y = Math.Max(abs.y, outer.y);
				clip = new Rect(x, y, Math.Min(abs.x + abs.width, outer.x + outer.width) - x, Math.Min(abs.y + abs.height, outer.y + outer.height) - y);
			}
			groups.Push(new[] { abs, clip });
		}

		public static void EndGroup () {
			groups.Pop();
		}

		static Rect Keep (string kind, Rect position, Texture image, string text) {
			Rect abs = Absolute(position);
			drawn.Add(new Drawn { kind = kind, rect = abs, image = image ? image.name : null, text = text, angle = matrix.angle, pivot = matrix.pivot });
			return abs;
		}

		public static void DrawTexture (Rect position, Texture image) {
			Keep("texture", position, image, null);
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			Keep("label", position, style.normal.background, text);
		}

		public static void Box (Rect position, string text, GUIStyle style) {
			Keep("box", position, style.normal.background, text);
		}

		public static bool Button (Rect position, string text, GUIStyle style) {
			Rect abs = Keep("button", position, style.normal.background, text);
			if (!enabled || Engine.click == null || !abs.Contains(Engine.click.Value) || (groups.Count > 0 && !groups.Peek()[1].Contains(Engine.click.Value)))
				return false;
			Engine.click = null;
			return true;
		}
	}

	public class GUIUtility {
		/// <summary>
		/// Unity multiplies this rotation into GUI.matrix; the stub only adds the angle and keeps
		/// the newest pivot, so turns about two different pivots add up as one turn about the last
		/// pivot.
		/// </summary>
		public static void RotateAroundPivot (float angle, Vector2 pivot) {
			Rect abs = GUI.Absolute(new Rect(pivot.x, pivot.y, 0, 0));
			GUI.matrix.angle += angle;
			GUI.matrix.pivot = new Vector2(abs.x, abs.y);
		}
	}

	[Serializable]
	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	[Serializable]
	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
	}

	public class GUISkin : Object {
	}

	public enum TextAnchor { MiddleCenter }

	public enum FontStyle { Italic }

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class Font : Object {
	}

	public class AudioClip : Object {
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	// Loads a file of the asked name from the game's src/Resources folder, found above the running program.
	public static class Resources {
		static string dir;

		/// <summary>
		/// Only the name and a type chosen by the file's extension are set on what is returned;
		/// Unity loads the asset's contents as well.
		/// </summary>
		public static Object Load (string path) {
			for (string up = AppContext.BaseDirectory; dir == null && up != null; up = Path.GetDirectoryName(up)) {
				if (Directory.Exists(Path.Combine(up, "src", "Resources")))
					dir = Path.Combine(up, "src", "Resources");
			}
			if (dir == null)
				return null;
			foreach (string ext in new[] { ".png", ".jpg", ".wav", ".ogg", ".ttf", ".otf" }) {
				if (!File.Exists(Path.Combine(dir, path + ext)))
					continue;
				Object found = ext == ".png" || ext == ".jpg" ? new Texture2D() : ext == ".wav" || ext == ".ogg" ? (Object)new AudioClip() : new Font();
				found.name = path;
				return found;
			}
			return null;
		}
	}
}
