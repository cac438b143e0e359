// Stand-in for the Unity engine's immediate-mode GUI, written from the game's callers: calls print what they were asked and return defaults.
namespace UnityEngine
{
    public enum TextAnchor
    {
        MiddleLeft = 3,
        MiddleCenter = 4
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        internal GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            if (other is null)
                return;
            fontSize = other.fontSize;
            alignment = other.alignment;
            normal.textColor = other.normal.textColor;
        }

        public int fontSize { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUISkin : Object
    {
        /// <summary>
        /// Any name gives a new default style; Unity returns the skin's style of that name.
        /// </summary>
        public GUIStyle GetStyle(string n) => new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
    }

    public class GUI
    {
        public static GUISkin skin { get; set; }
    }

    public class GUILayout
    {
        public static GUILayoutOption Width(float w) => new GUILayoutOption();
        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption();

        public static void BeginHorizontal(params GUILayoutOption[] options)
        {
        }

        public static void EndHorizontal()
        {
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;

        public static void EndScrollView()
        {
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Engine.Print("gui label " + text);
        }

        /// <summary>
        /// Always false; Unity returns true on the frame the button is clicked.
        /// </summary>
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            Engine.Print("gui button " + text);
            return false;
        }
    }
}
