/*
 * Bridges C# calls into methods of the current Android activity. A lazily created singleton
 * exposes one wrapper per native feature, and each wrapper names a Java method and forwards its
 * arguments through UnityPlayer.currentActivity. Leaderboard queries return the Java method's
 * string and the ad checks return its boolean; the other calls return nothing, and other results
 * reach C# through SDKMethodCallBack.
 */
using UnityEngine;

public class SDKInsertMethod
{

    /// <summary>
    /// Created on the first access of Instance; the private constructor keeps other code from
    /// creating more instances.
    /// </summary>
    private static SDKInsertMethod instance;

    private SDKInsertMethod() { }

    public static SDKInsertMethod Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SDKInsertMethod();
            }
            return instance;
        }
    }


    public void ShowLogin()
    {
        UseAndroidMethod("ShowLogin");
    }

    public void StartPay(string productId)
    {
        UseAndroidMethod("StartPay", productId);
    }

    public void ConnectSocialFacebook()
    {
        UseAndroidMethod("ConnectSocialFacebook");
    }

    public void LoadConnectSocialFacebookName()
    {
        UseAndroidMethod("LoadConnectSocialFacebookName");
    }

    public void FaceBookShare()
    {
        UseAndroidMethod("FaceBookShare");
    }

    public void DoAppInvites(string setupPath, string previewImagePath)
    {
        UseAndroidMethod("DoAppInvites", setupPath, previewImagePath);
    }

    /// <summary>
    /// 上传排行榜数据
    /// </summary>
    public void PutLBoard(string bid, int score)
    {
        // The score is passed as a boxed int, so the Java method needs a matching int parameter
        // for the call to resolve.
        UseAndroidMethod("PutLBoard", bid, score);
    }

    /// <summary>
    /// 查询世界全榜
    /// </summary>
    public string QueryForBoardWorld(string bid, Lboard_type lboard_type)
    {
        // The enum is passed as its int value, so the Java side receives a number, not a name.
        return UseAndroidMethodGetStringResult("QueryForBoardWorld", bid, (int)lboard_type);
    }

    /// <summary>
    /// Same query with an extra time_index argument, which must match a three-parameter method on
    /// the Java side.
    /// </summary>
    public string QueryForBoardWorld(string bid, Lboard_type lboard_type, int time_index)
    {
        return UseAndroidMethodGetStringResult("QueryForBoardWorld", bid, (int)lboard_type, time_index);
    }

    /// <summary>
    /// 查询国家全榜
    /// </summary>
    public string QueryForBoardLocation(string bid, Lboard_type lboard_type)
    {
        return UseAndroidMethodGetStringResult("QueryForBoardLocation", bid, (int)lboard_type);
    }

    public string QueryForBoardLocation(string bid, Lboard_type lboard_type, int time_index)
    {
        return UseAndroidMethodGetStringResult("QueryForBoardLocation", bid, (int)lboard_type, time_index);
    }

    /// <summary>
    /// 查询好友榜
    /// </summary>
    public string QueryForBoardFriends(string bid, Lboard_type lboard_type)
    {
        return UseAndroidMethodGetStringResult("QueryForBoardFriends", bid, (int)lboard_type);
    }

    public string QueryForBoardFriends(string bid, Lboard_type lboard_type, int time_index)
    {
        return UseAndroidMethodGetStringResult("QueryForBoardFriends", bid, (int)lboard_type, time_index);
    }

    /// <summary>
    /// 广告
    /// </summary>
    public bool IsAdBuyEnabled()
    {
        return UseAndroidMethodGetBoolResult("IsAdBuyEnabled");
    }

    public bool StartAdBuy()
    {
        return UseAndroidMethodGetBoolResult("StartAdBuy");
    }

    public void StartAdmob()
    {
        UseAndroidMethod("StartAdmob");
    }

    public void StartInterstitial()
    {
        UseAndroidMethod("StartInterstitial");
    }

    public void MoreApp()
    {
        UseAndroidMethod("MoreApp");
    }

    public void MyMoreApp()
    {
        UseAndroidMethod("MyMoreApp");
    }


    /// <summary>
    /// Handles calls that have no arguments; a call such as UseAndroidMethod("ShowLogin") binds
    /// here rather than to the params overload, because C# prefers the non-expanded form.
    /// </summary>
    void UseAndroidMethod(string methodName)
    {
        // Each call looks up the activity again and disposes both Java references on exit, so no
        // JNI handles are held between calls.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(methodName);
            }
        }
    }

    /// <summary>
    /// Forwards the argument array to the Java call as its parameters, in order.
    /// </summary>
    void UseAndroidMethod(string methodName, params object[] objs)
    {

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(methodName, objs);
            }
        }
    }

    /// <summary>
    /// Returns the Java method's string result, using the same activity lookup and disposal as
    /// above.
    /// </summary>
    string UseAndroidMethodGetStringResult(string methodName, params object[] objs)
    {
        string result = null;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                result = jo.Call<string>(methodName, objs);
            }
        }
        return result;
    }

    /// <summary>
    /// Boolean counterpart of the string version, used by the ad checks.
    /// </summary>
    bool UseAndroidMethodGetBoolResult(string methodName, params object[] objs)
    {
        bool result = false;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                result = jo.Call<bool>(methodName, objs);
            }
        }
        return result;
    }
}
