// Stand-in for the Unity engine's player loop and its services (time, input, levels, saved
// preferences, the log). Engine is the stand-in's own: the host drives the frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        internal static List<Component> components = new List<Component>();
        static List<KeyValuePair<IEnumerator, float>> coroutines = new List<KeyValuePair<IEnumerator, float>>();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        //one frame: Start for new behaviours, Update for enabled ones on active objects, then the coroutines
        public static void Frame(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            keysDown = pressed;
            pressed = new HashSet<KeyCode>();
            foreach (Behaviour b in Running()) {
                if (b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in Running()) Call(b, "Update");
            foreach (KeyValuePair<IEnumerator, float> routine in coroutines.ToList()) {
                if (Time.time < routine.Value) continue;
                coroutines.Remove(routine);
                Step(routine.Key);
            }
        }

        //the key reads as down in the next frame
        public static void Press(KeyCode key) {
            pressed.Add(key);
        }

        //a fresh player: no objects, no time, no saved preferences
        public static void Reset() {
            components.Clear();
            coroutines.Clear();
            pressed.Clear();
            keysDown.Clear();
            Time.time = 0f;
            PlayerPrefs.values.Clear();
            Application.loadedLevel = 0;
            Application.isPlaying = true;
            Application.isEditor = false;
        }

        static List<Behaviour> Running() {
            return components.OfType<Behaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        internal static void Step(IEnumerator routine) {
            if (!routine.MoveNext()) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            // A yield of null, or of anything but WaitForSeconds, is due at once. So a coroutine
            // started in Start or Update resumes in that same frame's coroutine pass, while Unity
            // resumes it in the next frame.
            coroutines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0f : wait.seconds)));
        }

        internal static void Call(Component component, string method) {
            MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode {
        L
    }

    public static class Input {
        public static bool GetKeyDown(KeyCode key) {
            return Engine.keysDown.Contains(key);
        }
    }

    public static class Application {
        public static int loadedLevel { get; internal set; }
        public static bool isPlaying = true;
        public static bool isEditor;

        public static void LoadLevel(int index) {
            // Only records the index. No scene is loaded and the existing objects stay, unlike
            // Unity, which replaces the scene's objects.
            loadedLevel = index;
        }
    }

    public static class PlayerPrefs {
        internal static Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) {
            int value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) {
            // Values live in memory for this run only, while Unity saves PlayerPrefs to disk.
            values[key] = value;
        }
    }

    public static class RenderSettings {
        public static float fogStartDistance;
        public static float fogEndDistance;
    }

    public static class Debug {
        public static bool isDebugBuild { get { return true; } }

        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color) {
        }
    }
}
