/*
 * Shows a leaderboard panel from a JSON payload that the native SDK delivers. Enabling the panel
 * asks SDKInsertMethod for the location board, and the reply comes back later through a
 * SDKMethodCallBack event; all three board handlers pass their string to FillData. FillData clears
 * the scroll list, writes the player's own row and the three fixed podium rows found by child
 * name, then instantiates a prefab row for each further entry and grows the scroll content height.
 * InitMenu must run before any reply arrives, since it subscribes to the events and caches the
 * content transform and its starting size.
 */
using UnityEngine;
using UnityEngine.UI;
using JsonFx.Json;
using System.Collections.Generic;

public class LeaderboardDataFill : Panel {

    Transform content;
    public bool isTest = false;
    Vector2 originSize;

    Vector2 resetSize, filledSize;

	/// <summary>
	/// Resources path of the prefab that is instantiated for every entry from the fourth onward.
	/// </summary>
	string itemPath = "Prefab/UI/Panel/OrderItem";

    /// <summary>
    /// Height added to the scroll content for each entry from the seventh onward; earlier rows fit
    /// in the content's starting size.
    /// </summary>
    public float deltaHeight = 90;
    /// <summary>
    /// Sample payload in the shape OrderBean expects, which InitMenu renders when isTest is set.
    /// </summary>
    string testData = "{\"myValue\":{\"location\":\"日本\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Alex Demo\",\"numId\":3,\"score\":999,\"unid\":5531585},\"otherValues\":[{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Sam Sample\",\"numId\":1,\"score\":1144,\"unid\":5531580},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Alex Demo\",\"numId\":2,\"score\":1111,\"unid\":5531577},{\"location\":\"日本\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Alex Demo\",\"numId\":3,\"score\":999,\"unid\":5531585},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Chris Test\",\"numId\":4,\"score\":887,\"unid\":5531572},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Alex Demo\",\"numId\":5,\"score\":858,\"unid\":5531573},{\"location\":\"美国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Robin Example\",\"numId\":6,\"score\":488,\"unid\":11838},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Alex Demo\",\"numId\":7,\"score\":388,\"unid\":5531574},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Taylor Mock\",\"numId\":8,\"score\":355,\"unid\":5531583},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Jordan Placeholder\",\"numId\":9,\"score\":188,\"unid\":5531575},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Alex Demo\",\"numId\":10,\"score\":123,\"unid\":5531576},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Alex Demo\",\"numId\":11,\"score\":88,\"unid\":5531571},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Casey Dummy\",\"numId\":12,\"score\":55,\"unid\":5531584},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Morgan Fake\",\"numId\":13,\"score\":33,\"unid\":5531581},{\"location\":\"中国\",\"appid\":\"123\",\"bid\":\"123\",\"displayName\":\"Alex Demo\",\"numId\":14,\"score\":11,\"unid\":5531582}]}";
    bool IsFirstLogin = true;

    protected override void InitMenu()
    {
        base.InitMenu();
        // These subscriptions read SDKMethodCallBack.Instance, which is set in that object's
        // Awake, so it must have woken before this panel initializes.
        SDKMethodCallBack.Instance.QueryForBoardWorldResult += QueryForBoardWorld;
        SDKMethodCallBack.Instance.QueryForBoardLocationResult += QueryForBoardLocation;
        SDKMethodCallBack.Instance.QueryForBoardFriendsResult += QueryForBoardFriends;

        content = transform.Find("4To50/Scroll View/Viewport/Content");
        // Saved once so that each FillData can shrink the content back before growing it for the
        // new entry count.
        originSize = content.GetComponent<RectTransform>().sizeDelta;
        if (isTest)
        {
            FillData(testData);
        }
    }
    static bool hasLogin = false;
    void OnEnable()
    {
        // Sends a native query each time the panel is enabled; the returned string is discarded,
        // because the data arrives through QueryForBoardLocation.
        GetCountry();
    }

