/*
 * Checks the Menu after a start from a registered save: header and footer values, page switching
 * from the footer bands, tips shown on first visits, the stamina countdown, rewards the server
 * queues, the System page's links and sound options, saving on quit and the touch effect. Footer
 * bands are tapped by coordinate: x 50 is Status, 160 Quest, 370 Friend and 590 System. Logs in
 * Err and the save are read after Stop, and the sound test starts once more to see its options
 * applied.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuStartShowsHeaderFooterNoticesAndTheStatusPageWithItsTip()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        user.notices.Add(3);
        user.freeGachaUsed = true;
        play.Menu();
        // A fresh player's header: level padded to two digits, coins to seven, clovers to six, no
        // experience and full vit of 10.
        Assert.Equal("01", play.Label("Label-Lv"));
        Assert.Equal("Hero", play.Label("Sprite-Header/Label-Name"));
        Assert.Equal("0000000", play.Label("Label-Coin"));
        Assert.Equal("000000", play.Label("Label-Clover"));
        Assert.Equal("00", play.Label("Label-ExpPercent"));
        Assert.Equal("10/10", play.Label("Label-Vit"));
        Assert.Contains("slider=1", play.Do("show Slider-Vit")[1]);
        Assert.NotNull(play.Label("FooterMessage/FooterInfoText"));
        // Notice 3 on the server lights footer mark 3.
        Assert.Contains("Panel-Menu/CommonParts/Sprite-Footer/NoticeMark_3", play.Do("show Sprite-Footer"));
        Assert.Equal("Status", play.Label("TipsLayer/Sprite-TipsPopup/Label-Title"));
        Assert.Contains("Panel-Menu/Status/Sprite-DispEquip/Label-Wep label=\"Wooden Sword\"", play.Do("show Status"));
        play.Stop();
        Assert.Contains("play bgm_03", play.Err);
        // freeGachaUsed on the server is copied into the common save.
        Assert.Contains("\"gacha\":true", play.Saved()["common"]);
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void TheStaminaCountdownAddsAVitEveryFiveMinutes()
    {
        using var play = new Play();
        // This run is not registered: a test hook sets a status with vit 5 and saves it.
        play.Run("send CharacterDataStatus TestSetCharaStatus", "send GameDataManageController SaveAllData");
        play.Menu();
        Assert.Equal("05/10", play.Label("Label-Vit"));
        // Less than ten seconds remain until the next vit.
        Assert.StartsWith("00:0", play.Label("Label-RemainTime"));
        // Eleven real seconds cover that remainder; the short game wait then lets the label
        // update.
        Thread.Sleep(11000);
        play.Do("wait 1.1");
        Assert.Equal("06/10", play.Label("Label-Vit"));
        play.Stop();
    }

    [Fact]
    public void AFooterBandOrAStatusButtonSwitchesThePageOnceAndItsTipShowsOnce()
    {
        using var play = new Play();
        play.Registered();
        play.Menu();
        // The Quest tap only 0.2 seconds after the System tap does not switch the page, as the
        // screen log below confirms.
        play.Do("tap 590 50", "wait 0.2", "tap 160 50", "wait 2.2");
        string[] shown = play.Do("show Panel-Menu");
        Assert.Contains("Panel-Menu/System/SystemTopObj", shown);
        Assert.DoesNotContain("Panel-Menu/Status", shown);
        Assert.DoesNotContain("Panel-Menu/Quest", shown);
        Assert.Equal("System", play.Label("TipsLayer/Sprite-TipsPopup/Label-Title"));
        play.Do("tap 50 50", "wait 2.2", "click Button-ItemSet", "wait 2.2");
        Assert.Contains("Panel-Menu/ItemSet", play.Do("show Panel-Menu"));
        play.Do("tap 50 50", "wait 2.2", "tap 590 50", "wait 2.2");
        Assert.Contains("Panel-Menu/System", play.Do("show Panel-Menu"));
        // The System tip is not shown on a second visit.
        Assert.Null(play.Label("TipsLayer/Sprite-TipsPopup/Label-Title"));
        play.Stop();
        // The first logged screen is the starting Status page, so it is skipped.
        Assert.Equal(new[] { "System", "Status", "SetItem", "Status", "System" },
            play.Err.Split('\n').Where(l => l.StartsWith("screen: ")).Skip(1).Select(l => l.Substring(8)).ToArray());
    }

    [Fact]
    public void TheStatusPageAppliesARewardTheServerHoldsOnce()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        // Operation kind 2 grants 5000 coins and kind 3 one of item 41; kind 1 grants clovers in
        // the save test.
        user.operations.Enqueue(new[] { 2, 5000 });
        user.operations.Enqueue(new[] { 3, 41 });
        play.Menu();
        Assert.Equal("146", play.Label("Sprite-Param/Label-Life"));
        Assert.Equal("4/5", play.Label("Sprite-Param/Label-Ec"));
        Assert.Equal("スキル：なし", play.Label("Sprite-Skill/Label-Name"));
        Assert.Contains("Panel-Menu/Status/CharacterAvatar/Sprite-Face sprite=AvatarAtlas:fashion_0002", play.Do("show CharacterAvatar"));
        // Three visits to Status still show 5000 coins: the reward is applied once.
        foreach (int i in new[] { 1, 2, 3 }) play.Do("tap 590 50", "wait 2.2", "tap 50 50", "wait 2.2");
        Assert.Equal("0005000", play.Label("Label-Coin"));
        play.Stop();
        Assert.Empty(user.operations);
        Assert.Contains("\"itemId\":\"41\",\"itemCount\":\"1\"", play.Saved()["invItem"]);
    }

    [Fact]
    public void TheSystemPageOpensLinksHelpCreditsAndKeepsTheSoundOptions()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        play.Menu();
        play.Do("tap 590 50", "wait 2.2", "click Button-Policy", "click Button-Rule", "click Button-Tokusho", "click Button-Public", "click Button-Inquiry");
        play.Do("click Button-Howto", "wait 1.5", "click Button-Help1", "wait 0.1");
        Assert.StartsWith("[0000FF]", play.Label("SystemHelpWindow"));
        play.Do("click SystemHelpWindow/Button-Close", "click Button-back", "wait 1", "click Button-Credit", "wait 1.5");
        Assert.Contains("Panel-Menu/System/SystemCreditObj", play.Do("show System"));
        // BGM off, and the sound slider dragged to 40 percent, which the save keeps as 0.4.
        play.Do("click Button-back", "wait 1", "click Button-Option", "wait 1.2", "click Sprite-Bgm/Button-OnOff",
            "send Sprite-SoundVolume/Slider DragToPercent 40", "wait 0.2");
        Assert.Contains("Panel-Menu/System/SystemOptionObj/Sprite-Bgm/Button-OnOff/Background sprite=:system_off_button", play.Do("show SystemOptionObj"));
        play.Stop();
        foreach (string page in new[] { "privacym", "tosm", "tokusyom" }) Assert.Contains("OpenURL http://www.official-site.example/hp/" + page + "/", play.Err);
        Assert.Contains("OpenURL http://www.official-site.example/hp\n", play.Err);
        // The inquiry mail link is URL-escaped; unescaped, its body holds the user id, platform
        // and version.
        string mail = Uri.UnescapeDataString(play.Err.Split('\n').Single(l => l.StartsWith("OpenURL mailto:")));
        Assert.Contains("ID:" + user.user_id + "\nUA:Android\nVERSION:1.0.0", mail);

        play.Menu().Stop();
        // The next start plays menu music muted, at volume 1.
        Assert.Contains("play bgm_03 volume 1 muted", play.Err);
        Assert.Contains("\"se_volume\":0.4", play.Saved()["sound"]);
    }

    [Fact]
    public void LeavingTheAppSavesEverything()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        user.operations.Enqueue(new[] { 1, 300 });
        // Visiting System then Status applies the 300 clovers before quitting.
        play.Menu().Do("tap 590 50", "wait 2.2", "tap 50 50", "wait 2.2");
        play.Stop();
        Assert.Equal(300L, play.Status()["clover"]);
        Assert.Contains("save", play.Err);
    }

    [Fact]
    public void ATapOnEmptyScreenShowsTheTouchEffect()
    {
        using var play = new Play();
        play.Registered();
        play.Menu();
        // The point 300,600 hits no button, so the tap only shows the touch particle.
        Assert.Contains("Particle-Camera/DisplayTouch(Clone)", play.Do("tap 300 600", "show Particle-Camera"));
        play.Stop();
    }
}
