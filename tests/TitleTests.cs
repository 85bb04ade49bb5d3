/*
 * Checks the title screen: the tap-to-start text and version label, the new-player opening that
 * leads to registration, the saved-player route to the tutorial or the menu, and the debug grant
 * buttons. The last test checks that saved data loads in a later run while a tampered status does
 * not. Several tests run a first `Play` session to save a player, then a second one against that
 * save. `Before` checks the order of events in the error log.
 */
using System;
using System.Linq;
using Xunit;

public class TitleTests
{
    /// <summary>
    /// Console commands sent to game objects: the first sets up a test character status, the second
    /// persists it.
    /// </summary>
    const string SavedPlayer = "send CharacterDataStatus TestSetCharaStatus";
    const string Save = "send GameDataManageController SaveCharacterDataStatus";

    static void Before(string log, string first, string second)
    {
        // Only first occurrences are compared; a missing `second` gives -1 and fails the `b > a`
        // check.
        int a = log.IndexOf(first), b = log.IndexOf(second);
        Assert.True(a >= 0 && b > a, first + " then " + second + " in:\n" + log);
    }

    [Fact]
    public void StartShowsTapTextVersionAndLogsScreen()
    {
        using var play = new Play().Run("show");
        string[] shown = play.After("show");
        Assert.Contains("Panel-Title/Sprite-TitleScreen/Panel/TapStartText", shown);
        Assert.Contains("Label-Version label=\"Ver1.0.0\"", shown);
        Assert.Contains("screen: Top", play.Err);
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void NewPlayerTapFadesPlaysOpeningThenRegisters()
    {
        // The successive `show` snapshots follow the tap: the tap text switches to its active
        // form, the screen blacks out, the opening plays without the title art, and finally the
        // title panel is gone.
        using var play = new Play().Run("click Sprite-TitleScreen", "click Sprite-TitleScreen", "show", "wait 1", "show", "wait 1.1", "show", "wait 1", "show");
        Assert.DoesNotContain(play.After("show"), l => l.EndsWith("/TapStartText"));
        Assert.Contains(play.After("show"), l => l.EndsWith("/TapStartTextAct"));
        // the second tap finds no collider
        Assert.Single(play.Err.Split('\n'), l => l.Contains("play se_05"));
        Assert.Contains(play.After("show", 2), l => l.EndsWith("/Sprite-BlackOut"));
        string[] opening = play.After("show", 3);
        Assert.Contains(opening, l => l.EndsWith("Panel-Title/Opening"));
        Assert.DoesNotContain(opening, l => l.EndsWith("Sprite-TitlePicture") || l.EndsWith("Sprite-Logo") || l.EndsWith("/LoadingLittle"));
        // A new player hears the opening music `bgm_04` before the Register scene loads.
        Before(play.Err, "play bgm_04", "scene Register");
        Assert.DoesNotContain(play.After("show", 4), l => l.StartsWith("Panel-Title"));
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void OpeningSkipLoadsRegisterAtOnceAndItsScreenTakesTheNextTap()
    {
        // After the skip, the shared register script runs from its third step; reaching the
        // Tutorial scene proves the register screen took input right away.
        using var play = new Play().Run(new[] { "click Sprite-TitleScreen", "wait 2.1", "click Opening/Button-Skip OpeningSkipAction", "show" }
            .Concat(Play.Register.Skip(2)).Append("wait 2").ToArray());
        Before(play.Err, "play bgm_04", "scene Register");
        Assert.DoesNotContain(play.After("show"), l => l.Contains("Opening"));
        Assert.Contains("scene Tutorial", play.Err);
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Theory]
    [InlineData("50", "scene Tutorial")]
    [InlineData("99", "scene Menu")]
    public void SavedPlayerTapLoadsTutorialOrMenu(string tutorial, string scene)
    {
        // The first run saves a player whose tutorial progress is 50 or 99; the second run taps
        // the title against that save.
        using var play = new Play().Run(SavedPlayer, "send CharacterDataStatus SetTutorial " + tutorial, Save, "quit");
        play.Run("click Sprite-TitleScreen", "wait 3");
        Assert.Contains(scene, play.Err);
        // A saved player skips the opening, so `bgm_04` never plays.
        Assert.DoesNotContain("bgm_04", play.Err);
    }

    [Fact]
    public void DebugButtonsGrantOnlyToASavedPlayerAndTheGrantsReachMenu()
    {
        // With no saved player, the debug buttons play no `se_15` sound and no status exists.
        using var play = new Play().Run("click Button-TestClover", "click Button-TestCoin", "click Button-TestVit", "wait 0.1");
        Assert.DoesNotContain("se_15", play.Err);
        Assert.Null(play.Status());

        play.Registered();
        // The grants are made on the title screen and then shown by the Menu's labels after the
        // tap.
        play.Start().Do("click Button-TestClover", "click Button-TestClover", "click Button-TestCoin", "click Button-TestVit", "click Sprite-TitleScreen", "wait 3");
        Assert.Equal("010000", play.Label("Label-Clover"));
        Assert.Equal("0050000", play.Label("Label-Coin"));
        Assert.Equal("99/99", play.Label("Label-Vit"));
        // `Stop(false)` still leaves the status readable, and the saved clover total matches the
        // label.
        play.Stop(false);
        Assert.Equal(10000L, play.Status()["clover"]);

        play.Run("click Button-TestLogic");
        Assert.Contains("scene LogicPuzzle", play.Err);
    }

    [Fact]
    public void SavedPartsLoadInTheNextRunAndAStatusChangedByHandIsNot()
    {
        // `SaveAllData` must write every key listed below.
        using var play = new Play().Run(SavedPlayer, "send GameDataManageController SaveCharacterDataSetting", "send CharacterDataSetting InitCharaSetting 1", "send GameDataManageController SaveAllData");
        var saved = play.Saved();
        foreach (string key in new[] { "dcs", "dcset", "dcqp", "common", "invItem", "invSeal", "invFashion", "invWeapon", "invArmor",
                                       "recordWep", "recordAmr", "recordIte", "recordFas", "recordEne", "recordNpc", "sound", "recordMiniGame" })
            Assert.True(saved.ContainsKey(key), key);
        Assert.Equal("鮭野郎", play.Status()["unitName"]);

        play.Run("click Sprite-TitleScreen", "wait 3");
        Assert.Contains("scene Menu", play.Err);

        var prefs = play.Saved();
        char[] changed = prefs["dcs"].ToCharArray();
        // Toggling between 'A' and 'B' always changes the character, so the saved status is
        // altered by hand. The next tap then routes to Register, as for a player with no save.
        changed[60] = changed[60] == 'A' ? 'B' : 'A';
        prefs["dcs"] = new string(changed);
        play.Save(prefs);
        play.Run("click Sprite-TitleScreen", "wait 3");
        Assert.Contains("scene Register", play.Err);
    }
}
