// Stand-in for Unity's engine, not Unity itself: immediate-mode GUI, GUI texts and textures.
// Nothing is rendered: each picture drawn is recorded in Engine.drawn.
namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum TextAlignment { Left, Center, Right }

	/// <summary>A text on screen; its transform's x and y place it as fractions of the screen.</summary>
	public class GUIText : Behaviour
	{
		public string text = string.Empty;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public int fontSize;
		public Material material = new Material();
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	public static class GUI
	{
		internal static Vector2? tap;

		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }

		/// <summary>
		/// Draws the style's normal background; true for the first button this frame whose rect
		/// holds the frame's tap, which it then uses up.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			if (style.normal.background)
				DrawTexture(position, style.normal.background);
			if (!tap.HasValue || !position.Contains(tap.Value))
				return false;
			tap = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.drawn.Add(new Drawing { texture = image.name, rect = position, angle = matrix.angle });
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns what is drawn after it by angle degrees about pivot, until GUI.matrix is put back.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			var there = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0f), Quaternion.identity, Vector3.one);
			var turn = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(0f, 0f, angle), Vector3.one);
			var back = Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0f), Quaternion.identity, Vector3.one);
			GUI.matrix = there * turn * back * GUI.matrix;
		}
	}

	/// <summary>Editor-only drawing: nothing to draw outside the editor.</summary>
	public static class Gizmos
	{
		public static Matrix4x4 matrix { get; set; }
		public static Color color { get; set; }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}
}
