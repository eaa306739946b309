using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour {
	private Action<bool> callback;
	private Action callback1;
	private Action<string, DateTime> callback2;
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
                    if (callback2 != null)
                    {
                        DateTime dt = DateTime.UtcNow;
                        DateTime dt2 = dt;
                        if (infos[2] == "com.zalnoro.sniper3d.weeklysubscription5") {
                            dt2 = dt.AddDays(7);
                        } else if (infos[2] == "com.zalnoro.sniper3d.monthlysubscription5") {
                            dt2 = dt.AddMonths(1);
                        } else if (infos[2] == "com.zalnoro.sniper3d.yearlysubscription5") {
                            dt2 = dt.AddYears(1);
                        }
                        Debug.Log("+++ DateTime: " + dt2);
                        callback2(infos[2], dt2);
                    }
                }
                else
                {
                    if (callback1 != null)
                    {
                        callback1();
                        callback1 = null;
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
		callback1 = action;
		callback1();
	}

    public void SetCallback2(Action<string, DateTime> action)
    {
        callback2 = action;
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
