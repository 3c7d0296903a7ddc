/*
 * Drives the Test component's test_ methods against the shared "SDK" object, whose
 * SDKMethodCallBack raises events with the answers. The test subscribes one handler per answer and
 * points Debug.output at a StringWriter. It runs the calls with frames stepped after them. In
 * finally it restores the output, removes the handlers and destroys the component, so later tests
 * in the collection get neither the handlers nor the redirected log.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The Test component's SDK calls, answered by the Android stand-in on the "SDK" object.</summary>
[Collection("In-process game")]
public class TestComponentTests
{
    [Fact]
    public void PutsScoresQueriesTheThreeBoardsAndSignsIn()
    {
        SDKMethodCallBack sdk = World.Sdk;
        Test test = new GameObject("Test").AddComponent<Test>();
        var answers = new List<string>();
        bool? login = null;
        // login stays null if no sign-in answer arrives; Assert.True fails on null.
        SDKMethodCallBack.UserLoginHandler signedIn = r => login = r;
        SDKMethodCallBack.QueryForBoardWorldHandler world = r => answers.Add("world " + r);
        SDKMethodCallBack.QueryForBoardLocationHandler country = r => answers.Add("country " + r);
        SDKMethodCallBack.QueryForBoardFriendsHandler friends = r => answers.Add("friends " + r);
        sdk.UserLoginResult += signedIn;
        sdk.QueryForBoardWorldResult += world;
        sdk.QueryForBoardLocationResult += country;
        sdk.QueryForBoardFriendsResult += friends;
        TextWriter output = Debug.output;
        var log = new StringWriter();
        // The "[SDK]" lines land in this writer.
        Debug.output = log;
        try
        {
            test.test_05();
            World.Frames(2);
            // test_01 twice puts the scores 20 and then 21, which the log checks confirm; the
            // three board answers each carry the later score of 21.
            test.test_01();
            test.test_01();
            test.test_02();
            test.test_03();
            test.test_04();
            World.Frames(2);
        }
        finally
        {
            Debug.output = output;
            sdk.UserLoginResult -= signedIn;
            sdk.QueryForBoardWorldResult -= world;
            sdk.QueryForBoardLocationResult -= country;
            sdk.QueryForBoardFriendsResult -= friends;
            Object.Destroy(test.gameObject);
        }

        Assert.True(login);
        Assert.Contains("[SDK] PutLBoard 122999988, 20", log.ToString());
        Assert.Contains("[SDK] PutLBoard 122999988, 21", log.ToString());
        Assert.DoesNotContain("[Exception]", log.ToString());
        // The answers arrive in the order of test_02, test_03 and test_04: world, country,
        // friends.
        Assert.Equal(3, answers.Count);
        Assert.StartsWith("world ", answers[0]);
        Assert.StartsWith("country ", answers[1]);
        Assert.StartsWith("friends ", answers[2]);
        Assert.All(answers, a => Assert.Contains("\"score\":21", a));
    }
}
