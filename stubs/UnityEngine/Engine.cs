// A plain stand-in for the Unity engine, which is not rebuilt: time, input, cursor, screen and application.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public static class Time {
        // Above 0 from the first frame on; frames are a fixed step, so deltaTime is also the physics step.
        public static float time { get; internal set; }

        public static float deltaTime {
            get { return 0.02f; }
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Application {
        public static void LoadLevel(string name) {
            Player.Load(name);
        }

        public static void Quit() {
            Player.quit = true;
        }
    }

    public enum KeyCode { W, A, S, D, Space, Escape }

    public static class Input {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static bool click;

        public static bool GetKey(KeyCode key) {
            return held.Contains(key) || down.Contains(key);
        }

        // True only in the frame of the press.
        public static bool GetKeyDown(KeyCode key) {
            return down.Contains(key);
        }

        public static bool GetMouseButtonDown(int button) {
            return button == 0 && click;
        }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Screen {
        public static int width {
            get { return 1280; }
        }

        public static int height {
            get { return 720; }
        }
    }

    public static class RenderSettings {
        public static Color fogColor;
    }
}
