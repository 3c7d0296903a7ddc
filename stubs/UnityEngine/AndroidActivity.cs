// Stand-in for the game's Android activity (its native SDK), reached through
// AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity. It answers as the SDK
// would, by sending messages to the "SDK" object on a later frame: sign-in signs a local player
// in; the leaderboard keeps the player's best score per board; billing answers unpaid unless a
// test's own call set AnswerPaid; an ad is always ready and StartAdBuy shows it. Other calls do
// nothing.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public static class AndroidActivity
    {
        /// <summary>Test only: billing answers paid instead of unpaid.</summary>
        public static bool AnswerPaid;
        public static bool signedIn;
        public static readonly Dictionary<string, int> bestScores = new Dictionary<string, int>();
        const string PlayerName = "Local Player";

        internal static object Call(string method, object[] args)
        {
            Debug.output.WriteLine("[SDK] " + method + (args != null && args.Length > 0 ? " " + string.Join(", ", args) : ""));
            switch (method)
            {
                case "ShowLogin":
                    signedIn = true;
                    Send("UserLoginResultCallBack", "true");
                    return null;
                case "PutLBoard":
                    {
                        string bid = (string)args[0];
                        int score = Convert.ToInt32(args[1]);
                        int best;
                        if (!bestScores.TryGetValue(bid, out best) || score > best) bestScores[bid] = score;
                        return null;
                    }
                case "QueryForBoardWorld":
                case "QueryForBoardLocation":
                case "QueryForBoardFriends":
                    if (signedIn) Send("Get" + method + "Result", BoardJson((string)args[0]));
                    return null;
                case "StartPay":
                    if (!AnswerPaid) Send("BuyConsumable_falseCallback", "");
                    else
                    {
                        string id = (string)args[0];
                        int units = int.Parse(id.Substring(id.LastIndexOf('.') + 1)) / 100;
                        Send("BuyConsumable_" + units + "SucceedCallback", "");
                    }
                    return null;
                case "IsAdBuyEnabled":
                    return true;
                case "StartAdBuy":
                    Send("AdContentShowCallBack", "");
                    Engine.NextFrame(() => Send("AdContentDismissCallBack", ""));
                    return true;
                default:
                    return null;
            }
        }

        static void Send(string message, string arg)
        {
            Engine.NextFrame(() =>
            {
                GameObject sdk = GameObject.Find("SDK");
                if (sdk != null) sdk.SendMessage(message, arg);
            });
        }

        /// <summary>The board as the SDK's JSON: the player's own row and the ranked rows.</summary>
        static string BoardJson(string bid)
        {
            var rows = new List<Dictionary<string, object>>();
            int best;
            if (bestScores.TryGetValue(bid, out best))
                rows.Add(new Dictionary<string, object> {
                    { "location", Application.systemLanguage.ToString() }, { "appid", bid }, { "bid", bid },
                    { "displayName", PlayerName }, { "numId", 1 }, { "score", best }, { "unid", 1 } });
            var mine = rows.Count > 0 ? rows[0] : new Dictionary<string, object> {
                { "displayName", PlayerName }, { "numId", 0 }, { "score", 0 } };
            return JsonSerializer.Serialize(new Dictionary<string, object> { { "myValue", mine }, { "otherValues", rows } });
        }
    }
}
