// Stand-in for the Android billing SDK (pay.unity.UnityPayNovT): there is no store; every charge answers unpaid,
// "0,id,sku", to its handle's handleResult. Only a test's own call sets answerPaid, to answer "1,id,sku".
using System;
using android.app;
using com.unity3d.player;

namespace pay.unity {
    public class UnityPayNovT {
        static string mHandleName;
        public static bool answerPaid;

        public static void onCreate(Activity activity) { Console.WriteLine("[pay SDK] started"); }

        public static void setHandleName(string name) {
            mHandleName = name;
            Console.WriteLine("[pay SDK] answers to " + name);
        }

        public static void doCharge(int id) { Charge("doCharge(" + id + ")", id, ""); }
        public static void doCharge(int id, string sku) { Charge("doCharge(" + id + ", " + sku + ")", id, sku); }
        public static void offerCharge(int id, string sku) { Charge("offerCharge(" + id + ", " + sku + ")", id, sku); }

        static void Charge(string asked, int id, string sku) {
            string answer = (answerPaid ? "1," : "0,") + id + "," + sku;
            Console.WriteLine("[pay SDK] asked " + asked + ", answers " + answer);
            UnityPlayer.UnitySendMessage(mHandleName, "handleResult", answer);
        }
    }
}
