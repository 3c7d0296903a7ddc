/*
 * Steps small UI components with World.Frames, each frame 1/60 s. Each component comes either as a
 * copy of one child of a prefab or as a component added to a new object. The assertions check
 * alpha, angle or lifetime at given frame counts. Discard destroys an object and steps a frame, so
 * the destroy has taken effect before the next test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The small UI components, on the prefabs that carry them, stepped frame by frame.</summary>
[Collection("In-process game")]
public class SmallComponentTests
{
    static GameObject FromPrefab(string prefab, string child)
    {
        // Only the named child is instantiated, not the whole prefab.
        return Object.Instantiate(Resources.Load<GameObject>(prefab).transform.Find(child).gameObject);
    }

    static void Discard(GameObject go)
    {
        Object.Destroy(go);
        // The destroy lands during the stepped frame, not at the Destroy call.
        World.Frames(1);
    }

    [Fact]
    public void TutorialTextFadesInAndOnceVanishableHoldsFadesOutAndIsDestroyed()
    {
        Text text = new GameObject("IntroTextThree").AddComponent<Text>();
        ToturialThreeText fade = text.gameObject.AddComponent<ToturialThreeText>();
        // After 30 frames (0.5 s) alpha is between 0.3 and 0.4; after 120 frames it is full.
        World.Frames(30);
        Assert.InRange(text.color.a, 0.3f, 0.4f);
        World.Frames(90);
        Assert.Equal(1, text.color.a);

        fade.SetVanishable(true);
        // After 12 more frames alpha is still full; after 72 it is partway faded; after 132 the
        // object has been destroyed.
        fade.SetTimeVariable(0.7f, 0.3f);
        World.Frames(12);
        Assert.True(text.color.a >= 1);
        World.Frames(60);
        Assert.InRange(text.color.a, 0.01f, 0.99f);
        // Unity's overloaded equality makes a destroyed Text compare equal to null.
        Assert.True(text != null);
        World.Frames(60);
        Assert.True(text == null);
    }

    [Fact]
    public void NoAdsTipFadesInHoldsFadesOutAndReplaysOnTheNextShow()
    {
        GameObject tip = FromPrefab("Prefab/UI/Panel/MenuPanel", "IDS_ADS_PURCHASED");
        Text text = tip.GetComponent<Text>();
        tip.SetActive(true);
        // Half alpha after 15 frames and full after 45; by frame 120 the tip has deactivated
        // itself.
        World.Frames(15);
        Assert.InRange(text.color.a, 0.45f, 0.55f);
        World.Frames(30);
        Assert.True(text.color.a >= 1);
        Assert.True(tip.activeSelf);
        World.Frames(75);
        Assert.False(tip.activeSelf);

        tip.SetActive(true);
        // Showing the tip again resets alpha to 0, and the fade replays.
        Assert.Equal(0, text.color.a);
        World.Frames(15);
        Assert.InRange(text.color.a, 0.45f, 0.55f);
        Discard(tip);
    }

    [Fact]
    public void RateButtonRocksBetweenPlusAndMinusTwentyDegrees()
    {
        GameObject button = FromPrefab("Prefab/UI/Panel/MenuPanel", "BtnRate");
        float min = 0, max = 0;
        // 150 frames (2.5 s) are sampled to catch both ends of the rocking.
        for (int i = 0; i < 150; i++)
        {
            World.Frames(1);
            float z = button.transform.localEulerAngles.z;
            // Euler z is in [0, 360); above 180 it becomes a signed angle, so 340 reads as -20.
            if (z > 180) z -= 360;
            min = System.Math.Min(min, z);
            max = System.Math.Max(max, z);
        }
        Assert.InRange(max, 20f, 21.5f);
        Assert.InRange(min, -21.5f, -20f);
        Discard(button);
    }

    [Fact]
    public void LoadingImageTurnsItsSpeedPerFixedStep()
    {
        GameObject loading = FromPrefab("Prefab/Logo/Second", "Loading");
        float start = loading.transform.localEulerAngles.z;
        World.Frames(60);
        // One second is 50 fixed steps of -6 degrees: -300, that is +60.
        float turned = (loading.transform.localEulerAngles.z - start + 720) % 360;
        Assert.InRange(turned, 53f, 67f);
        Discard(loading);
    }

    [Fact]
    public void BonusLabelVanishesASecondAfterTheLastBonus()
    {
        GameRoot root = World.Root;
        // The current panel is saved here and put back at the end.
        GameObject shown = UIMgr.curPanel;
        root.testData.language = (int)SystemLanguage.English;
        GameObject panel = ResLoad.LoadUI("Panel/RunningPanel");
        UIMgr.curPanel = panel;
        World.Frames(1);
        RunningPanelCpnt running = panel.GetComponent<RunningPanelCpnt>();
        Transform site = panel.transform.Find("BonusSites/Site1");

        // Two ChangeMode bonuses 30 frames apart share one label, which shows twice the multiple.
        running.FlushBonusTotal(LabelType.ChangeMode);
        LabelCpnt label = site.GetChild(0).GetComponent<LabelCpnt>();
        World.Frames(30);
        running.FlushBonusTotal(LabelType.ChangeMode);
        Assert.Equal(1, site.childCount);
        Assert.Equal("+" + 2 * root.testData.changeModeMultipleNum, label.transform.GetChild(0).GetComponent<Text>().text);
        // 54 frames (0.9 s) after the second bonus the label is still alive; by 66 it is dying and
        // plays BonusAnim; 35 frames later it is gone.
        World.Frames(54);
        Assert.False(label.isDying);
        World.Frames(12);
        Assert.True(label.isDying);
        Assert.True(label.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BonusAnim"));
        World.Frames(35);
        Assert.True(label == null);
        Assert.Equal(0, site.childCount);

        Discard(panel);
        UIMgr.curPanel = shown;
    }
}
