/*
 * Provides UI hooks that each send one SDK call with a fixed bid, for trying the native bridge by
 * hand.
 */
using UnityEngine;

public class Test : MonoBehaviour
{

    string sdkResult;
    int count = 20;

    public void test_01()
    {
        // The post-increment submits 20 first, then one more on each later call.
        SDKInsertMethod.Instance.PutLBoard("122999988", count++);
    }

    public void test_02()
    {
        // The returned string is discarded; the result arrives through SDKMethodCallBack.
        SDKInsertMethod.Instance.QueryForBoardWorld("122999988", Lboard_type.全榜);
    }

    public void test_03()
    {
        SDKInsertMethod.Instance.QueryForBoardLocation("122999988", Lboard_type.全榜);
    }

    public void test_04()
    {
        SDKInsertMethod.Instance.QueryForBoardFriends("122999988", Lboard_type.全榜);
    }

    public void test_05()
    {
        SDKInsertMethod.Instance.ShowLogin();
    }

    void OnGUI()
    {
        GUILayout.Label(sdkResult);
    }

}
