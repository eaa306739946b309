// Stand-in for Unity's Android player (com.unity3d.player.UnityPlayer) and its activity (android.app.Activity):
// UnitySendMessage is the engine stand-in's delivery by GameObject name; the activity runs UI work at once.
namespace com.unity3d.player {
    public class UnityPlayer {
        public static android.app.Activity currentActivity = new android.app.Activity();

        /// <summary>
        /// Delivered at once here; Unity queues it.
        /// </summary>
        public static void UnitySendMessage(string objectName, string methodName, string message) {
            UnityEngine.Host.SendMessage(objectName, methodName, message);
        }
    }
}

namespace android.app {
    public class Activity {
        public object getWindow() { return "the activity's window"; }
        public void runOnUiThread(UnityEngine.AndroidJavaRunnable action) { action(); }
    }
}
