using UnityEngine;
using System;

    public class Adunion4Unity {

        private static Adunion4Unity mInstance;

        private bool isShowMask;
        private bool isShowVideoIcon;

        public bool isShowPop;
        public bool isInUpgradeMenu;
        public bool isLastDialogDelivery;
        public int inUpgradePopupCount;
        public bool isInEnergyMenu;

        public static Adunion4Unity Instance {
            get {
                if (mInstance == null) {
                    mInstance = new Adunion4Unity();
                    mInstance.Init ();
                }
                return mInstance;
            }
        }

        AndroidJavaClass mAndroidAdClass;
        AndroidJavaClass mAndroidPayClass;
        AndroidJavaObject mMaskView;
        AndroidJavaObject mActivity;
        AndroidJavaObject mWindow;
        readonly string AndroidAdClassName = "com.sdkUnityT.UnityApiNovT";
        readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
        readonly string AndroidPayClassName = "pay.unity.UnityPayNovT";

        private void Init() {
            if (mAndroidAdClass == null)
                mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
            if (mAndroidPayClass == null)
                mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);

            if (mActivity == null) {
                using (var playerClass = new AndroidJavaClass (UnityPlayerName))
			        mActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            }

            if (mAndroidAdClass != null && mActivity != null)
                mAndroidAdClass.CallStatic ("init", mActivity);
            if (mAndroidPayClass != null && mActivity != null)
                mAndroidPayClass.CallStatic ("onCreate", mActivity);

            if ((mWindow == null) && (mActivity != null)) {
                mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
            }

            // 广告回调绑定，初始化
            GameObject callbackGameObject = new GameObject ();
            callbackGameObject.name = "AdVedioCallBack";
            SetHandleName(callbackGameObject.name);
            callbackGameObject.AddComponent<AdVedioCallBack> ();

            GameObject payCallbackGameObject = new GameObject ();
            payCallbackGameObject.name = "PayCallback";
            if (mAndroidPayClass != null)
                mAndroidPayClass.CallStatic ("setHandleName", payCallbackGameObject.name);
            payCallbackGameObject.AddComponent<AdPayCallback>();
        }

        void SetHandleName(string name)
        {
            mAndroidAdClass.CallStatic("setHandleName",mActivity, name);
        }
        /** 
        * 横幅广告
        * */
        public void ShowBanner(string position) {
        }

        /** 关闭横幅*/
        public void CloseBanner() {
        }


        /** 
        * 全屏广告
        * type = 11 暂停广告
        * type = 12 结束广告
        */
        public void ShowFullScreenAd(string type)
        {
            AdVedioCallBack.Instance.showDelayFull(type);
        }

        public void FullScreenAndroid(string type) {
            Debug.Log("+++ ShowFullScreenAd: " + type);
            mAndroidAdClass.CallStatic ("showFullAd", mActivity, type);
        }
        /** 
         * 视频广告
         */
        public void ShowVideoAd(string type) {
            type = "14";
            Debug.Log("+++ ShowVideoAd: " + type);
            mAndroidAdClass.CallStatic ("showVideo", mActivity, type);
        }

        /** 更多游戏*/
        public void MoreGame() {
        }

        /** 退出游戏*/
        public void ExitGame() {
            if(mAndroidAdClass != null) {
                Debug.Log("+++ ExitGame: ");
                mAndroidAdClass.CallStatic ("showExitDialog", mActivity ,"Are you sure exit game?");
            }
        }

        /** 
         * 游戏logo遮罩
         */
        public void ShowMaskLogo() {
            if (!isShowMask) {
                isShowMask = true;
                mActivity.Call ("runOnUiThread", new AndroidJavaRunnable (ShowMask));
            }
        }

        void ShowMask(){
            if (mMaskView == null)
                mMaskView = new AndroidJavaObject ("com.lt.simpleimage.SimpleView", mActivity);
            if (mMaskView != null) {
                mMaskView.Call ("Show",mWindow);
            }
        }

        void HideMask(){
            if (mMaskView == null)
                mMaskView = new AndroidJavaObject ("com.lt.simpleimage.SimpleView", mActivity);
            if (mMaskView != null) {
                mMaskView.Call ("Hide",mWindow);
            }
        }
            
        /** 隐藏遮罩*/
        public void CloseMaskLogo() {
            if (isShowMask) {
                isShowMask = false;
                mActivity.Call ("runOnUiThread", new AndroidJavaRunnable (HideMask));
            }
        }

        /** 购买*/
        public void Pay(int payid) {
            if(mAndroidPayClass != null) {
                Debug.Log("+++ pay id: " + payid);
                mAndroidPayClass.CallStatic("doCharge", payid);
            }
        }

        public void Pay(int payid, string payStr)
        {
            if (mAndroidPayClass != null)
            {
                Debug.Log("+++ pay id: " + payid);
                mAndroidPayClass.CallStatic("doCharge", payid, payStr);
            }
        }

        #region Subscription

        public void CheckSubscription(string sku, Action<string, DateTime> action)
        {

        }

        public bool IsSubscriptionPay(string name)
        {
            return name == "com.zalnoro.sniper3d.weeklysubscription5" 
                || name == "com.zalnoro.sniper3d.monthlysubscription5"
               || name == "com.zalnoro.sniper3d.yearlysubscription5";
        }
        #endregion

        public string GetPrice(string sku){
            Debug.Log("+++ GetPrice: " + sku);
            string price = "";
            if(sku == "com.zalnoro.sniper3d.softcurrencypack1") price = "$5.49" ;
            else if(sku == "com.zalnoro.sniper3d.softcurrencypack2") price = "$10.99" ;
            else if(sku == "com.zalnoro.sniper3d.softcurrencypack3") price = "$22.99" ;
            else if(sku == "com.zalnoro.sniper3d.softcurrencypack4") price = "$33.99" ;
            else if(sku == "com.zalnoro.sniper3d.softcurrencypack5") price = "$54.99" ;
            else if(sku == "com.zalnoro.sniper3d.softcurrencypack6") price = "$114.99" ;

            else if(sku == "com.zalnoro.sniper3d.hardcurrencypack1") price = "$5.49" ;
            else if(sku == "com.zalnoro.sniper3d.hardcurrencypack2") price = "$10.99" ;
            else if(sku == "com.zalnoro.sniper3d.hardcurrencypack3") price = "$22.99" ;
            else if(sku == "com.zalnoro.sniper3d.hardcurrencypack4") price = "$33.99" ;
            else if(sku == "com.zalnoro.sniper3d.hardcurrencypack5") price = "$54.99" ;
            else if(sku == "com.zalnoro.sniper3d.hardcurrencypack6") price = "$114.99" ;

            else if(sku == "com.zalnoro.sniper3d.starterpack") price = "$5.49" ;
            else if(sku == "com.zalnoro.sniper3d.midgamepack") price = "$10.99" ;
            else if(sku == "com.zalnoro.sniper3d.endgamepack") price = "$64.99" ;

            else if (sku == "com.zalnoro.sniper3d.hardcurrencypack7") price = "$15.99";
            else if (sku == "com.zalnoro.sniper3d.softcurrencypack7") price = "$15.99";
            //subscription
            else if (sku == "com.zalnoro.sniper3d.yearlysubscription5") price = "$64.99";
            else if (sku == "com.zalnoro.sniper3d.monthlysubscription5") price = "$12.99";
            else if (sku == "com.zalnoro.sniper3d.weeklysubscription5") price = "$4.99";

            return price;
        }

        public void Pay(string name) {
            if (name.Contains("com.zalnoro.sniper3d.softcurrencypack")) {
                int payid = int.Parse (name.Substring (name.Length - 1)) - 1;
                Pay (payid,name);
			} else if (name.Contains("com.zalnoro.sniper3d.hardcurrencypack")) {
                int payid = int.Parse (name.Substring (name.Length - 1)) + 6;
                Pay (payid,name);
			} else if (name == "com.zalnoro.sniper3d.starterpack") {
                Pay (14,name);
			} else if (name == "com.zalnoro.sniper3d.midgamepack") {
                Pay (15,name);
			} else if (name == "com.zalnoro.sniper3d.endgamepack") {
                Pay (16,name);
            } else if (name == "com.zalnoro.sniper3d.weeklysubscription5")
            {
                //17
                if (mAndroidPayClass == null)
                {
                    return;
                }
                Debug.Log("+++ offerCharge");
                mAndroidPayClass.CallStatic("offerCharge", 17, name);
            }
            else if (name == "com.zalnoro.sniper3d.monthlysubscription5")
			{ //18
				Pay( 18,name );
			}
            else if (name == "com.zalnoro.sniper3d.yearlysubscription5")
            {
                //19
                Pay(19, name);
            }
        }

      

        /** 点击广告*/
        public void OnClickAd(string name) {
        }
        /** 展示广告*/
        public void OnPressAd(string name) {
        }

        public void GoBackAd(string oname) {
        }

        public void Toast(string msg){
			Debug.Log("+++ Show Toast:" + msg);
			mAndroidAdClass.CallStatic ("showAlertDialog",msg);
		}

        public void ShowVideoRewardDlg(int gold){
            string msg = string.Format("Congratulations! Get a double rewards, Gold: {0}", gold);
            Toast(msg);
        }

        public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            isShowVideoIcon = true;
            mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
            if(imgName.Contains("Pop")) { AdVedioCallBack.Instance.StartIESetPopState(); }
        }

        public void HiddenVideoIcon()
        {
            isShowVideoIcon = false;
            AdVedioCallBack.Instance.StopIconDelayAfterVideo();
            mAndroidAdClass.CallStatic("hiddenVideoIcon");
        }

        public void ShowVideoIcon()
        {
            ShowVideoIcon("coins_Icon", "14", 65, 75, 239, 110, true);
            AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.upgradeVideoCallback);
        }

        public void ShowVideoIcon(IconType type)
        {
            switch(type)
            {
                case IconType.quintupleReward:
                    ShowVideoIcon("quintupleReward_Pop", "14", 50, 50, 721, 473, false);
                    break;
                case IconType.coins:
                    ShowVideoIcon("coins_Pop", "14", 50, 50, 721, 485, false);
                    AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_Coins);
                    break;
                case IconType.diamonds:
                    ShowVideoIcon("diamonds_Pop", "14", 50, 50, 721, 485, false);
                    AdVedioCallBack.Instance.SetCallback(AdVedioCallBack.Instance.VideoReward_Diamonds);
                    break;
                default:
                    break;
            }
        }

        public bool CheckInVideoIconArea()
        {
            if (!isShowVideoIcon) return false;
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
                float x = Input.GetTouch(0).position.x;
                float y = Input.GetTouch(0).position.y;
                var flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
                Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: "+flag);
                return flag;
            }
            return false;
        }

        public string DealText(string s)
        {
            if(s == "FREE DIAMONDS") s = "WATCH ADS FOR 10 DIAMONDS";
            else if (s == "WATCH VIDEO FOR") s = "";
            if(s.Contains("Double") && s.Contains("reward!")) s = "WATCH ADS FOR\nDouble Reward";
            return s;
        }

        private bool FirstComeInGame()
        {
            return false;
        }

        private bool havePassLevel3()
        {
            return true;
        }

        public void sethavePassLevel3()
        {
        }

        public void setNotFirstInExit()
        {
            Debug.Log("+++ Next Start Ads");
        }

        public void showFinishAd()
        {
            Debug.Log("+++ showFinishAd ");
        }
        private System.Collections.Generic.Stack<string> _names = new System.Collections.Generic.Stack<string>();

        public enum IconType
        {
            quintupleReward,
            coins,
            diamonds,
        }
}
