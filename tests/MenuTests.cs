/*
 * Runs the whole game through Play.Run with a script of waits, clicks, key presses, shows and a
 * quit, then checks the text that each show prints. Play.Shows splits the output so that index 1
 * holds the first show in the script.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Boot through the logo to the menu, and the menu's buttons.</summary>
public class MenuTests
{
    [Fact]
    public void BootShowsLogoThenMenuInSystemLanguage()
    {
        string output = Play.Run("wait 1s\nshow\nwait 3s\nshow\nwait 3s\nshow\nquit\n", "--lang French");
        string[] shows = Play.Shows(output);
        Assert.Contains("state: LogoState", shows[1]);
        Assert.Contains("shown: Second", shows[1]);
        Assert.Contains("state: MenuState", shows[2]);
        Assert.Contains("IDS_START: Jouer", shows[2]);
        Assert.Contains("Version: 1.1.0", shows[2]);
        string colour(string show) => Regex.Match(show, "menu colour: (.*)").Groups[1].Value;
        // Two menu shows three seconds apart must print different colours, so the menu colour
        // changes while the menu stays open.
        Assert.NotEqual(colour(shows[2]), colour(shows[3]));
    }

    [Fact]
    public void MenuButtonsToggleSoundRateBuyNoAdsAndRestore()
    {
        string output = Play.Run("wait 4s\nclick BtnSoundOn\nshow\nclick BtnSoundOff\nshow\nclick BtnRate\nclick BtnNoAds\nclick BtnIAP\nquit\n");
        string[] shows = Play.Shows(output);
        Assert.Contains("IDS_SOUND_OFF", shows[1]);
        Assert.Contains("(sound off)", shows[1]);
        Assert.Contains("IDS_SOUND_ON", shows[2]);
        Assert.DoesNotContain("(sound off)", shows[2]);
        Assert.Matches(@"\[OpenURL\] http", output);
        Assert.Matches(@"OnPurchaseFailed: FAIL\. Product: '[^']+', PurchaseFailureReason: PaymentDeclined", output);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform", output);
    }
}
