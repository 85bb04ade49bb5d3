using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class SpecialTests
{
    // From Menu's first page to the Special page's top.
    static readonly string[] ToSpecial = { "tap 480 50", "wait 2.2" };

    static string Shown(Play play, string path) { return string.Join("\n", play.Do("show " + path)); }

    [Fact]
    public void ACodeOfTheServerGivesCloversAndTheLegendaryWeaponOnceAndAnUnknownOneItsError()
    {
        using var play = new Play();
        play.Registered();
        // The serial code button shows once the top page is shown again after the server's answer.
        play.Menu().Do(ToSpecial.Concat(new[] { "click Button-Present", "click Button-back", "click Button-SerialCode", "type Sprite-PreReg/Input NOPE-0000" }).ToArray());
        Assert.Equal("存在しない\\nシリアルコードです", play.Label("PopupSerialError/Label-ConfirmText"));
        play.Do("click PopupSerialError/Button-Ok", "type Sprite-PreReg/Input NEWTIME-2026-0001");
        Assert.Equal("000500", play.Label("Label-Clover"));
        Assert.Contains("SpecialSerialObj/Sprite-PreReg/Sprite-Finished", Shown(play, "SpecialSerialObj"));
        play.Stop();
        Assert.Equal(500L, play.Status()["clover"]);
        Assert.Contains("\"weaponId\":\"45\"", play.Saved()["invWeapon"]);
        Assert.Contains("\"45\":\"True\"", play.Saved()["recordWep"]);

        play.Menu().Do(ToSpecial.Concat(new[] { "click Button-Present", "click Button-back", "click Button-SerialCode" }).ToArray());
        string serial = Shown(play, "SpecialSerialObj");
        Assert.Contains("Sprite-PreReg/Sprite-Finished", serial);
        Assert.DoesNotContain("Sprite-PreReg/Input", serial);
        play.Stop();
    }

    [Fact]
    public void PresentsGrantEachFriendGiftTheDailyLoginGiftOnceListTheGiftsAndClearTheMarks()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        user.call_count = 30;
        user.notices.AddRange(new[] { 1, 2 });
        play.Menu().Do(ToSpecial.Concat(new[] { "click Button-Present" }).ToArray());
        string page = Shown(play, "Panel-Menu");
        Assert.Contains("Sprite-FriendGift/Button-Gift/Notice1", page);
        Assert.Contains("Sprite-LoginGift/Button-Gift/Notice2", page);
        var got = new List<string>();
        for (int i = 0; i < 6; i++)
        {
            play.Do("click Sprite-FriendGift/Button-Gift");
            got.Add(play.Label("PopupSerialSerialSuccess/Label-ConfirmText"));
            play.Do("click PopupSerialSerialSuccess/Button-Ok");
        }
        Assert.Equal(new[] { "50クローバーを入手した！", "Stamina Drinkを入手した！", "Bronze Swordを入手した！" }, got.Take(3));
        play.Do("click Sprite-FriendGift/Button-Gift");
        Assert.Equal("入手可能なアイテムはありません", play.Label("PopupFriGiftError/Label-ConfirmText"));
        Assert.DoesNotContain("NoticeMark_", Shown(play, "Sprite-Footer"));
        play.Do("click Sprite-LoginGift/Button-Gift");
        Assert.Equal("30クローバーを入手した！", play.Label("PopupBonusSuccess/Label-ConfirmText"));
        play.Do("click PopupBonusSuccess/Button-Ok", "click Sprite-LoginGift/Button-Gift");
        Assert.Equal("本日は既に\\n受取済です", play.Label("PopupBonusError/Label-ConfirmText"));
        play.Do("click Button-GiftList");
        string[] list = play.Do("show Grid-GiftList");
        Assert.Equal(6, list.Count(l => l.Contains("/Label-Title label=\"同行数")));
        Assert.Contains(list, l => l.EndsWith("FriendGiftList_02/Label-RewardName label=\"Stamina Drink×3\""));
        play.Stop();
        Assert.Equal(80L, play.Status()["clover"]);
        Dictionary<string, string> saved = play.Saved();
        Assert.Contains("\"itemId\":\"41\",\"itemCount\":\"3\"", saved["invItem"]);
        Assert.Contains("\"weaponId\":\"2\"", saved["invWeapon"]);
        Assert.Contains("\"armorId\":\"2\"", saved["invArmor"]);
        Assert.Contains("\"sealId\":\"2\"", saved["invSeal"]);
        Assert.Contains("\"fashionId\":\"1003\"", saved["invFashion"]);
        Assert.Empty(user.notices);
    }

    [Fact]
    public void TheEncyclopediaShowsEachCategorysProgressAndOpensTheRecordedEntriesOnly()
    {
        using var play = new Play();
        play.Registered();
        play.Menu().Do("send CharacterDataKataribedia TestAll");
        play.Do(ToSpecial.Concat(new[] { "click Button-Bedia", "wait 3.5" }).ToArray());
        Assert.Equal("6/7", play.Label("Button-PediaEquip/Sprite-Frame/Label-Prog"));
        Assert.Equal("86%", play.Label("Button-PediaEquip/Sprite-Frame/Label-Per"));
        Assert.Contains("slider=0.86", Shown(play, "Button-PediaEquip/Sprite-Frame/Slider-Prog"));
        Assert.Equal("0/3", play.Label("Button-PediaReplay/Sprite-Frame/Label-Prog"));

        play.Do("click Button-PediaEquip", "wait 0.6", "click Button-WeaponIcon0045");
        Assert.Contains("Button-WeaponIcon0045/Background sprite=CommonAtlas:pedia_icon_0000", Shown(play, "Grid-DispEquipIcon"));
        play.Do("click Button-WeaponIcon0002");
        Assert.Equal("Bronze Sword", play.Label("Sprite-PopupWeapon/Label-WeaponName"));
        Assert.DoesNotContain("Special/Button-back", Shown(play, "Special"));
        play.Do("click Sprite-PopupWeapon/Button-Quit", "click Button-TabArmor", "wait 0.6", "click Button-ArmorIcon0003");
        Assert.Equal("Chain Vest", play.Label("Sprite-PopupArmor/Label-ArmorName"));
        play.Do("click Sprite-PopupArmor/Button-Quit", "click Button-back", "wait 0.1", "click Button-PediaFashion", "wait 0.6", "click Button-TabHair", "wait 0.6", "click Button-FashionIcon1001");
        Assert.Equal("Short Hair", play.Label("Sprite-PopupFashion/Label-FashionName"));
        play.Do("click Sprite-PopupFashion/Button-Quit", "click Button-back", "wait 0.1", "click Button-PediaItem", "wait 0.6", "click Button-ItemIcon0016");
        Assert.NotEmpty(play.Label("Sprite-PopupItem/Label-ItemName"));
        play.Do("click Sprite-PopupItem/Button-Quit", "click Button-back", "wait 0.1", "click Button-PediaGamerus", "wait 0.6", "click Button-enemyIcon1001");
        Assert.Equal("Puddle Blob", play.Label("Sprite-PopupGamerus/Sprite-ExplanationWindow/Label-UnitName"));
        play.Do("click Sprite-PopupGamerus/Sprite-Bg/Button-Quit", "click Button-back", "wait 0.1", "click Button-PediaNpc", "wait 0.6", "click Button-npcIcon0001");
        Assert.Equal("Mimi", play.Label("Sprite-PopupNpc/Sprite-ExplanationWindow/Label-UnitName"));
        play.Do("click Sprite-PopupNpc/Sprite-Bg/Button-Quit", "click Button-back", "wait 0.1", "click Button-back");
        Assert.Contains("Special/SpecialTopObj/Button-Bedia", Shown(play, "Special"));
        play.Stop();
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void TheNewsListsTheServersItemsOpensOneAndItsMarkFollowsTheNoticesFlag()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        play.Server.News.Add(JsonNode.Parse("{\"news_id\": 2, \"created_at\": \"2026-12-05 09:00:00\", \"title\": \"Logic puzzles\", \"contents\": \"Ten new puzzles.\"}"));
        play.Menu().Do(ToSpecial);
        Assert.Contains("Button-News/Background/Sprite-Today", Shown(play, "Special"));
        play.Do("click Button-News");
        Assert.Equal(new[] { "Welcome", "Logic puzzles" }, play.Do("show Grid").Where(l => l.Contains("/Label-NewsTitle")).Select(l => l.Split('"')[1]));
        play.Do("click Sprite-NewsInfo_002");
        Assert.Equal("Ten new puzzles.", play.Label("Label-Contents"));
        play.Do("click Sprite-NewsDetail/Button-Close", "click SpecialNewsObj/Button-Close");
        Assert.Contains("Special/SpecialTopObj/Button-News", Shown(play, "Special"));
        play.Stop();

        user.newsRead = true;
        play.Menu().Do(ToSpecial);
        Assert.DoesNotContain("Sprite-Today", Shown(play, "Special"));
        play.Stop();
    }
}
