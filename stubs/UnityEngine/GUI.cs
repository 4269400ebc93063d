// Stand-in for Unity's immediate-mode GUI (part of the engine stand-in): nothing is drawn; labels
// are kept for the host to read, and a button is pressed when touch 0 ends inside it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        /// <summary>Host: the text of every label of the last frame, in drawing order.</summary>
        public static readonly List<string> labels = new List<string>();
        static Vector2 origin;
        static readonly Stack<Vector2> origins = new Stack<Vector2>();

        internal static void BeginFrame() { labels.Clear(); origins.Clear(); origin = Vector2.zero; }

        public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);

        /// <summary>Rects are measured from the top of the screen and from the enclosing group.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Ended) return false;
            var t = Input.GetTouch(0).position;
            return new Rect(origin.x + position.x, origin.y + position.y, position.width, position.height).Contains(new Vector2(t.x, Screen.height - t.y));
        }

        public static void BeginGroup(Rect position, string text, GUIStyle style)
        {
            origins.Push(origin);
            origin += new Vector2(position.x, position.y);
        }

        public static void EndGroup() => origin = origins.Pop();

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            BeginGroup(clientRect, text, style);
            func(id);
            EndGroup();
            return clientRect;
        }

        /// <summary>Returns the scroll position clamped to the content.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            scrollPosition.x = Math.Clamp(scrollPosition.x, 0, Math.Max(0, viewRect.width - position.width));
            scrollPosition.y = Math.Clamp(scrollPosition.y, 0, Math.Max(0, viewRect.height - position.height));
            BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, 0, 0), string.Empty, null);
            return scrollPosition;
        }

        public static void EndScrollView() => EndGroup();
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName) => styleName == "label" ? label : customStyles.FirstOrDefault(s => s.name == styleName);
    }
}
