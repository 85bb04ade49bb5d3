/*
 * Drives the equipment-synthesis menu through scripted `Play` sessions: pick a base piece, add
 * materials, check the preview, run the fusion, then check the result screen, the list, the status
 * page and the saved inventory. Each test seeds its holdings with `StatusPagesTests.Holding`
 * before opening the menu and ends by asserting that no exception reached the error log. The tests
 * cover a plain level-up, a fusion that shrinks a two-page list, and a piece that evolves at level
 * ten, both with the animation watched and skipped.
 */
using System.Linq;
using Xunit;

public class SynthesisTests
{
    [Fact]
    public void StrengtheningFeedsMaterialsIntoTheBaseAsThePreviewSaidAndBackStepsBack()
    {
        using var play = new Play();
        StatusPagesTests.Holding(play, new[] { (2, 1, 0, 12), (45, 1, 0, 85), (2, 10, 0, 0) });
        play.Menu().Do("click Button-Synthesis", "wait 2.2", "click Button-TabArmor");
        // The armor tab swaps the grid's contents, so the first armor icon now sits where weapon
        // icons were.
        Assert.Contains("Panel-Menu/Synthesis/DispSynEquipIcon/Scroll View/Grid-DispSynthesisIcon/Button-ArmorIcon000/Background sprite=:armor_icon_0001", play.Do("show Grid-DispSynthesisIcon"));
        play.Do("click Button-TabWeapon", "click Button-WeaponIcon000");
        // `Do` echoes its command first, so index 1 is the first matched node; picking an icon
        // only opens a popup, so the step title stays on step 1.
        Assert.EndsWith("itemmix_step_title_1", play.Do("show SynthesisTitle")[1]);
        play.Do("click Button-WeaponIcon003");
        Assert.Equal("Wooden Sword", play.Label("Sprite-PopupConfirmWeapon/Label-WeaponName"));
        // Back closes the confirm popup without choosing a base, which the null label then proves.
        play.Do("click Button-back", "wait 0.1");
        Assert.Null(play.Label("Sprite-PopupConfirmWeapon"));
        play.Do("click Button-WeaponIcon003", "click Sprite-PopupConfirmWeapon/Button-ActionButton", "wait 0.1");
        Assert.Equal("選択中：Wooden Sword", play.Label("Label-BaseEquip"));
        // Clicking the chosen base again comes before picking icons 001 and 002 as materials, and
        // `SynthesisMatOk` moves on to the material view.
        play.Do("click Button-WeaponIcon003", "click Button-WeaponIcon001", "click Button-WeaponIcon002", "click SynthesisMatOk", "wait 0.1");
        Assert.Equal(2, play.Do("show Grid-MatIcon").Count(l => l.EndsWith("/Background sprite=:weapon_icon_0002") || l.EndsWith("/Background sprite=:weapon_icon_0045")));
        play.Do("click Button-back", "wait 0.1");
        // After going back, both materials still carry their selection check, so the choice
        // survives the round trip.
        Assert.Equal(2, play.Do("show Grid-DispSynthesisMatIcon").Count(l => l.EndsWith("/SynthesisSelectCheck")));
        play.Do("click SynthesisMatOk", "wait 0.1");
        // The preview figures are checked against the real outcome below: level 7, experience 11
        // of 17 and attack 102 all reappear after the fusion, in the saved inventory and on the
        // status page.
        string[] preview = { play.Label("Label-GetExp"), play.Label("Label-AftLv"), play.Label("Label-AftSpec"), play.Label("Label-TmpExp"), play.Label("Label-TmpNextExp") };
        Assert.Equal(new[] { "73", "7", "102", "11", "17" }, preview);
        play.Do("click Button-SynGo", "wait 1.5");
        // The level-up effect is spawned as a clone under the sprite camera while the fusion
        // plays.
        Assert.Contains(play.Do("show SpriteStudio-Camera"), l => l.EndsWith("battle_levelup(Clone)"));
        play.Do("wait 7.5");
        // Once the animation ends, the gained-experience counter has run down to 0 and the bar
        // shows 11 of 17.
        Assert.Equal(new[] { "0", "11", "/17" }, new[] { play.Label("Label-GetExp"), play.Label("Label-NowExp"), play.Label("Label-NowExpMax") });
        Assert.Equal("Wooden Sword", play.Label("PopupSynResult/Label-ResultName"));
        play.Do("click PopupSynResult/Button-Ok", "wait 0.1");
        Assert.EndsWith("itemmix_step_title_1", play.Do("show SynthesisTitle")[1]);
        // Only two weapons remain in the list after the fusion, LV10 and the fused LV7, so both
        // materials were taken out.
        Assert.Equal(new[] { "LV10", "LV7" }, play.Do("show Grid-DispSynthesisIcon").Where(l => l.Contains("/Label-Level")).Select(l => l.Split('"')[1]));
        play.Do("click Button-back", "wait 2.2");
        // The status page's attack matches the preview's `AftSpec` of 102.
        Assert.Equal("102", play.Label("Sprite-Param/Label-Atk"));
        play.Stop();
        // The consumed materials, unique ids 2 and 3, are gone from the saved weapon inventory.
        string saved = play.Saved()["invWeapon"];
        Assert.Contains("\"uniqueId\":\"1\",\"weaponId\":\"1\",\"wName\":\"Wooden Sword\",\"equipLv\":\"7\",\"grade\":\"1\",\"exp\":\"11\",\"nextExp\":\"17\"", saved);
        Assert.DoesNotContain("\"uniqueId\":\"2\"", saved);
        Assert.DoesNotContain("\"uniqueId\":\"3\"", saved);
        Assert.Equal(102L, play.Status()["atk"]);
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void AFusionOnTheSecondPageThatShrinksTheListToOnePageShowsTheFirstPage()
    {
        using var play = new Play();
        StatusPagesTests.Holding(play, Enumerable.Repeat((2, 1, 0, 12), 40).ToArray());
        // The base is chosen on the second page after the right arrow. Clicking
        // `Sprite-PopupFrame` skips the fusion animation so the result popup can be dismissed at
        // once.
        play.Menu().Do("click Button-Synthesis", "wait 2.2", "click Sprite-RightArrow", "click Button-WeaponIcon040", "click Sprite-PopupConfirmWeapon/Button-ActionButton",
            "wait 0.1", "click Button-WeaponIcon000", "click Button-WeaponIcon001", "click SynthesisMatOk", "wait 0.1", "click Button-SynGo", "wait 0.1",
            "click Sprite-PopupFrame", "click PopupSynResult/Button-Ok", "wait 0.1");
        // The list now fits on one page, and the pager is reset to 1/1 instead of staying on page
        // 2.
        Assert.Equal("1/1", play.Label("Sprite-FramePage/Label-Page"));
        Assert.Equal(39, play.Do("show Grid-DispSynthesisIcon").Count(l => l.Contains("/Label-UniqueId label=")));
        play.Stop();
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void APieceReachingLevelTenOnItsLastPointEvolvesAnimatedOrSkipped()
    {
        using var play = new Play();
        StatusPagesTests.Holding(play, new[] { (2, 9, 29, 33), (1, 1, 0, 7) }, new[] { (2, 9, 29, 33), (1, 1, 0, 7) });
        play.Menu().Do("click Button-Synthesis", "wait 2.2", "click Button-WeaponIcon001", "click Sprite-PopupConfirmWeapon/Button-ActionButton", "wait 0.1",
            "click Button-WeaponIcon000", "click SynthesisMatOk", "wait 0.1");
        // Four points of experience are exactly enough to reach level 10.
        Assert.Equal(new[] { "4", "10" }, new[] { play.Label("Label-GetExp"), play.Label("Label-AftLv") });
        // This is the animated path: the test waits two seconds, and the result popup shows the
        // evolved icon 0003.
        play.Do("click Button-SynGo", "wait 2");
        Assert.EndsWith("Atlas:weapon_icon_0003", play.Do("show PopupSynResult/Sprite-AfterIcon")[1]);
        play.Do("click PopupSynResult/Button-Ok", "wait 0.1");
        Assert.Equal("LV10", play.Label("Button-WeaponIcon000/Label-Level"));

        // The armor run is the skipped path: it taps the popup frame instead of waiting, and it
        // must reach the same evolution.
        play.Do("click Button-TabArmor", "click Button-ArmorIcon001", "click Sprite-PopupConfirmArmor/Button-ActionButton", "wait 0.1",
            "click Button-ArmorIcon000", "click SynthesisMatOk", "wait 0.1", "click Button-SynGo", "wait 0.1", "click Sprite-PopupFrame");
        Assert.EndsWith("Atlas:armor_icon_0003", play.Do("show PopupSynResult/Sprite-AfterIcon")[1]);
        play.Do("click PopupSynResult/Button-Ok", "wait 0.1");
        play.Stop();
        // Each evolved piece is saved under its new id and name, and its new id is marked True in
        // the collection records.
        Assert.Contains("\"weaponId\":\"3\",\"wName\":\"Silver Sword\",\"equipLv\":\"10\"", play.Saved()["invWeapon"]);
        Assert.Contains("\"armorId\":\"3\",\"aName\":\"Chain Vest\"", play.Saved()["invArmor"]);
        Assert.Contains("\"3\":\"True\"", play.Saved()["recordWep"]);
        Assert.Contains("\"3\":\"True\"", play.Saved()["recordAmr"]);
        Assert.DoesNotContain("Exception", play.Err);
    }
}
