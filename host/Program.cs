// The start: a console program that does Unity's part for the game's C# layer. It sets the engine
// stand-in's settings, builds the boot scene with the objects the code looks up, and runs the player
// loop until Application.Quit or the frame limit; either way the scene then gets OnApplicationQuit, as
// from a device closing the app. Each line on standard input is a device event for the next frame:
// "click <object path>", "key <KeyCode>", "drag <object path> <dx> <dy> [<target path>]" (an NGUI drag:
// OnPress(true), then on each of three frames the finger moves a third of (dx, dy) pixels (UICamera.currentTouch's
// totalDelta) and the object gets OnDrag with it, OnDragStart before the first, then the
// target as UICamera.hoveredObject, OnDragEnd, OnDrop(object) on the target, OnPress(false); without a
// target it is released over nothing; the mouse and UICamera.lastHit follow the finger) or
// "focus false"/"focus true" (OnApplicationFocus to the scene).
// A click waits (and the lines after it with it) until its object is shown and takes clicks, so a click
// typed before its dialog is up is not lost; a drag waits until its objects are shown.
// Fingers on the screen, at pixel positions (0,0 bottom left), seen through Input's touches and, as on a phone,
// as mouse button 0 and the mouse position of the first finger; the lines after a gesture wait until it ends:
// "touch X Y" is a tap (pressed for a frame, lifted the next); "touch X Y X2 Y2" presses at X,Y, moves over
// four frames to X2,Y2 and lifts there; "pinch X Y FROM TO" puts two fingers FROM pixels apart on a level
// line centred at X,Y and moves them over four frames until they are TO apart (apart zooms in), then lifts.
// While a finger is down, UICamera.hoveredObject is the UI object under it: the dragged object during a drag, and
// for a touch or pinch the collider that the UI camera's ray meets on the camera's layer (UI, as in an NGUI scene),
// else null.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using LuaFramework;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = "run", cdn = "http://127.0.0.1:8000";
            int frames = 0;
            float dt = 1f / 30f;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data": data = args[i + 1]; break;
                    case "--cdn": cdn = args[i + 1]; break;
                    case "--frames": frames = int.Parse(args[i + 1]); break;
                    case "--dt": dt = float.Parse(args[i + 1], System.Globalization.CultureInfo.InvariantCulture); break;
                }
            }
            Configure(data, cdn);
            BuildBootScene();
            var commands = new ConcurrentQueue<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) commands.Enqueue(line);
            }) { IsBackground = true };
            reader.Start();
            Run(commands, frames, dt);
            Console.WriteLine("host: stopped after " + Time.frameCount + " frames");
            return 0;
        }

        public static void Configure(string data, string cdn)
        {
            string root = Path.GetFullPath(data);
            Application.persistentDataPath = Path.Combine(root, "persistent");
            Application.dataPath = Path.Combine(root, "app");
            Directory.CreateDirectory(Application.persistentDataPath);
            Directory.CreateDirectory(Application.dataPath);
            GlobalDefine.RequestUrl1 = cdn;
            GlobalDefine.RequestUrl2 = cdn;
        }

        /// <summary>The boot scene: only the objects that the code looks up.</summary>
        public static GameObject BuildBootScene()
        {
            pending.Clear();
            gesture = null;
            dragFrame = 0;
            var app = new GameObject("GameApp");
            app.SetActive(false);
            app.AddComponent<GameApp>();
            app.AddComponent<GlobalSetting>();
            app.AddComponent<LuaManager>();
            app.AddComponent<AssetManager>();
            app.AddComponent<AssetScene>();
            app.AddComponent<DownloadManager>();
            app.AddComponent<Launcher>();
            UnityEngine.Object.DontDestroyOnLoad(app);

            var uiRoot = new GameObject("UI Root");
            uiRoot.SetActive(false);
            UnityEngine.Object.DontDestroyOnLoad(uiRoot);
            var camera = Child(uiRoot, "Camera");
            uiRoot.layer = camera.layer = LayerMask.NameToLayer("UI");
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            camera.AddComponent<AudioSource>();
            uiRoot.AddComponent<UIRoot>();
            uiRoot.AddComponent<AssetLoader>();
            uiRoot.AddComponent<UIController>();

            var dialog = Child(camera, "OkCancelDialog");
            var ok = Button(dialog, "OK");
            var cancel = Button(dialog, "Cancel");
            var info = Child(dialog, "Info");
            info.AddComponent<UILabel>();
            Controller(dialog, ok.transform, cancel.transform, info.transform);

            var loading = Child(camera, "Loading4Update");
            var text = Child(loading, "Info");
            text.AddComponent<UILabel>();
            var percent = Child(loading, "Percent");
            percent.AddComponent<UILabel>();
            var slider = Child(loading, "Slider");
            slider.AddComponent<UISlider>();
            Controller(loading, null, text.transform, percent.transform, slider.transform);

            Child(camera, "Texture");
            uiRoot.SetActive(true);
            app.SetActive(true);
            return app;
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        static GameObject Button(GameObject parent, string name)
        {
            var go = Child(parent, name);
            go.AddComponent<BoxCollider>();
            go.AddComponent<UIButton>();
            Child(go, "Label").AddComponent<UILabel>();
            return go;
        }

        static void Controller(GameObject go, params Transform[] entries)
        {
            var lua = go.AddComponent<UILuaController>();
            lua.m_ArrTransform = entries;
            lua.m_arrPair = new UILuaController.Pair[0];
        }

        /// <summary>Runs frames until Application.Quit or the frame limit; either way the scene then gets
        /// OnApplicationQuit.</summary>
        public static void Run(ConcurrentQueue<string> commands, int frames, float dt)
        {
            Frames(commands, frames, dt);
            EngineLoop.Broadcast("OnApplicationQuit", null);
        }

        /// <summary>Runs frames in real time, each after the device events queued for it.</summary>
        public static void Frames(ConcurrentQueue<string> commands, int frames, float dt)
        {
            var clock = Stopwatch.StartNew();
            for (int frame = 0; !EngineLoop.QuitRequested && (frames <= 0 || frame < frames); frame++)
            {
                string line;
                while (commands.TryDequeue(out line)) pending.Add(line);
                while (pending.Count > 0 && Device(pending[0])) pending.RemoveAt(0);
                EngineLoop.Step(dt);
                int wait = (int)((frame + 1) * dt * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
            }
        }

        static readonly List<string> pending = new List<string>();
        static string waitingFor;
        const int DragFrames = 3;
        static int dragFrame;
        static GameObject dragged, dropTarget;
        static Vector2 finger;
        static Queue<Touch[]> gesture;

        /// <summary>A device event: "click A/B/C" (an NGUI click on that object), "key Escape",
        /// "drag A/B 30 0 D/E" (an NGUI drag of A/B by 30, 0 pixels released over D/E), "focus false",
        /// "touch X Y [X2 Y2]" or "pinch X Y FROM TO". Returns false while a click has to wait for its object
        /// to be shown and take clicks, while a drag waits for its objects to be shown and on each frame of a
        /// drag but its last, and while a gesture has frames left.</summary>
        public static bool Device(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            if (space < 0) return true;
            string verb = line.Substring(0, space), arg = line.Substring(space + 1).Trim();
            if (verb == "click")
            {
                var go = GameObject.Find(arg);
                if (go == null || !TakesClick(go))
                {
                    if (waitingFor != line) UnityEngine.Debug.Log("host: " + line + " waits for " + arg + " to take clicks");
                    waitingFor = line;
                    return false;
                }
                waitingFor = null;
                UICamera.Notify(go, "OnPress", true);
                UICamera.Notify(go, "OnPress", false);
                UICamera.Notify(go, "OnClick", null);
            }
            else if (verb == "key")
            {
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
            }
            else if (verb == "drag")
            {
                // The two numbers end the object's path; the target's path follows them.
                string[] words = arg.Split(' ');
                int at = 1;
                float dx = 0, dy = 0;
                while (at + 1 < words.Length && !(float.TryParse(words[at], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
                    && float.TryParse(words[at + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))) at++;
                if (dragFrame == 0)
                {
                    bool hasTarget = at + 2 < words.Length;
                    dragged = GameObject.Find(string.Join(" ", words, 0, at));
                    dropTarget = hasTarget ? GameObject.Find(string.Join(" ", words, at + 2, words.Length - at - 2)) : null;
                    if (dragged == null || hasTarget && dropTarget == null)
                    {
                        if (waitingFor != line) UnityEngine.Debug.Log("host: " + line + " waits for its objects to be shown");
                        waitingFor = line;
                        return false;
                    }
                    waitingFor = null;
                    Camera ui = UICamera.mainCamera;
                    finger = ui != null ? (Vector2)ui.WorldToScreenPoint(dragged.transform.position) : Vector2.zero;
                    Finger(Vector2.zero, true);
                    UICamera.currentTouch.totalDelta = Vector2.zero;
                    UICamera.hoveredObject = dragged;
                    UICamera.Notify(dragged, "OnPress", true);
                }
                var delta = new Vector2(dx / DragFrames, dy / DragFrames);
                Finger(delta, true);
                UICamera.currentTouch.totalDelta += delta;
                if (dragFrame == 0) UICamera.Notify(dragged, "OnDragStart", null);
                UICamera.Notify(dragged, "OnDrag", delta);
                if (++dragFrame < DragFrames) return false;
                dragFrame = 0;
                UICamera.hoveredObject = dropTarget;
                UICamera.Notify(dragged, "OnDragEnd", null);
                UICamera.Notify(dropTarget, "OnDrop", dragged);
                Finger(Vector2.zero, false);
                UICamera.Notify(dragged, "OnPress", false);
                UICamera.hoveredObject = null;
            }
            else if (verb == "focus")
            {
                EngineLoop.Broadcast("OnApplicationFocus", bool.Parse(arg));
            }
            else if (verb == "touch" || verb == "pinch")
            {
                if (gesture == null) gesture = Gesture(verb, arg);
                if (gesture.Count > 0)
                {
                    Touch[] touches = gesture.Dequeue();
                    Input.SetTouches(touches);
                    UICamera.hoveredObject = UnderFinger(touches[0].position);
                    return false;
                }
                gesture = null;
                UICamera.hoveredObject = null;
            }
            return true;
        }

        // The finger of an NGUI drag moves by delta: the mouse follows it, and UICamera.lastHit is where it
        // touches the UI.
        static void Finger(Vector2 delta, bool down)
        {
            finger += delta;
            Input.SetMouse(finger, down);
            UnderFinger(finger);
        }

        // The UI object under a finger at a screen point, as NGUI's raycast finds it: the nearest collider that the UI
        // camera's ray hits on the camera's own layer (NGUI's event mask), with UICamera.lastHit where the ray meets it;
        // null where there is none.
        static GameObject UnderFinger(Vector2 at)
        {
            Camera ui = UICamera.mainCamera;
            if (ui == null || !Physics.Raycast(ui.ScreenPointToRay(at), out UICamera.lastHit, float.PositiveInfinity, 1 << ui.gameObject.layer)) return null;
            return UICamera.lastHit.collider.gameObject;
        }

        // The touches of each frame of a gesture: pressed at the start points, moved over four frames to the end
        // points (none for a tap), lifted there.
        static Queue<Touch[]> Gesture(string verb, string arg)
        {
            float[] n = Array.ConvertAll(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries),
                s => float.Parse(s, CultureInfo.InvariantCulture));
            Vector2[] from, to;
            if (verb == "touch")
            {
                from = new[] { new Vector2(n[0], n[1]) };
                to = n.Length > 2 ? new[] { new Vector2(n[2], n[3]) } : from;
            }
            else
            {
                from = new[] { new Vector2(n[0] - n[2] / 2, n[1]), new Vector2(n[0] + n[2] / 2, n[1]) };
                to = new[] { new Vector2(n[0] - n[3] / 2, n[1]), new Vector2(n[0] + n[3] / 2, n[1]) };
            }
            var frames = new Queue<Touch[]>();
            frames.Enqueue(Fingers(from, to, 0, TouchPhase.Began));
            for (int i = 1; to != from && i <= 4; i++) frames.Enqueue(Fingers(from, to, i / 4f, TouchPhase.Moved));
            frames.Enqueue(Fingers(from, to, 1, TouchPhase.Ended));
            return frames;
        }

        static Touch[] Fingers(Vector2[] from, Vector2[] to, float t, TouchPhase phase)
        {
            var touches = new Touch[from.Length];
            for (int i = 0; i < from.Length; i++) touches[i] = new Touch { position = from[i] + (to[i] - from[i]) * t, phase = phase };
            return touches;
        }

        // Something on the object handles a click: a UIEventListener's or a UIButton's onClick, or another
        // component's OnClick.
        static bool TakesClick(GameObject go)
        {
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                var listener = c as UIEventListener;
                var button = c as UIButton;
                if (listener != null ? listener.onClick != null
                    : button != null ? button.onClick.Count > 0
                    : c.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
