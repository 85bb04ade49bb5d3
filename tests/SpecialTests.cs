/*
 * Exercises the Special page's serial codes, presents, encyclopedia, news, logic puzzle and story
 * replay by scripting a registered player. It checks labels, shown object paths, the saved status
 * and the test server's user record. Most tests reach the page from Menu with ToSpecial. They use
 * Shown, whose newline-joined output lets one substring check cover every line. Server-side fields
 * such as loginGiftDay, miniGameDay and newsRead are set directly between Stop and the next Menu.
 * SolveLogic turns the answer of puzzle 0, read from the XML in the build output, into button
 * presses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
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
        // The code is typed and then only waited on, with no button clicked, so the check follows
        // the typing itself.
        play.Menu().Do(ToSpecial.Concat(new[] { "click Button-SerialCode", "type Sprite-PreReg/Input NOPE-0000", "wait 0.1" }).ToArray());
        Assert.Equal("存在しない\\nシリアルコードです", play.Label("PopupSerialError/Label-ConfirmText"));
        play.Do("click PopupSerialError/Button-Ok", "type Sprite-PreReg/Input NEWTIME-2026-0001", "wait 0.1");
        Assert.Equal("000500", play.Label("Label-Clover"));
        Assert.Contains("SpecialSerialObj/Sprite-PreReg/Sprite-Finished", Shown(play, "SpecialSerialObj"));
        play.Stop();
        Assert.Equal(500L, play.Status()["clover"]);
        Assert.Contains("\"weaponId\":\"45\"", play.Saved()["invWeapon"]);
        Assert.Contains("\"45\":\"True\"", play.Saved()["recordWep"]);

        // A new session shows the finished mark and no input, so a redeemed code cannot be entered
        // again.
        play.Menu().Do(ToSpecial.Concat(new[] { "click Button-SerialCode" }).ToArray());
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
        // Other players' battles called the user as support 30 times.
        using var http = new System.Net.Http.HttpClient();
        // Each post is one support call with call_count 1 from user 101, sent straight to the
        // server's /app endpoint as form fields, and each must succeed.
        for (int i = 0; i < 30; i++)
            http.PostAsync(play.Server.Address + "/app", new System.Net.Http.FormUrlEncodedContent(new Dictionary<string, string>
                { ["type"] = "1301", ["act_type"] = "upd", ["user_id"] = "101", ["friend_user_id"] = user.user_id.ToString(), ["call_count"] = "1" })).Result.EnsureSuccessStatusCode();
        play.Menu();
        // Mark 1 goes with the friend gift and mark 2 with the login gift, matching Notice1 and
        // Notice2 on the present page.
        Assert.Contains("NoticeMark_1", Shown(play, "Sprite-Footer"));
        Assert.Contains("NoticeMark_2", Shown(play, "Sprite-Footer"));
        play.Do(ToSpecial.Concat(new[] { "click Button-Present", "wait 0.1" }).ToArray());
        string page = Shown(play, "Panel-Menu");
        Assert.Contains("Sprite-FriendGift/Button-Gift/Notice1", page);
        Assert.Contains("Sprite-LoginGift/Button-Gift/Notice2", page);
        var got = new List<string>();
        // Six friend gifts are taken one popup at a time. The first three are 50 clovers, Stamina
        // Drinks and a Bronze Sword, and a seventh press reports that none are left.
        for (int i = 0; i < 6; i++)
        {
            play.Do("click Sprite-FriendGift/Button-Gift", "wait 0.1");
            got.Add(play.Label("PopupSerialSerialSuccess/Label-ConfirmText"));
            play.Do("click PopupSerialSerialSuccess/Button-Ok");
        }
        Assert.Equal(new[] { "50クローバーを入手した！", "Stamina Drinkを入手した！", "Bronze Swordを入手した！" }, got.Take(3));
        play.Do("click Sprite-FriendGift/Button-Gift", "wait 0.1");
        Assert.Equal("入手可能なアイテムはありません", play.Label("PopupFriGiftError/Label-ConfirmText"));
        // Once the friend gifts are gone, no footer mark shows here, even though the login gift
        // has not yet been taken.
        Assert.DoesNotContain("NoticeMark_", Shown(play, "Sprite-Footer"));
        play.Do("click Sprite-LoginGift/Button-Gift", "wait 0.1");
        Assert.Equal("30クローバーを入手した！", play.Label("PopupBonusSuccess/Label-ConfirmText"));
        play.Do("click PopupBonusSuccess/Button-Ok", "click Sprite-LoginGift/Button-Gift", "wait 0.1");
        Assert.Equal("本日は既に\\n受取済です", play.Label("PopupBonusError/Label-ConfirmText"));
        play.Do("click Button-GiftList", "wait 0.1");
        string[] list = play.Do("show Grid-GiftList");
        // The gift list has six titled rows, one for each friend gift taken.
        Assert.Equal(6, list.Count(l => l.Contains("/Label-Title label=\"同行数")));
        Assert.Contains(list, l => l.EndsWith("FriendGiftList_02/Label-RewardName label=\"Stamina Drink×3\""));
        play.Stop();
        // The 80 clovers are the 50 from the first friend gift plus the 30 from the login gift.
        // The other gifts land as three of item 41, weapon, armor and seal 2, and fashion 1003.
        Assert.Equal(80L, play.Status()["clover"]);
        Dictionary<string, string> saved = play.Saved();
        Assert.Contains("\"itemId\":\"41\",\"itemCount\":\"3\"", saved["invItem"]);
        Assert.Contains("\"weaponId\":\"2\"", saved["invWeapon"]);
        Assert.Contains("\"armorId\":\"2\"", saved["invArmor"]);
        Assert.Contains("\"sealId\":\"2\"", saved["invSeal"]);
        Assert.Contains("\"fashionId\":\"1003\"", saved["invFashion"]);
        play.Menu();
        Assert.DoesNotContain("NoticeMark_", Shown(play, "Sprite-Footer"));
        play.Stop();

        // The next day the login gift waits again.
        user.loginGiftDay = DateTime.Today.AddDays(-1);
        play.Menu();
        // With the day moved back, only mark 2 returns, because the friend gifts stay taken.
        Assert.Contains("NoticeMark_2", Shown(play, "Sprite-Footer"));
        Assert.DoesNotContain("NoticeMark_1", Shown(play, "Sprite-Footer"));
        play.Stop();
    }

    [Fact]
    public void TheEncyclopediaShowsEachCategorysProgressAndOpensTheRecordedEntriesOnly()
    {
        using var play = new Play();
        play.Registered();
        // The progress values below are read after the TestAll message is sent to
        // CharacterDataKataribedia.
        play.Menu().Do("send CharacterDataKataribedia TestAll");
        play.Do(ToSpecial.Concat(new[] { "click Button-Bedia", "wait 3.5" }).ToArray());
        // Six of 7 equipment entries is 0.857, shown rounded as 86% and as a slider value of 0.86.
        // Replay is 0/3 because no quest is cleared.
        Assert.Equal("6/7", play.Label("Button-PediaEquip/Sprite-Frame/Label-Prog"));
        Assert.Equal("86%", play.Label("Button-PediaEquip/Sprite-Frame/Label-Per"));
        Assert.Contains("slider=0.86", Shown(play, "Button-PediaEquip/Sprite-Frame/Slider-Prog"));
        Assert.Equal("0/3", play.Label("Button-PediaReplay/Sprite-Frame/Label-Prog"));

        // Clicking weapon 45 leaves it on the pedia_icon_0000 background, whereas weapon 2 opens a
        // named popup and hides Special/Button-back while the popup is open.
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
        // The added item with news_id 2 is listed after Welcome and opens as Sprite-NewsInfo_002.
        play.Server.News.Add(JsonNode.Parse("{\"news_id\": 2, \"created_at\": \"2026-12-05 09:00:00\", \"title\": \"Logic puzzles\", \"contents\": \"Ten new puzzles.\"}"));
        play.Menu().Do(ToSpecial);
        Assert.Contains("Button-News/Background/Sprite-Today", Shown(play, "Special"));
        play.Do("click Button-News", "wait 0.1");
        Assert.Equal(new[] { "Welcome", "Logic puzzles" }, play.Do("show Grid").Where(l => l.Contains("/Label-NewsTitle")).Select(l => l.Split('"')[1]));
        play.Do("click Sprite-NewsInfo_002");
        Assert.Equal("Ten new puzzles.", play.Label("Label-Contents"));
        play.Do("click Sprite-NewsDetail/Button-Close", "click SpecialNewsObj/Button-Close");
        Assert.Contains("Special/SpecialTopObj/Button-News", Shown(play, "Special"));
        play.Stop();

        // newsRead is set on the server's user rather than by opening the news, so the mark's
        // absence depends on the flag alone.
        user.newsRead = true;
        play.Menu().Do(ToSpecial);
        Assert.DoesNotContain("Sprite-Today", Shown(play, "Special"));
        play.Stop();
    }

    // Fills the picture of logic puzzle 0 row by row: to each run's first tile, fill held over the run.
    static string[] SolveLogic()
    {
        // ans_tile lists the picture's tiles numbered from 1 row by row, so row r, column c is
        // tile (r - 1) * 10 + c; row 2, column 4 is tile 14.
        string xml = Path.Combine(AppContext.BaseDirectory, "Resources/Xml/LogicPuzzleQuestionList.xml");
        HashSet<int> answer = XDocument.Load(xml).Descendants("logic").First(l => (int)l.Element("logic_no") == 0)
            .Element("ans_tile").Value.Split(',').Select(int.Parse).ToHashSet();
        var commands = new List<string>();
        // The cursor is taken to start on tile 1, and Move updates these captured counters as it
        // emits presses.
        int col = 1, row = 1;
        void Move(int c, int r)
        {
            // Rows are visited in order, so Move only needs Down between rows; within a row it
            // goes Right or Left.
            for (; row < r; row++) commands.AddRange(new[] { "press Button-Down", "release Button-Down" });
            for (; col < c; col++) commands.AddRange(new[] { "press Button-Right", "release Button-Right" });
            for (; col > c; col--) commands.AddRange(new[] { "press Button-Left", "release Button-Left" });
        }
        for (int r = 1; r <= 10; r++)
            for (int c = 1; c <= 10; c++)
            {
                if (!answer.Contains((r - 1) * 10 + c)) continue;
                Move(c, r);
                // With tiles 13, 14 and 15 in row 2, the cursor moves to column 3, Fill is
                // pressed, held over columns 4 and 5, then released. That leaves c at 5, so the
                // outer loop goes on from column 6.
                commands.Add("press Button-Fill");
                while (c < 10 && answer.Contains((r - 1) * 10 + c + 1)) Move(++c, r);
                commands.Add("release Button-Fill");
            }
        return commands.ToArray();
    }

    static readonly string[] ToLogicPuzzle = ToSpecial.Concat(new[] { "click Button-TenLogic", "click Button-logicIcon000", "click Button-PuzzlePlay", "wait 0.1" }).ToArray();

    [Fact]
    public void TheLogicPuzzleIsSolvedWithTheArrowsAndButtonsThenItsTimeRankAndRewardAreKeptAndTheDayIsUsed()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        play.Menu().Do(ToLogicPuzzle);
        Assert.Equal("2 2", play.Label("LogicBoard/Label-Row02"));
        Assert.Equal("6", play.Label("LogicBoard/Label-Col05"));
        play.Do(SolveLogic());
        string time = play.Label("LogicResult/Label-Time");
        // With no waits between presses the solve takes under ten seconds, which gives rank S and
        // makes this time the best.
        Assert.Matches("^00:0[0-9]$", time);
        Assert.Contains("LogicResult/Sprite-Rank sprite=:minigame_result_rank_s", Shown(play, "LogicResult"));
        Assert.Equal(time, play.Label("LogicResult/Label-TimeBest"));
        string reward = play.Label("LogicResult/Label-RewardName");
        // The reward is one of two items, which the inventory check below maps to ids 41 and 44.
        Assert.Contains(reward, new[] { "Stamina Drink", "Treasure Charm" });
        Assert.Equal("Heart", play.Label("LogicBoard/Label-Title"));
        Assert.Equal(DateTime.Today, user.miniGameDay);
        Assert.Equal("{\"0\":\"" + time + "\"}", play.Saved()["recordMiniGame"]);
        Assert.Contains("\"itemId\":\"" + (reward == "Stamina Drink" ? 41 : 44) + "\"", play.Saved()["invItem"]);

        play.Do(new[] { "click LogicResult/Button-Menu", "wait 0.5" }.Concat(ToSpecial).Concat(new[] { "click Button-TenLogic" }).ToArray());
        Assert.Contains("Button-logicIcon000/Background sprite=LogicPuzzleAtlas:logic_answer_000", Shown(play, "Grid"));
        play.Do("click Button-logicIcon000");
        Assert.Equal(time, play.Label("Sprite-PuzzleData/Label-TimeBest"));
        Assert.Contains("Sprite-PuzzleData/Sprite-RankSprite sprite=:minigame_result_rank_s", Shown(play, "LogicPuzzleDetail"));
        // On the same day the play button's label changes and pressing it stays on the detail, so
        // Err shows the LogicPuzzle scene only once.
        Assert.Equal("本日終了", play.Label("Button-PuzzlePlay/Label"));
        play.Do("click Button-PuzzlePlay", "wait 0.5");
        Assert.Contains("Panel-Menu/Special/SpecialLogicPuzzleObj/LogicPuzzleDetail", Shown(play, "Special"));
        play.Stop();
        Assert.Equal(1, play.Err.Split('\n').Count(l => l == "scene LogicPuzzle"));
        Assert.DoesNotContain("error", play.Err);
    }

    [Fact]
    public void AWrongTileBlocksTheSolutionUntilClearedMarksDoNotAndASlowerPlayRanksLowerButKeepsTheBestTime()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        play.Menu().Do(ToLogicPuzzle);
        play.Do(SolveLogic());
        string best = play.Label("LogicResult/Label-Time");
        play.Stop();

        user.miniGameDay = DateTime.Today.AddDays(-1);
        play.Menu().Do(ToLogicPuzzle);
        // Tile 1 is not in the picture: filled, then marked (a mark does not count).
        play.Do("press Button-Fill", "release Button-Fill", "wait 70");
        // The 70 seconds waited after the wrong fill push this play past one minute. With tile 1
        // still filled, solving gives no result time.
        play.Do(SolveLogic());
        Assert.Null(play.Label("LogicResult/Label-Time"));
        // The test relies on nine Left and Up presses bringing the cursor back to tile 1; a Mark
        // press there lets the puzzle complete.
        play.Do(Enumerable.Repeat(new[] { "press Button-Left", "release Button-Left", "press Button-Up", "release Button-Up" }, 9).SelectMany(c => c)
            .Concat(new[] { "press Button-Mark", "release Button-Mark" }).ToArray());
        // The slower play ranks B and draws from another pair of rewards, yet the best time and
        // the saved record keep the first play's time.
        Assert.Matches("^01:[12]", play.Label("LogicResult/Label-Time"));
        Assert.Contains("Sprite-Rank sprite=:minigame_result_rank_b", Shown(play, "LogicResult"));
        Assert.Equal(best, play.Label("LogicResult/Label-TimeBest"));
        Assert.Contains(play.Label("LogicResult/Label-RewardName"), new[] { "Healing Herb", "Power Tonic" });
        play.Stop();
        Assert.Equal("{\"0\":\"" + best + "\"}", play.Saved()["recordMiniGame"]);
    }

    [Fact]
    public void TheReplayListsTheQuestsWithStoriesAndPlaysAClearedOnesMessagesTapByTapThenBackGoesToMenu()
    {
        using var play = new Play();
        play.Registered();
        // Quests 1 and 3 cleared (the save keeps quest n under n - 1).
        play.SaveProgress("{\"0\":true,\"1\":false,\"2\":true}");
        // Entries 0 and 2 are true, so 2 of the 3 replays count as cleared.
        play.Menu().Do(ToSpecial.Concat(new[] { "click Button-Bedia", "wait 1" }).ToArray());
        Assert.Equal("2/3", play.Label("Button-PediaReplay/Sprite-Frame/Label-Prog"));
        play.Do("click Button-PediaReplay", "wait 1.2");
        string list = Shown(play, "PediaList");
        // Quest 4, with no save entry, and cleared quest 3 get different backgrounds, and clicking
        // quest 4 opens no talk balloon.
        Assert.Contains("Grid/ReplayIcon_004/Background sprite=:stage_select_000", list);
        Assert.Contains("Grid/ReplayIcon_003/Background sprite=:stage_select_001", list);
        play.Do("click ReplayIcon_004");
        Assert.Null(play.Label("TalkBaloon"));
        play.Do("click ReplayIcon_001");
        // The first message shows on opening; each tap on the screen moves to the next, so three
        // taps give the other three.
        var talk = new List<string> { play.Label("TalkBaloon") };
        for (int i = 0; i < 3; i++)
        {
            play.Do("tap 300 600");
            talk.Add(play.Label("TalkBaloon"));
        }
        Assert.Equal(new[] { "Hello there! I am Pip, a traveling scribe.", "Nice to meet you, Pip. What brings you here?",
            "Blobs are blocking the meadow path. Can you help?", "Leave it to me!" }, talk);
        // A tap after the last message returns to the replay list, and Button-back from there
        // reaches Menu, where the clover label exists.
        play.Do("tap 300 600");
        Assert.Contains("Panel-basePanel/PediaList/Scroll View/Grid/ReplayIcon_001", Shown(play, "Panel-basePanel"));
        play.Do("click Button-back", "wait 0.5");
        Assert.NotNull(play.Label("Label-Clover"));
        play.Stop();
        Assert.DoesNotContain("Exception", play.Err);
    }
}
