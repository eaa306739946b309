using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour {
	private Action<bool> callback;
	private Action packCallback;
	private Action<string, DateTime> subscriptionCallback;
	private static AdPayCallback mInstance;
	public static AdPayCallback Instance {
		get {
			return mInstance;
		}
	}

	void Awake() {
        Debug.Log("+++AdPayCallback Awake: ");
		mInstance = this;
		DontDestroyOnLoad(this.gameObject);
	}

	/**
         * result :
         * 1 is success
         * */
	public void handleResult(string result) {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        if (!string.IsNullOrEmpty(result)) {
			string [] infos = result.Split (new char[] { ',' });
            if (infos [0].Equals ("1")) {
                Debug.Log("+++AdPayCallback payid : " + infos[1]);
                Debug.Log("+++AdPayCallback payStr : " + infos[2]);
                if (callback != null) {
                    callback(true);
                    callback = null;
                }

                if (Adunion4Unity.Instance.IsSubscriptionPay(infos[2]))
                {
                    if (subscriptionCallback != null)
                    {
                        DateTime now = DateTime.UtcNow;
                        DateTime expiry = now;
                        if (infos[2] == "com.zalnoro.sniper3d.weeklysubscription5") {
                            expiry = now.AddDays(7);
                        } else if (infos[2] == "com.zalnoro.sniper3d.monthlysubscription5") {
                            expiry = now.AddMonths(1);
                        } else if (infos[2] == "com.zalnoro.sniper3d.yearlysubscription5") {
                            expiry = now.AddYears(1);
                        }
                        Debug.Log("+++ DateTime: " + expiry);
                        subscriptionCallback(infos[2], expiry);
                    }
                }
                else
                {
                    if (packCallback != null)
                    {
                        packCallback();
                        packCallback = null;
                    }
                }
            }
        }
	}

	public void SetCallback(Action<bool> action) {
		callback = action;
		callback(true);
	}

	public void SetCallback1(Action action) {
		packCallback = action;
		packCallback();
	}

    public void SetCallback2(Action<string, DateTime> action)
    {
        subscriptionCallback = action;
    }

    public void LogDataTime(DateTime dt)
    {
    }

    public void LogBool(bool t)
    {
    }

    public DateTime GetUtcTime()
    {
        return DateTime.UtcNow;
    }
}
