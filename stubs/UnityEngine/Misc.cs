// Stand-in for the Unity engine's assets, audio, animation, IMGUI and attributes: plain classes that
// keep what the scripts set (no renderer, no sound device).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class GUISkin : Object { }
    public class Canvas : Behaviour { }

    /// <summary>Keeps its switches and counts what it would play.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public bool isPaused { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Pause() => isPaused = true;
        public void UnPause() => isPaused = false;
        public void PlayOneShot(AudioClip clip)
        {
            if (!mute) oneShots.Add(clip);
        }
    }

    public class Animator : Behaviour
    {
        public void Stop() { }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipY;
        public Color color = Color.white;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
    }

    /// <summary>Immediate-mode GUI: keeps the state, draws nothing.</summary>
    public static class GUI
    {
        public static GUISkin skin { get; set; }
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static void DrawTexture(Rect position, Texture image) { }
    }

    /// <summary>The GUI event OnGUI is handling: the engine sends a layout and then a repaint each frame.</summary>
    public class Event
    {
        public static Event current { get; internal set; }
        public EventType type { get; internal set; }
    }

    public enum EventType { Layout, Repaint }

    [AttributeUsage(AttributeTargets.Field)]
    public class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }
}
