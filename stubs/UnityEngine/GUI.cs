// A plain stand-in for the Unity engine's immediate-mode GUI: nothing is rendered; GUI keeps a line
// for each thing the current OnGUI pass drew, so that the start can print it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public string name;
    }

    public class Texture2D : Texture
    {
        public Texture2D(string name)
        {
            this.name = name;
        }
    }

    public class GUIStyle
    {
        public string name;

        public static implicit operator GUIStyle(string name)
        {
            return new GUIStyle { name = name };
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle label = "label";
    }

    // A screen image; pixelInset is in pixels from the bottom left, as touch positions are.
    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;

        public bool HitTest(Vector2 screenPosition)
        {
            return pixelInset.Contains(screenPosition);
        }
    }

    public static class GUI
    {
        private static readonly GUISkin defaultSkin = new GUISkin();
        private static GUISkin currentSkin = defaultSkin;
        public static Matrix4x4 matrix;
        public static readonly List<string> drawn = new List<string>();

        public static GUISkin skin
        {
            get { return currentSkin; }
            set { currentSkin = value ?? defaultSkin; }
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            drawn.Add("label " + style.name + " \"" + text + "\" at " + position + Turn());
        }

        public static void Box(Rect position, Texture image, GUIStyle style)
        {
            drawn.Add("box " + style.name + " texture " + image.name + " at " + position + Turn());
        }

        private static string Turn()
        {
            return matrix.angle == 0 ? "" : " turned " + matrix.angle + " about " + matrix.pivot;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            GUI.matrix.angle += angle;
            GUI.matrix.pivot = pivotPoint;
        }
    }
}
