// Stand-in for the Android ad SDK (com.sdkUnityT.UnityApiNovT): there is no ad network; it prints what the player
// would see, plays each video to its end and answers "1" to its handle's handleResult.
using System;
using android.app;
using com.unity3d.player;

namespace com.sdkUnityT {
    public class UnityApiNovT {
        static string mHandleName;
        static int[] mIcon; // x, y, w, h of the shown video icon; null while none is shown

        public static void init(Activity activity) { Console.WriteLine("[ad SDK] started"); }

        public static void setHandleName(Activity activity, string name) {
            mHandleName = name;
            Console.WriteLine("[ad SDK] answers to " + name);
        }

        public static void showFullAd(Activity activity, string type) { Console.WriteLine("[ad SDK] full-screen ad " + type + " shown"); }

        public static void showVideo(Activity activity, string type) {
            Console.WriteLine("[ad SDK] video " + type + " played to its end");
            UnityPlayer.UnitySendMessage(mHandleName, "handleResult", "1");
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation) {
            mIcon = new int[] { x, y, w, h };
            Console.WriteLine("[ad SDK] video icon " + imgName + " shown at " + x + "," + y + " " + w + "x" + h);
        }

        public static void hiddenVideoIcon() {
            mIcon = null;
            Console.WriteLine("[ad SDK] video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y) {
            return mIcon != null && x >= mIcon[0] && x <= mIcon[0] + mIcon[2] && y >= mIcon[1] && y <= mIcon[1] + mIcon[3];
        }

        public static void showExitDialog(Activity activity, string message) { Console.WriteLine("[ad SDK] exit dialog: " + message); }

        public static void showAlertDialog(string message) { Console.WriteLine("[ad SDK] alert: " + message); }
    }
}
