// Stand-in for the Unity engine: UI graphics and controls, pointer events, IMGUI.
using System;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        [NonSerialized] float fadeFrom, fadeTo, fadeTime, fadeLength;
        [NonSerialized] bool fadeUnscaled;

        // The colour's alpha moves linearly from its current value to alpha over duration seconds,
        // one step each frame; a new call replaces a running fade.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // Unity's CrossFadeAlpha leaves color untouched and fades the CanvasRenderer's alpha
            // instead. This stub writes the fade into color.a, so reading color during or after a
            // fade differs from Unity.
            fadeFrom = color.a; fadeTo = alpha; fadeTime = 0f; fadeLength = duration; fadeUnscaled = ignoreTimeScale;
            EndFade();
            if (duration <= 0f) color.a = alpha;
            else EngineHost.FrameTick += FadeStep;
        }
        void EndFade() => EngineHost.FrameTick -= FadeStep;
        void FadeStep()
        {
            if (this == null) { EndFade(); return; }
            fadeTime += fadeUnscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            float k = fadeTime >= fadeLength - 1e-4f ? 1f : fadeTime / fadeLength; // 60 steps of 1/60 s end a 1 s fade
            color.a = fadeFrom + (fadeTo - fadeFrom) * k;
            if (k >= 1f) EndFade();
        }
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
        [SerializeField] float fill = 1f;
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white,
            highlightedColor = new Color(0.96f, 0.96f, 0.96f, 1f),
            pressedColor = new Color(0.78f, 0.78f, 0.78f, 1f),
            disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f),
            colorMultiplier = 1f, fadeDuration = 0.1f
        };
    }

    public class Button : Behaviour
    {
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }

    public class Slider : Behaviour
    {
        [SerializeField] float min, max = 1f, val;
        public float minValue { get => min; set { min = value; this.value = val; } }
        public float maxValue { get => max; set { max = value; this.value = val; } }
        // Kept between minValue and maxValue (either may be the larger).
        public float value { get => val; set => val = Math.Clamp(value, Math.Min(min, max), Math.Max(min, max)); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position, delta;
    }
}

namespace UnityEngine
{
    public class Event
    {
        public EventType type;
        public KeyCode keyCode;
        public char character;
        public static Event current;
    }

    public static class GUI
    {
        // Adds the typed character of a KeyDown event while shorter than maxLength; Backspace removes one.
        public static string TextField(Rect position, string text, int maxLength)
        {
            text = text ?? "";
            var e = Event.current;
            if (e == null || e.type != EventType.KeyDown) return text;
            if (e.keyCode == KeyCode.Backspace) return text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
            if (e.character != '\0' && !char.IsControl(e.character) && text.Length < maxLength) text += e.character;
            return text;
        }
        public static void Label(Rect position, string text) => EngineHost.Label(text);
    }

    public static class GUILayout
    {
        public static void Label(string text) => EngineHost.Label(text);
    }

    public static class GUIUtility
    {
        public static int hotControl;
    }
}
