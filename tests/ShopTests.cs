/*
 * Checks the shop's gacha draws and clover purchases by playing scripted sessions and reading
 * labels, the saved status and the test server's user record. ToShop gives a registered player
 * coins or clovers through a title debug button and opens the Shop page. Shows turns the output of
 * a show command into found or not found. The paid purchase goes through Paying.Play, which points
 * the player at the play's save folder and server through environment variables and turns on
 * paying in the store.
 */
using System;
using System.Linq;
using Xunit;

public class ShopTests
{
    // A registered player, given coins or clovers by the title's debug buttons, goes to the Shop page.
    static void ToShop(Play play, string debugButton)
    {
        play.Start().Do("click " + debugButton, "click Sprite-TitleScreen", "wait 3", "tap 280 50", "wait 2.2");
    }

    /// <summary>
    /// Do returns the output lines, and the second one begins with "not found" when no object
    /// matches the path.
    /// </summary>
    static bool Shows(Play play, string path) { return !play.Do("show " + path)[1].StartsWith("not found"); }

    [Fact]
    public void ACasualDrawCostsCoinsStepsOnTapsAndPutsTheItemInTheInventoryAndTheEncyclopedia()
    {
        using var play = new Play();
        play.Registered().freeGachaUsed = true;
        ToShop(play, "Button-TestCoin");
        play.Do("click Button-GachaCasual");
        Assert.Equal("16", play.Label("Label-PossibleCount"));
        Assert.False(Shows(play, "Label-FreeText"));
        // The first tap starts the draw animation on the camera object while the header is hidden;
        // the second tap brings up the item popup.
        play.Do("click Button-PullOnce", "wait 0.5", "tap 320 600", "wait 1.5");
        Assert.Contains("SpriteStudio-Camera/gacha_no_kakin(Clone)/root", play.Do("show SpriteStudio-Camera"));
        Assert.False(Shows(play, "Sprite-Header"));
        play.Do("tap 320 600", "wait 1.6");
        Assert.Equal("Power Tonic", play.Label("PopupGacha/Label-ItemName"));
        play.Do("click GachaExitBtn");
        Assert.Equal("0047000", play.Label("Label-Coin"));
        Assert.True(Shows(play, "Shop/Sprite-Background"));
        play.Stop();
        Assert.Equal(47000L, play.Status()["coin"]);
        // The starting kit holds five of item 16, so the drawn Power Tonic brings the count to six
        // and adds an entry in recordIte.
        Assert.Contains("\"itemId\":\"16\",\"itemCount\":\"6\"", play.Saved()["invItem"]);
        Assert.Contains("\"16\":\"True\"", play.Saved()["recordIte"]);
    }