    public void GoBack()
    {
        // lastPanel comes from the Panel base and must be set, or this line throws before the
        // panel hides.
        lastPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void GetGlobal()
    {
        SDKInsertMethod.Instance.QueryForBoardWorld("123", Lboard_type.全榜);
    }

    public void GetCountry()
    {
        SDKInsertMethod.Instance.QueryForBoardLocation("123", Lboard_type.全榜);
    }

    public void GetFriends()
    {
        SDKInsertMethod.Instance.QueryForBoardFriends("123", Lboard_type.全榜);

    }

    void QueryForBoardWorld(string result)
    {
        FillData(result);
    }

    void QueryForBoardLocation(string result)
    {
        FillData(result);
    }

    void QueryForBoardFriends(string result)
    {
        FillData(result);
    }

    void FillData(string result)
    {
        // Children are copied into a list before they are destroyed, so the destroy loop works on
        // a fixed set.
        List<Transform> list = new List<Transform>();

        for (int i = 0; i < content.childCount; i++)
        {
            list.Add(content.GetChild(i));
        }
        foreach (var item in list)
        {
            Destroy(item.gameObject);
        }
        // Restores the starting height so the growth below counts only this payload's rows.
        content.GetComponent<RectTransform>().sizeDelta = originSize;
        resetSize = content.GetComponent<RectTransform>().sizeDelta;

        // Field names in Bean and OrderBean must match the JSON keys for the values to bind.
        OrderBean bean = JsonReader.Deserialize<OrderBean>(result);
        List<Bean> otherValues = bean.otherValues;
        Bean myValue = bean.myValue;

        // The myRank texts come back cleared and in Rank, PlayerName, Score order, and the indexes
        // below depend on that order.
        List<Text> texts = getItemTexts("myRank");

        texts[0].text = myValue.numId + ".";
        texts[1].text = myValue.displayName;
        texts[2].text = myValue.score.ToString();

        // Podium rows are cleared first, so a payload with fewer than three entries leaves no
        // stale names.
        ResetData("1st");
        ResetData("2nd");
        ResetData("3rd");

        for (int i = 0; i < otherValues.Count; i++)
        {
            // Stops after index 50, so at most 51 entries are shown; returning here, or on a null
            // entry, also skips the filledSize assignment at the end.
            if (i > 50)
            {
                return;
            }
            if (otherValues[i] == null)
            {
                return;
            }

            if (i == 0)
            {
                getItemTexts("1st", otherValues[0]);
            }

            if (i == 1)
            {
                getItemTexts("2nd", otherValues[1]);
            }

            if (i == 2)
            {
                getItemTexts("3rd", otherValues[2]);
            }

            // Worked example: the 14-entry test payload has indices 3 to 13, which gives 11 prefab
            // rows, and indices 6 to 13 add eight steps of 90, raising the height by 720.
            if (i > 2)
            {
                GameObject row = Instantiate(Resources.Load(itemPath), Vector3.zero, Quaternion.identity) as GameObject;
                // SetParent keeps the world transform by default, which can change the local
                // scale, so the scale is reset to one afterwards.
                row.transform.SetParent(content);
                row.transform.localScale = Vector3.one;
                getItemTexts(row.transform, otherValues[i]);
                if (i > 5)
                {
                    Vector2 v = content.GetComponent<RectTransform>().sizeDelta;
                    v.y += deltaHeight;
                    content.GetComponent<RectTransform>().sizeDelta = v;
                }
            }
        }
        filledSize = content.GetComponent<RectTransform>().sizeDelta;
    }
    /// <summary>
    /// Finds the named direct child of the panel, collects its Rank, PlayerName and Score texts,
    /// and blanks each one before returning them.
    /// </summary>
    List<Text> getItemTexts(string name)
    {
        List<Text> list = new List<Text>();
        Transform myRank = transform.FindChild(name);
        list.Add(myRank.FindChild("Rank").GetComponent<Text>());
        list.Add(myRank.FindChild("PlayerName").GetComponent<Text>());
        list.Add(myRank.FindChild("Score").GetComponent<Text>());
        for (int i = 0; i < list.Count; i++)
        {
            list[i].text = string.Empty;
        }

        return list;
    }

    /// <summary>
    /// Fills a named podium row straight from a Bean; the rank is numId followed by a dot, so 3
    /// becomes "3.".
    /// </summary>
    void getItemTexts(string name, Bean bean)
    {
        Transform entry = transform.FindChild(name);
        entry.FindChild("Rank").GetComponent<Text>().text = bean.numId + ".";
        entry.FindChild("PlayerName").GetComponent<Text>().text = bean.displayName;
        entry.FindChild("Score").GetComponent<Text>().text = bean.score.ToString();
    }
    /// <summary>
    /// Applies the same fill to an instantiated prefab row, given by its transform.
    /// </summary>
    void getItemTexts(Transform row, Bean bean)
    {
        row.FindChild("Rank").GetComponent<Text>().text = bean.numId + ".";
        row.FindChild("PlayerName").GetComponent<Text>().text = bean.displayName;
        row.FindChild("Score").GetComponent<Text>().text = bean.score.ToString();
    }

    /// <summary>
    /// Blanks the three texts of a named row; FillData calls it on the podium rows before refilling
    /// them.
    /// </summary>
    void ResetData(string name)
    {
        Transform entry = transform.FindChild(name);
        entry.FindChild("Rank").GetComponent<Text>().text = string.Empty;
        entry.FindChild("PlayerName").GetComponent<Text>().text = string.Empty;
        entry.FindChild("Score").GetComponent<Text>().text = string.Empty;
    }
}

/// <summary>
/// One leaderboard entry as sent in the JSON; FillData reads only numId, displayName and score.
/// </summary>
public class Bean
{
    public string location;
    public string appid;
    public string bid;
    public string displayName;
    public int numId;
    public int score;
    public int unid;
}

/// <summary>
/// Top-level payload: myValue fills the myRank row, and otherValues is the ordered list drawn as
/// podium and scroll rows.
/// </summary>
public class OrderBean
{
    public Bean myValue;
    public List<Bean> otherValues;
}
