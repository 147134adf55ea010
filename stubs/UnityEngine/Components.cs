/*
 * Stand-in for the Unity engine's components and services that the game's scripts use, keeping
 * only the state they set or read: text, renderers, colliders, the 2D body, camera, sound,
 * resources, input, player settings, the log, the application and the screen. Nothing is drawn or
 * heard and no physics runs: the host delivers contacts as messages and reads what was played.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public class TextMesh : Component {
        public string text = string.Empty;
    }

    public class Renderer : Component {
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer {
    }

    public class SpriteRenderer : Renderer {
        public Color color;
    }

    public class LineRenderer : Renderer {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index) {
            return positions[index];
        }
    }

    public class Collider2D : Behaviour {
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size;
    }

    public class CircleCollider2D : Collider2D {
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component {
        public float mass = 1, gravityScale = 1;
        public Vector2 velocity;

        // As one physics step of 0.02 s would.
        public void AddForce(Vector2 force) {
            velocity += force * (0.02f / mass);
        }
    }

    public class Camera : Behaviour {
        public static Camera main {
            get {
                foreach (GameObject g in Engine.objects) {
                    if (g.tag == "MainCamera") return g.GetComponent<Camera>();
                }
                return null;
            }
        }

        // 100 pixels a world unit, pixel (0,0) at the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            return transform.position + new Vector3(p.x / 100f, p.y / 100f, p.z);
        }
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        // What every source played, for the host to show.
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = clip != null;
            if (isPlaying) played.Add(clip.name + (loop ? " (loop)" : string.Empty));
        }

        public void Stop() {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip c) {
            if (c != null) played.Add(c.name);
        }
    }

    public static class Resources {
        // The file Resources/<path>.* beside the program, or null.
        public static T Load<T>(string path) where T : Object, new() {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir) || Directory.GetFiles(dir, name + ".*").Length == 0) return null;
            T asset = new T();
            asset.name = name;
            return asset;
        }
    }

    // The host sets the state; the frame clears the button's release and the key held in it.
    public static class Input {
        public static Vector3 mousePosition;
        public static bool button, buttonUp;
        public static KeyCode key, lastKey;

        public static bool GetMouseButton(int index) {
            return button;
        }

        public static bool GetMouseButtonUp(int index) {
            return buttonUp;
        }

        // Down in the first frame of a hold.
        public static bool GetKeyDown(KeyCode code) {
            return key == code && lastKey != code;
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) {
            object value;
            return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static string GetString(string key) { return Get(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Application {
        public static event Action quitting;

        public static void Quit() {
            if (quitting != null) quitting();
        }
    }

    public static class Screen {
        public static int width, height;
        public static bool fullScreen;

        public static void SetResolution(int w, int h, bool full) {
            width = w;
            height = h;
            fullScreen = full;
        }
    }
}
