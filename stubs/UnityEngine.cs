// Stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts and App use,
// and the host's part (Host): frames on a simulated clock, coroutines by method name, messages by GameObject name, focus.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Application {
        // PERSISTENT_DATA_PATH points it at another folder.
        public static string persistentDataPath {
            get {
                return Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "sniper3d");
            }
        }
    }

    public struct Vector2 {
        public float x;
        public float y;
    }

    public enum TouchPhase { Began }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input {
        internal static Touch[] mTouches = new Touch[0];
        public static int touchCount { get { return mTouches.Length; } }
        public static Touch GetTouch(int index) { return mTouches[index]; }
    }

    public class WaitForSeconds {
        internal float mSeconds;
        public WaitForSeconds(float seconds) { mSeconds = seconds; }
    }

    /// <summary>
    /// Here it derives from WaitForSeconds and waits on the simulated clock. In Unity it is a
    /// separate CustomYieldInstruction.
    /// </summary>
    public class WaitForSecondsRealtime : WaitForSeconds {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    public class GameObject {
        internal static List<MonoBehaviour> mComponents = new List<MonoBehaviour>();
        public string name;

        public T AddComponent<T>() where T : MonoBehaviour, new() {
            T component = new T();
            component.gameObject = this;
            mComponents.Add(component);
            component.Send("Awake", null);
            return component;
        }
    }

    public class MonoBehaviour {
        class Routine {
            public string name;
            public IEnumerator body;
            public int frame;
            public double until;
        }

        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        List<Routine> mRoutines = new List<Routine>();

        public GameObject gameObject { get; internal set; }

        /// <summary>
        /// Empty here. Unity keeps the object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(object target) { }

        public void StartCoroutine(string methodName, object value = null) {
            Routine routine = new Routine();
            routine.name = methodName;
            routine.body = (IEnumerator)Send(methodName, value);
            mRoutines.Add(routine);
            Resume(routine);
        }

        public void StopCoroutine(string methodName) {
            mRoutines.RemoveAll(r => r.name == methodName);
        }

        void Resume(Routine routine) {
            if (!routine.body.MoveNext()) {
                mRoutines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = Host.mFrame;
            routine.until = Host.mTime + (wait != null ? wait.mSeconds : 0);
        }

        internal void ResumeRoutines() {
            foreach (Routine routine in mRoutines.ToArray()) {
                if (mRoutines.Contains(routine) && Host.mFrame > routine.frame && Host.mTime >= routine.until)
                    Resume(routine);
            }
        }

        internal object Send(string methodName, object value) {
            MethodInfo method = GetType().GetMethod(methodName, Members);
            if (method == null) return null;
            return method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
        }
    }

    // The host's part: what the Unity player does around the scripts.
    public static class Host {
        public const double FrameTime = 0.02;
        internal static int mFrame;
        internal static double mTime;

        public static void Frame(params Touch[] touches) {
            mFrame++;
            mTime += FrameTime;
            Input.mTouches = touches;
            foreach (MonoBehaviour component in GameObject.mComponents.ToArray()) component.Send("Update", null);
            foreach (MonoBehaviour component in GameObject.mComponents.ToArray()) component.ResumeRoutines();
            Input.mTouches = new Touch[0];
        }

        public static void TouchBegan(float x, float y) {
            Touch touch = new Touch();
            touch.phase = TouchPhase.Began;
            touch.position.x = x;
            touch.position.y = y;
            Frame(touch);
        }

        public static void Wait(double seconds) {
            for (double end = mTime + seconds - 1e-9; mTime < end; ) Frame();
        }

        public static void SendMessage(string objectName, string methodName, string message) {
            foreach (MonoBehaviour component in GameObject.mComponents.ToArray()) {
                if (component.gameObject.name == objectName) component.Send(methodName, message);
            }
        }

        public static void Focus(bool hasFocus) {
            foreach (MonoBehaviour component in GameObject.mComponents.ToArray()) component.Send("OnApplicationFocus", hasFocus);
        }
    }
}
