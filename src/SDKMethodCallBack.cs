/*
 * Receives messages sent from native code and republishes them as C# events. The instance
 * registers itself in Awake. The native side calls its public methods with one string argument,
 * and each method converts that string and raises the matching event for subscribers such as
 * LeaderboardDataFill.
 */
using UnityEngine;

public class SDKMethodCallBack : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; a second instance would overwrite the first.
    /// </summary>
    public static SDKMethodCallBack Instance;


    void Awake()
    {
        Instance = this;
    }


    public delegate void UserLoginHandler(bool result);
    public event UserLoginHandler UserLoginResult;

    public delegate void QueryForBoardWorldHandler(string result);
    public event QueryForBoardWorldHandler QueryForBoardWorldResult;

    public delegate void QueryForBoardLocationHandler(string result);
    public event QueryForBoardLocationHandler QueryForBoardLocationResult;

    public delegate void QueryForBoardFriendsHandler(string result);
    public event QueryForBoardFriendsHandler QueryForBoardFriendsResult;

    public delegate void BuyConsumable_2Handler();
    public event BuyConsumable_2Handler BuyConsumable_2Succeed;

    public delegate void BuyConsumable_5Handler();
    public event BuyConsumable_5Handler BuyConsumable_5Succeed;

    public delegate void BuyConsumable_10Handler();
    public event BuyConsumable_10Handler BuyConsumable_10Succeed;

    public delegate void BuyConsumable_30Handler();
    public event BuyConsumable_30Handler BuyConsumable_30Succeed;

    public delegate void BuyConsumable_falseHandler();
    public event BuyConsumable_falseHandler BuyConsumable_false;

    public delegate void AdContentShowHandler();
    public event AdContentShowHandler AdContentShow;
    public delegate void AdContentDismissHandler();
    public event AdContentDismissHandler AdContentDismiss;
    public delegate void buyResultCallbackHandler(int count);
    public event buyResultCallbackHandler AdbuyResult;


    

    /// <summary>
    /// Raises the event without a subscriber check, so a handler must be attached before the native
    /// reply arrives; the buy callbacks below work the same way.
    /// </summary>
    public void GetQueryForBoardWorldResult(string result)
    {
        QueryForBoardWorldResult(result);
    }

    public void GetQueryForBoardLocationResult(string result)
    {
        QueryForBoardLocationResult(result);
    }

    public void GetQueryForBoardFriendsResult(string result)
    {
        QueryForBoardFriendsResult(result);
    }

    /// <summary>
    /// The string argument is not used; it only carries the message.
    /// </summary>
    public void BuyConsumable_2SucceedCallback(string empty)
    {
        BuyConsumable_2Succeed();
    }

    public void BuyConsumable_5SucceedCallback(string empty)
    {
        BuyConsumable_5Succeed();
    }
    public void BuyConsumable_10SucceedCallback(string empty)
    {
        BuyConsumable_10Succeed();
    }

    public void BuyConsumable_30SucceedCallback(string empty)
    {
        BuyConsumable_30Succeed();
    }

    public void BuyConsumable_falseCallback(string empty)
    {
        BuyConsumable_false();
    }


    /// <summary>
    /// Only the exact text "false" reports failure; any other string, including an empty one,
    /// counts as success.
    /// </summary>
    public void UserLoginResultCallBack(string result)
    {
        if (result == "false")
        {
            UserLoginResult(false);
        }
        else
        {
            UserLoginResult(true);
        }
    }


    /// <summary>
    /// The two ad events are checked for subscribers first, so they can fire with no one listening.
    /// </summary>
    public void AdContentShowCallBack(string empty)
    {
        if (AdContentShow != null)
        {
            AdContentShow();
        }
    }
    public void AdContentDismissCallBack(string empty)
    {
        if(AdContentDismiss != null)
            AdContentDismiss();
    }

    public void AdbuyResultCallBack(string count)
    {
        // The count arrives as text and must parse as an int: "3" raises AdbuyResult with 3, and
        // non-numeric text makes int.Parse throw.
        AdbuyResult(int.Parse(count));
    }
}
