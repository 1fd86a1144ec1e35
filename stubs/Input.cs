// Stand-in for Unity's input, IMGUI event, camera, scene, audio, animation and 2D physics parts
// (not Unity itself). Touches and the mouse are set by the host; a camera maps screen points to the
// world one to one; colliders are boxes in world space whose overlaps raise
// OnTriggerEnter2D/OnTriggerExit2D each frame; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();

        public static Vector3 mousePosition;
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        /// <summary>The host puts one finger (and the mouse) down, moves it or lifts it for the next frame.</summary>
        public static void SetTouch(Vector2 position, TouchPhase phase)
        {
            Vector2 last = touches.Count > 0 ? touches[0].position : position;
            touches.Clear();
            touches.Add(new Touch { position = position, deltaPosition = position - last, phase = phase });
            mousePosition = position;
        }

        /// <summary>Called by the host after the frame that saw the finger lifted.</summary>
        public static void ClearTouches()
        {
            touches.Clear();
        }
    }

    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, Repaint = 7, Layout = 8,
        [Obsolete] mouseDown = 0, [Obsolete] mouseUp = 1, [Obsolete] mouseDrag = 3,
    }

    /// <summary>The IMGUI event that OnGUI reads; the host sets it for each mouse event it delivers.</summary>
    public class Event
    {
        public EventType type;
        public Vector2 mousePosition;
        public static Event current { get; internal set; }
    }

    public class Camera : Behaviour
    {
        static Camera main_;

        /// <summary>The scene's camera; made on first use, mapping screen points to the world one to one.</summary>
        public static Camera main
        {
            get
            {
                if (!main_) main_ = new GameObject("Main Camera").AddComponent<Camera>();
                return main_;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>Layers are numbered by name as the game first names them.</summary>
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            if (i < 0) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
    }

    public class Rigidbody2D : Component { }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }

        /// <summary>Half extents of the box in world space.</summary>
        internal abstract Vector2 Extents { get; }
        internal abstract bool Overlaps(Collider2D other);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }

        internal override bool Overlaps(Collider2D other)
        {
            Vector2 a = Center, b = other.Center, ea = Extents, eb = other.Extents;
            return Math.Abs(a.x - b.x) <= ea.x + eb.x && Math.Abs(a.y - b.y) <= ea.y + eb.y;
        }
    }

    /// <summary>Trigger overlaps, found anew each frame by the host before Update.</summary>
    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step()
        {
            List<Collider2D> live = Host.AllObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider2D a = live[i], b = live[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)).ToList())
                Tell(a, b, "OnTriggerExit2D");
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !touching.Contains(p)).ToList())
                Tell(a, b, "OnTriggerEnter2D");
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, string message)
        {
            if (a && b && a.gameObject) Host.Send(a.gameObject, message, b);
            if (a && b && b.gameObject) Host.Send(b.gameObject, message, a);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The host's part: builds the root objects of the scene with the given build index.</summary>
        public static Action<int> SceneLoader;

        static int pending = -1;

        /// <summary>Loads at the end of the frame, as the engine does.</summary>
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }

        /// <summary>Ends the current scene's objects (those kept by DontDestroyOnLoad stay) and asks the host for the new scene.</summary>
        internal static void LoadPending()
        {
            if (pending < 0) return;
            int index = pending;
            pending = -1;
            Host.UnloadScene();
            SceneLoader?.Invoke(index);
        }
    }
}
