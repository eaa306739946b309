using UnityEngine;
using System;
using System.Collections;

public class AdVedioCallBack : MonoBehaviour {
    private float normalDelay = 0.2f;
    private float overDelay = 0.2f;
    private float IconDelay = 0.1f;
    private float IconDelayAfterVideo = 2.1f;
	private Action<bool> callback;
	private static AdVedioCallBack mInstance;
	public static AdVedioCallBack Instance {
		get {
			return mInstance;
		}
	}

	void Awake() {
        Debug.Log("+++AdVedioCallBack Awake: ");
		mInstance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	public void handleResult(string result) {
        Debug.Log("+++AdVedioCallBack handleResult: " + result + " callback Name== " + (callback != null ? callback.Method.Name : "null"));
        if (callback != null && callback.Method.Name == "upgradeVideoCallback") // just for video r 14
            videoIconHandle();
        if (!string.IsNullOrEmpty(result)) {
			int code = int.Parse (result);
            if (code == 1) {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback(true);
                    callback = null;
                }
            }
		}
	}

	public void SetCallback(Action<bool> action) {
		callback = action;
		callback(true);
	}

    IEnumerator delayNormal(string index)
    {
        Debug.Log("+++ Ready To Show Nomal Delay");
        yield return new WaitForSeconds(normalDelay);
        Adunion4Unity.Instance.FullScreenAndroid(index);
    }

    IEnumerator delayOver()
    {
        Debug.Log("+++ Ready To Show Over Delay");
        yield return new WaitForSeconds(overDelay);
        Adunion4Unity.Instance.FullScreenAndroid("12");
    }

    IEnumerator delayVideoIcon()
    {
        Debug.Log("+++ Ready To Show VideoIcon Delay");
        yield return new WaitForSeconds(IconDelay);
        Adunion4Unity.Instance.ShowVideoIcon();
    }

    public void showIconDelay()
    {
        StartCoroutine("delayVideoIcon");
    }

    IEnumerator delayVideoIconAfterVideo()
    {
        Debug.Log("+++ Ready To Show VideoIcon Delay AfterVideo");
        yield return new WaitForSeconds(IconDelayAfterVideo);
        Adunion4Unity.Instance.ShowVideoIcon();
    }

    public void showIconDelayAfterVideo()
    {
        StartCoroutine("delayVideoIconAfterVideo");
    }

    public void StopIconDelayAfterVideo()
    {
        StopCoroutine("delayVideoIconAfterVideo");
    }
   
    public void showDelayFull(string index)
    {
        StartCoroutine("delayNormal",index);
    }

    public void showDelayOver()
    {
        StartCoroutine("delayOver");
    }

    void Update()
    {
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.ShowVideoAd("14");
        }
        if(Input.touchCount > 0 && Adunion4Unity.Instance.isShowPop) {
            if (!Adunion4Unity.Instance.CheckInVideoIconArea())//收到点击（非图标点击）隐藏提示标
            {
                Adunion4Unity.Instance.isShowPop = false;
                Adunion4Unity.Instance.HiddenVideoIcon();
            }
        }
    }

    public void videoIconHandle() {
        StopCoroutine("delayVideoIconAfterVideo");
        Adunion4Unity.Instance.ShowVideoIcon();
    }

    /****************** callback  *************************/
    public void upgradeVideoCallback(bool fake)
    {
        long reward = 2500;
        App.User.SoftCurrency += reward;
        App.SaveGame();
        string s = "Congratulations!Get coinX" + reward + ".";
        Adunion4Unity.Instance.Toast(s);
    }

    public void VideoReward_Coins(bool fake)
    {
        long reward = 2500;
        App.User.SoftCurrency += reward;
        App.SaveGame();
        string s = "Congratulations!Get coinX" + reward + ".";
        Adunion4Unity.Instance.Toast(s);
    }
    public void VideoReward_Diamonds(bool fake)
    {
        int reward = 10;
        App.User.HardCurrency += reward;
        App.SaveGame();
        string s = "Congratulations!Get diamondX" + reward + ".";
        Adunion4Unity.Instance.Toast(s);
    }

    public void canclePauseAd()
    {
        Debug.Log("+++ CanclePauseAd");
        StopCoroutine("showPauseAd");
    }

    public void ExecutePauseAd()
    {
        StartCoroutine("showPauseAd");
    }

    IEnumerator showPauseAd()
    {
        Debug.Log("+++ Start Pause Counter");
        yield return new WaitForSecondsRealtime(5f);
        Adunion4Unity.Instance.FullScreenAndroid("11");
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            Debug.Log("+++ OnApplicationFocus.NotFocus");
            Adunion4Unity.Instance.HiddenVideoIcon();
        }
        else {
            Debug.Log("+++ OnApplicationFocus.ReFocus");
            if (Adunion4Unity.Instance.isInUpgradeMenu)
            {
                if (callback != null && callback.Method.Name == "upgradeVideoCallback")
                {
                    showIconDelayAfterVideo();
                }
            }            
        }
    }

    IEnumerator SetPopState()
    {
        yield return 0.2f;// wait for disable Icon and then allow Set VideoPop flag state.
        Adunion4Unity.Instance.isShowPop = true;
    }

    public void StartIESetPopState()
    {
        StartCoroutine("SetPopState");
    }
}
