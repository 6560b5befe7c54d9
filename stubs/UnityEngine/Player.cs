// A plain stand-in for the Unity engine's player loop, which is not rebuilt. It is no Unity API: the
// host registers scenes, starts one, then runs frames and feeds them input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public static class Player {
        internal static List<GameObject> objects = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static int frame;

        public static string scene { get; private set; }
        public static bool quit { get; internal set; }

        // build makes the scene's objects and sets their fields, as the editor's scene would hold them.
        public static void AddScene(string name, Action build) {
            scenes[name] = build;
        }

        // Launches the player afresh in the named scene.
        public static void Start(string name) {
            frame = 0;
            Time.time = 0;
            quit = false;
            Load(name);
        }

        internal static void Load(string name) {
            objects.ToList().ForEach(Object.Destroy);
            scene = name;
            scenes[name]();
        }

        // Runs frames with no input until that time has passed or the game quits.
        public static void Run(float seconds) {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !quit; i--) {
                Frame(null);
            }
        }

        // The key is down in the first frame and held in all of them.
        public static void Hold(KeyCode key, float seconds) {
            Input.down.Add(key);
            Input.held.Add(key);
            Run(seconds);
            Input.held.Remove(key);
            Input.down.Remove(key);
        }

        public static void Press(KeyCode key) {
            Input.down.Add(key);
            Frame(null);
        }

        // The left mouse button, in one frame.
        public static void Click() {
            Input.click = true;
            Frame(null);
        }

        // The collider enters the trigger in one frame's physics step; a destroyed trigger gets no call.
        public static void Enter(GameObject trigger, Collider other) {
            Frame(() => { if (!trigger.destroyed) trigger.SendMessage("OnTriggerEnter", other); });
        }

        static void Frame(Action physics) {
            Time.time = ++frame * Time.deltaTime;
            List<GameObject> live = objects.Where(o => o.activeSelf).ToList();
            List<MonoBehaviour> scripts = live.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            List<MonoBehaviour> fresh = scripts.Where(s => !s.started).ToList();
            fresh.ForEach(s => s.started = true);
            Send(fresh, "Awake");
            Send(fresh, "Start");
            Send(scripts, "FixedUpdate");
            foreach (Rigidbody body in live.SelectMany(o => o.components.OfType<Rigidbody>())) {
                body.Step();
            }
            physics?.Invoke();
            Send(scripts, "Update");
            Input.down.Clear();
            Input.click = false;
        }

        static void Send(List<MonoBehaviour> scripts, string message) {
            foreach (MonoBehaviour script in scripts) {
                if (!script.gameObject.destroyed) {
                    script.Call(message);
                }
            }
        }
    }
}
