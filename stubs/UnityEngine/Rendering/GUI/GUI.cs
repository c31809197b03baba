// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout and its scopes, GUIStyle, GUILayoutOption, GUIUtility): draws nothing, hands back what it is given.
using System;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static bool enabled { get; set; } = true;

        // Nothing is drawn, so the window function is not called.
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            return clientRect;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            return text;
        }
    }

    public static class GUILayout
    {
        public sealed class HorizontalScope : IDisposable
        {
            public HorizontalScope(params GUILayoutOption[] options)
            {
            }

            public void Dispose()
            {
            }
        }

        public sealed class VerticalScope : IDisposable
        {
            public VerticalScope(params GUILayoutOption[] options)
            {
            }

            public void Dispose()
            {
            }
        }

        public sealed class ScrollViewScope : IDisposable
        {
            public ScrollViewScope(Vector2 scrollPosition, params GUILayoutOption[] options)
            {
                this.scrollPosition = scrollPosition;
            }

            public Vector2 scrollPosition { get; set; }

            public void Dispose()
            {
            }
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
        }

        public static void Box(Texture image, params GUILayoutOption[] options)
        {
        }

        /// <summary>
        /// Always false, as no click can happen here; Unity gives true on the frame the button is
        /// clicked.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return false;
        }

        /// <summary>
        /// Like TextField and HorizontalSlider, hands back the given value, since no input ever
        /// changes it here.
        /// </summary>
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
        {
            return value;
        }

        public static string TextField(string text, params GUILayoutOption[] options)
        {
            return text;
        }

        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            return text;
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            return value;
        }

        public static void Space(float pixels)
        {
        }

        /// <summary>
        /// The width is dropped: the option carries no value, unlike Unity's, which fixes the
        /// element's width.
        /// </summary>
        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }
    }

    public sealed class GUILayoutOption
    {
    }

    public sealed class GUIStyle
    {
        public static GUIStyle none { get; } = new GUIStyle();

        public string name { get; set; } = "";

        // As in Unity, a string names a style; there is no skin here, so it is a new style of that name.
        public static implicit operator GUIStyle(string str)
        {
            return new GUIStyle { name = str };
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }
}
