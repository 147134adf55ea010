/*
 * The start: plays the engine's part for the game (Unity cannot run here). Each line on standard
 * input is the player's, the designer's or the engine's act, followed by a frame; after it the host
 * prints what a player would notice. README lists the commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Mouse, key and contact events are driven into the scripts as messages through this class, and
/// whatever changed during each command is printed back.
/// </summary>
public static class Host {
    /// <summary>
    /// The object that got OnMouseDown. It keeps getting OnMouseDrag and OnMouseUp until Release
    /// clears it, even across later commands.
    /// </summary>
    static GameObject pressed;
    /// <summary>
    /// Set through Application.quitting when a script calls Application.Quit. Main stops reading
    /// once it is set, and Run reports it.
    /// </summary>
    static bool quit;

    public static void Main() {
        Console.Write(Start());
        string line;
        // Stops at the end of input or after a quit, whichever comes first.
        while (!quit && (line = Console.ReadLine()) != null) {
            Console.Write(Run(line));
        }
    }

    public static string Start() {
        Scenes.Register();
        // Removing the handler before adding it keeps Quit subscribed only once if Start is called
        // again.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        quit = false;
        return Run("load SelectLevel");
    }

    static void Quit() {
        quit = true;
    }

    /// <summary>
    /// The texts, screen and load count are taken before the command and compared after it, so only
    /// what changed is reported. Script logs written during the command land in the same output,
    /// ahead of those changes.
    /// </summary>
    public static string Run(string line) {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Dictionary<TextMesh, string> texts = Texts();
        string screen = ScreenText();
        int loads = Engine.loads;
        // Debug.Log writes to Console, so the redirect puts the scripts' logs into this command's
        // output.
        Console.SetOut(output);
        try {
            Do(line.Trim().Split(' '));
        }
        catch (Exception e) {
            // A bad command, an object that is not found or a number that does not parse ends the
            // command here and is reported as a line. The changes made before it are still
            // reported.
            output.WriteLine("error: " + e.Message);
        }
        finally {
            Console.SetOut(console);
        }
        // Counting loads catches a reload of the same scene, which comparing scene names would
        // miss.
        if (Engine.loads != loads) output.WriteLine("scene: " + Engine.scene);
        if (ScreenText() != screen) output.WriteLine("screen: " + ScreenText());
        foreach (KeyValuePair<TextMesh, string> t in Texts()) {
            string old;
            // A text already present is reported when it changes. A new one is reported only when
            // it is not empty, so a new blank label prints nothing.
            if (texts.TryGetValue(t.Key, out old) ? old != t.Value : t.Value != string.Empty) {
                output.WriteLine(PathOf(t.Key.transform) + ": \"" + t.Value + "\"");
            }
        }
        foreach (string s in AudioSource.played) output.WriteLine("sound: " + s);
        foreach (string s in Advertisement.shown) output.WriteLine("ad: " + s);
        // Clearing both lists makes each Run report only its own sounds and ads.
        AudioSource.played.Clear();
        Advertisement.shown.Clear();
        if (quit) output.WriteLine("quit");
        return output.ToString();
    }

    static void Do(string[] w) {
        // The words after the command, joined back with single spaces, for the commands whose
        // argument is one path or name.
        string rest = string.Join(" ", w, 1, w.Length - 1);
        switch (w[0]) {
            case "press":
                // The path may contain spaces, so the last two words are the pixel. For example,
                // "press Main Camera 10 20" presses "Main Camera" at pixel (10, 20).
                Press(Find(string.Join(" ", w, 1, w.Length - 3)), new Vector3(float.Parse(w[w.Length - 2]), float.Parse(w[w.Length - 1]), 0));
                break;
            case "drag":
                Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                if (pressed != null) pressed.SendMessage("OnMouseDrag", null, SendMessageOptions.DontRequireReceiver);
                break;
            case "release":
                Release();
                break;
            case "click":
                GameObject target = Find(rest);
                Camera camera = Camera.main;
                // The pixel is the object's offset from the camera times 100. This matches the
                // camera stub's 100 pixels a unit with pixel (0,0) at the camera, so
                // ScreenToWorldPoint gives back the object's position. The frame in between lets
                // scripts see the button held; the frame after the switch sees the release.
                Press(target, (target.transform.position - (camera == null ? Vector3.zero : camera.transform.position)) * 100);
                Engine.Frame();
                Release();
                break;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                // Pressed anew and held down for the seconds given, else for one frame.
                Input.lastKey = KeyCode.None;
                // The last frame of the hold is the one run after the switch. For example, "key
                // Space 0.5" rounds to 30 frames: 29 here and 1 after. With no seconds the loop
                // runs none, giving one frame.
                for (int i = 1; i < Math.Round(float.Parse(w.Length > 2 ? w[2] : "0") * Engine.FramesPerSecond); i++) {
                    Input.key = key;
                    Engine.Frame();
                }
                Input.key = key;
                break;
            case "wait":
                // It counts frames like "key": "wait 1" runs 59 frames here and 1 after the
                // switch, 60 in all. "wait 0" still runs the one frame after.
                for (int i = 1; i < Math.Round(float.Parse(rest) * Engine.FramesPerSecond); i++) Engine.Frame();
                break;
            case "enter":
            case "exit":
                // Only the first object receives the trigger message, with the second object's
                // collider.
                Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", Find(w[2]).GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
                break;
            case "hit":
                GameObject a = Find(w[1]), b = Find(w[2]);
                // Both objects get a collision naming the other, the way a contact reaches both
                // sides.
                a.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b }, SendMessageOptions.DontRequireReceiver);
                b.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a }, SendMessageOptions.DontRequireReceiver);
                break;
            case "place":
                int n = w.Length;
                // The last three words are the world x, y and z; everything before them is the
                // path, which may contain spaces.
                Find(string.Join(" ", w, 1, n - 4)).transform.position = new Vector3(float.Parse(w[n - 3]), float.Parse(w[n - 2]), float.Parse(w[n - 1]));
                break;
            case "ad":
                // Applies to the next ad shown only; the stub then goes back to Finished.
                Advertisement.nextResult = (ShowResult)Enum.Parse(typeof(ShowResult), rest, true);
                break;
            case "load":
                SceneManager.LoadScene(rest);
                break;
            case "show":
                // "show" prints the tree and returns before the frame below, so it changes
                // nothing. With no argument it lists every root object.
                foreach (Transform t in w.Length > 1 ? new List<Transform> { Find(rest).transform } : Children(null)) Show(t, string.Empty);
                return;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
        // A load requested during the command's frame builds the scene at that frame's end. The
        // extra frame gives the new scripts their Start.
        int loads = Engine.loads;
        Engine.Frame();
        // A scene loaded at the end of the frame starts in the next one.
        if (Engine.loads != loads) Engine.Frame();
    }

    static void Press(GameObject target, Vector3 pixel) {
        Input.mousePosition = pixel;
        Input.button = true;
        pressed = target;
        target.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
    }

    static void Release() {
        Input.button = false;
        Input.buttonUp = true;
        if (pressed != null) pressed.SendMessage("OnMouseUp", null, SendMessageOptions.DontRequireReceiver);
        pressed = null;
    }

    // Names from a root joined by /; #N is the Nth child.
    static GameObject Find(string path) {
        // Path parts are resolved from the root objects down, one level per part. "#N" counts from
        // 1, so a number outside 1 to the child count throws from the list index.
        Transform t = null;
        foreach (string part in path.Split('/')) {
            List<Transform> level = Children(t);
            t = part.StartsWith("#") ? level[int.Parse(part.Substring(1)) - 1] : level.Find(c => c.name == part);
            if (t == null) throw new ArgumentException("no object " + path);
        }
        return t.gameObject;
    }

    /// <summary>
    /// A null parent stands for the scene's root level, in the order the objects were created.
    /// </summary>
    static List<Transform> Children(Transform parent) {
        List<Transform> list = new List<Transform>();
        if (parent != null) {
            for (int i = 0; i < parent.childCount; i++) list.Add(parent.GetChild(i));
        }
        else {
            foreach (GameObject g in Engine.objects) {
                if (g.transform.parent == null) list.Add(g.transform);
            }
        }
        return list;
    }

    static string PathOf(Transform t) {
        // A root object's path is just its name.
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    static string ScreenText() {
        // For example "800 x 600, full screen"; the suffix appears only when fullScreen is set.
        return Screen.width + " x " + Screen.height + (Screen.fullScreen ? ", full screen" : string.Empty);
    }

    /// <summary>
    /// Keyed by component, so objects with the same name stay apart. Objects destroyed since the
    /// snapshot drop out and are not reported.
    /// </summary>
    static Dictionary<TextMesh, string> Texts() {
        Dictionary<TextMesh, string> texts = new Dictionary<TextMesh, string>();
        foreach (GameObject g in Engine.objects) {
            TextMesh text = g.GetComponent<TextMesh>();
            if (text != null) texts[text] = text.text;
        }
        return texts;
    }

    /// <summary>
    /// Depth-first, two spaces more per level. Position, scale, angle, text and velocity are
    /// printed only when they differ from their defaults, to keep the listing short.
    /// </summary>
    static void Show(Transform t, string indent) {
        string s = indent + t.name;
        if (t.position != Vector3.zero) s += " at " + t.position;
        if (t.localScale != Vector3.one) s += " scale " + t.localScale;
        if (t.localEulerAngles.z != 0) s += " angle " + t.localEulerAngles.z.ToString("0.#");
        TextMesh text = t.GetComponent<TextMesh>();
        if (text != null && text.text != string.Empty) s += " \"" + text.text + "\"";
        Rigidbody2D body = t.GetComponent<Rigidbody2D>();
        if (body != null && body.velocity != Vector3.zero) s += " velocity " + body.velocity;
        Console.WriteLine(s);
        foreach (Transform child in Children(t)) Show(child, indent + "  ");
    }
}