    [Fact]
    public void TheFirstSingleDrawIsFreeOnceButTenDrawsAlwaysCostAndAButtonThePlayerCannotAffordDoesNothing()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        ToShop(play, "Button-TestCoin");
        play.Do("click Button-GachaCasual");
        Assert.True(Shows(play, "PopupCasualGacha/Label-FreeText"));
        // The ten-draw ignores the free offer. Its 10 chests are counted from treasure sprite
        // lines that do not end in a bare colon.
        play.Do("click Button-PullTen", "wait 1.1", "wait 3");
        Assert.Equal(10, play.Do("show ShopGachaIconList").Count(l => l.Contains("/Sprite-treasure_") && !l.EndsWith(":")));
        play.Do("click Label-Skip", "click Button-back", "click Button-GachaCasual");
        // After paying for the ten the player has 20000 coins left, and the next ten-draw press
        // brings no block layer, so it is refused at that balance.
        Assert.Equal("0020000", play.Label("Label-Coin"));
        play.Do("click Button-PullTen");
        Assert.False(Shows(play, "Sprite-blockLayer"));
        // This single draw is the free one: the balance stays at 20000, the free text is gone and
        // the server marks freeGachaUsed.
        play.Do("click Button-PullOnce", "wait 1.1", "wait 1.6", "click GachaExitBtn", "click Button-GachaCasual");
        Assert.Equal("0020000", play.Label("Label-Coin"));
        Assert.False(Shows(play, "Label-FreeText"));
        play.Stop();
        Assert.True(user.freeGachaUsed);
    }

    [Fact]
    public void CloverDrawsCostCloversAndTurnAFashionAlreadyOwnedIntoAFragment()
    {
        using var play = new Play();
        play.Registered();
        ToShop(play, "Button-TestClover");
        play.Do("click Button-GachaClover", "click Button-GachaBar_01");
        Assert.Equal("16", play.Label("PopupCloverGacha/Label-PossibleCount"));
        play.Do("click Button-PullTen", "wait 1.1", "wait 7");
        string[] chests = play.Do("show ShopGachaIconList");
        // Six of the ten chests show item_icon_0035 and a PopupDuplicate is among them. The single
        // draw's duplicate adds one more, which makes the saved count of item 35 seven.
        Assert.Equal(6, chests.Count(l => l.EndsWith("sprite=ItemsAtlas:item_icon_0035")));
        Assert.Contains("Panel-Menu/Shop/ShopGachaGetScreen/ShopGachaIconList/PopupDuplicate", chests);
        play.Do("click GachaExitBtn", "click Button-GachaBar_01", "click Button-PullOnce", "wait 1.1", "wait 1.6");
        Assert.Contains("Panel-Menu/Shop/ShopGachaGetScreen/PopupGacha/PopupDuplicate", play.Do("show PopupGacha"));
        play.Do("click GachaExitBtn");
        Assert.Equal("001700", play.Label("Label-Clover"));
        Assert.True(Shows(play, "CloverGachaList"));
        play.Stop();
        Assert.Contains("\"itemId\":\"35\",\"itemCount\":\"7\"", play.Saved()["invItem"]);
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothingAndLeavesTheShopOpen()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        play.Menu().Do("tap 280 50", "wait 2.2", "click Button-CloverShop", "wait 0.1");
        Assert.Equal("clover_350", play.Label("Button-CloverIcon_001/Label-ProductId"));
        Assert.Equal("×350", play.Label("Button-CloverIcon_001/Label-PurchaseCnt"));
        // Two presses without a paying store only log purchase:clover_350 twice in Err. Clovers
        // stay at zero and the server records no purchase.
        play.Do("click Button-CloverIcon_001", "wait 0.5", "click Button-CloverIcon_001", "wait 0.5");
        Assert.Equal("000000", play.Label("Label-Clover"));
        play.Stop();
        Assert.Equal(2, play.Err.Split('\n').Count(l => l == "purchase:clover_350"));
        Assert.Empty(user.purchases);
    }
}

[Collection("paying")]
public class ShopPaidTests
{
    [Fact]
    public void APaidPurchaseIsRegisteredAndGrantsTheServersCloversOncePerOrder()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        // Back in Menu the shop listens to the store twice: the order is posted twice, granted once.
        string[] shown = Paying.Play(play, "click Sprite-TitleScreen", "wait 3", "tap 280 50", "wait 2.2", "scene Menu", "wait 1", "tap 280 50", "wait 2.2",
            "click Button-CloverShop", "wait 0.1", "click Button-CloverIcon_001", "wait 0.5", "show Label-Clover", "show PopupPurchaseSuccess/Label-ConfirmText", "quit");
        // The order arrives twice but the server grants it once: 350 clovers rather than 700, and
        // a single clover_350 in purchases.
        Assert.Contains(shown, l => l.EndsWith("Label-Clover label=\"000350\""));
        Assert.Contains(shown, l => l.EndsWith("label=\"300円支払い\\n350クローバーを獲得した！\""));
        Assert.Equal(new[] { "clover_350" }, user.purchases.Select(p => p[1]).ToArray());
        Assert.Equal(350L, play.Status()["clover"]);
    }
}

/// <summary>
/// DisableParallelization makes xUnit run this collection apart from the others, because Play sets
/// process-wide environment variables.
/// </summary>
[CollectionDefinition("paying", DisableParallelization = true)]
public class Paying
{
    /// <summary>
    /// This test's own code sets the store to pay, so the player runs here, in the test's process
    /// (no other test does), alone, with the save folder and server of the given play.
    /// </summary>
    public static string[] Play(Play play, params string[] commands)
    {
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", play.SaveDir);
        Environment.SetEnvironmentVariable("GAME_SERVER", play.Server.Address);
        AndroidInAppPurchaseManager.TestPays = true;
        var output = new System.IO.StringWriter();
        // The commands are joined into one newline-separated script for Program.Play, and its
        // output is split back into lines.
        Program.Play(new System.IO.StringReader(string.Join("\n", commands)), output);
        return output.ToString().Split('\n');
    }
}
