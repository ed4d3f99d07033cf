// Stand-in for Unity's UI package (UnityEngine.UI): only what the game's scripts read and write.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class CanvasScaler : Behaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        public enum ScreenMatchMode { MatchWidthOrHeight, Expand, Shrink }

        public ScaleMode uiScaleMode;
        public Vector2 referenceResolution;
        public ScreenMatchMode screenMatchMode;
        public float matchWidthOrHeight;
    }
}
