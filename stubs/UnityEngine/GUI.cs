// A plain stand-in for the Unity engine (not the engine): the immediate-mode GUI. Nothing is drawn;
// GUI.drawn lists what was drawn in the frame, for the host to show.
using System;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop }

	public static class GUI
	{
		public static readonly List<string> drawn = new List<string>();
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		internal static Vector2 origin;

		public static void BeginGroup(Rect position)
		{
			groups.Push(origin);
			origin = new Vector2(origin.x + position.x, origin.y + position.y);
		}

		public static void EndGroup() => origin = groups.Pop();

		public static void Label(Rect position, Texture image) => Draw(position, image?.name);
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) => Draw(position, image?.name);

		// The corner of what is drawn, in screen pixels from the top left, and its turn in degrees.
		static void Draw(Rect position, string what)
		{
			N.Vector2 corner = N.Vector2.Transform(new N.Vector2(origin.x + position.x, origin.y + position.y), matrix.m);
			float turn = MathF.Round(MathF.Atan2(matrix.m.M12, matrix.m.M11) * Mathf.Rad2Deg);
			drawn.Add(FormattableString.Invariant($"{what}@{corner.X:0},{corner.Y:0}") + (turn == 0 ? "" : FormattableString.Invariant($"/{turn}")));
		}
	}

	public static class GUIUtility
	{
		// Clockwise on screen by a positive angle.
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) =>
			GUI.matrix.m *= N.Matrix3x2.CreateRotation(angle * Mathf.Deg2Rad, new N.Vector2(GUI.origin.x + pivotPoint.x, GUI.origin.y + pivotPoint.y));
	}

	public class GUILayoutOption { }

	// Lays out one item under another; a button answers true in the frame in which it is clicked.
	public static class GUILayout
	{
		public static string clicked;
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical(string style) { }
		public static void EndVertical() { }
		public static GUILayoutOption MinHeight(float minHeight) => null;
		public static void Label(string text, params GUILayoutOption[] options) => GUI.drawn.Add(text);

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.drawn.Add("[" + text + "]");
			return text == clicked;
		}
	}
}
