// Stand-in for Unity's immediate-mode GUI: GUI, GUISkin, GUIStyle, TextAnchor. What a frame draws is kept for the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		static GUISkin current, defaultSkin = new GUISkin();

		// This frame's drawing, one line a call.
		public static List<string> drawn = new List<string>();

		public static GUISkin skin { get { return current ?? defaultSkin; } set { current = value; } }
		public static Matrix4x4 matrix;
		public static Color color = Color.white;

		/// <summary>
		/// Records a line in drawn and draws nothing, unlike Unity.
		/// </summary>
		public static void Label(Rect position, string text) { drawn.Add("Label " + position + " " + text); }
		public static void DrawTexture(Rect position, Texture image) { drawn.Add("DrawTexture " + position + " " + (image == null ? "(none)" : image.name)); }
	}
}
