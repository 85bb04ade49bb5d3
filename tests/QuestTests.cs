/*
 * Covers quest selection and entry through the Quests extension helpers, which any test can call
 * on a Play. ToSupports goes from the Menu footer through stage, quest and confirm to the support
 * list. IntoBattle picks a support and taps past the story talk, WinBattle solves puzzles until
 * the reward popup shows, and SaveProgress writes quest progress into the save before a restart.
 * Stage and quest numbers are formatted to three digits and support rows to two, matching the
 * button names.
 */
using System.IO;
using System.Linq;
using Xunit;

public static class Quests
{
    /// <summary>Footer to Quest, a stage, a quest, its OK: the support list.</summary>
    public static string[] ToSupports(this Play play, int stage = 1, int quest = 1)
    {
        return play.Do("tap 160 50", "wait 2.2", $"click Sprite-Stage{stage:D3}", "wait 1", $"click Button-Quest{quest:D3}", "wait 0.1",
            "click ConfirmPopup/Button-Ok", "wait 0.2", "show SupportList");
    }

    /// <summary>From the Menu into a quest's battle with the support in row N, past the quest's story messages.</summary>
    public static void IntoBattle(this Play play, int stage = 1, int quest = 1, int support = 1)
    {
        play.ToSupports(stage, quest);
        play.Do($"click Button-FriendData_{support:D2}", "wait 0.2", "click SupportDetail/Sprite-MessageFrame/Button-Ok", "wait 2.7");
        while (play.Label("Label-TalkText") != null) play.Do("tap 1 1", "wait 0.2");
        play.Do("wait 1");
    }

    /// <summary>Completes puzzles until the reward popup shows.</summary>
    public static void WinBattle(this Play play)
    {
        // Contains matches a whole line, the popup's own path; twenty rounds at most.
        for (int i = 0; i < 20 && !play.Do("show RewardPopup").Contains("Panel-basePanel/RewardPopup"); i++)
        {
            play.SolvePuzzle();
            play.Do("wait 2.5");
        }
        play.Do("wait 3");
    }

    /// <summary>Writes the quest progress into the save (key: quest number - 1).</summary>
    public static void SaveProgress(this Play play, string json)
    {
        var prefs = play.Saved();
        prefs["dcqp"] = json;
        play.Save(prefs);
    }
}

public class QuestTests
{
    [Fact]
    public void StagesOpenInTurnAndAStageListsItsOpenQuests()
    {
        using var play = new Play();
        play.Registered();
        play.Menu();
        // On a fresh save, clicking stage 2 opens no quest list.
        string[] stages = play.Do("tap 160 50", "wait 2.2", "click Sprite-Stage002", "wait 1", "show Quest");
        Assert.Contains(stages, l => l.EndsWith("Sprite-Stage001 sprite=StageListAtlas:stage_select_001"));
        Assert.Contains(stages, l => l.EndsWith("Sprite-Stage002 sprite=StageListAtlas:stage_select_000"));
        Assert.DoesNotContain(stages, l => l.Contains("SelectQuest/Button-Quest"));
        string[] quests = play.Do("click Sprite-Stage001", "wait 1", "show SelectQuest");
        // Only quest 1 is open, costing 2 vit.
        Assert.Contains("Panel-Menu/Quest/SelectQuest/Button-Quest001/Label-QuestVit label=\"2\"", quests);
        Assert.DoesNotContain(quests, l => l.Contains("Button-Quest002"));
        string[] back = play.Do("click SelectQuest/Button-back", "wait 1.5", "show Quest");
        Assert.Contains("Panel-Menu/Quest/SelectStage", back);
        Assert.DoesNotContain("Panel-Menu/Quest/SelectQuest", back);
        play.Stop();

        // Quests 1 to 3 marked cleared, keys 0 to 2.
        play.SaveProgress("{\"0\":true,\"1\":true,\"2\":true}");
        play.Menu();
        stages = play.Do("tap 160 50", "wait 2.2", "show Quest");
        Assert.Contains(stages, l => l.EndsWith("Sprite-Stage001/Sprite-StageClearMark001"));
        Assert.Contains(stages, l => l.EndsWith("Sprite-Stage002 sprite=StageListAtlas:stage_select_002"));
        quests = play.Do("click Sprite-Stage001", "wait 1", "show SelectQuest");
        Assert.Equal(3, quests.Count(l => l.EndsWith("/QuestQuestClearMark(Clone)")));
        play.Stop();
    }

    [Fact]
    public void AQuestWithTooLittleVitFails()
    {
        using var play = new Play();
        play.Registered();
        // Vit 10 less 9 leaves 1, under the cost of 2, so the confirm doesn't reach the support
        // list.
        play.Run("send CharacterDataStatus ReduceVit 9", "send GameDataManageController SaveCharacterDataStatus");
        play.Menu();
        play.Do("tap 160 50", "wait 2.2", "click Sprite-Stage001", "wait 1", "click Button-Quest001", "wait 0.1", "click ConfirmPopup/Button-Ok");
        Assert.DoesNotContain("Panel-Menu/Quest/SupportList", play.Do("show Quest"));
        play.Stop();
    }

    [Fact]
    public void ASupportsOkSpendsVitAndGoesIntoBattleAfterTellingTheServer()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        user.notices.Add(3);
        play.Menu();
        string[] supports = play.ToSupports();
        Assert.Contains(supports, l => l.EndsWith("Button-FriendData_01/Label-Name label=\"Mikan\""));
        Assert.Contains(supports, l => l.EndsWith("Button-FriendData_02/Label-Name label=\"Kaede\""));
        play.Do("click Button-FriendData_01", "wait 0.2");
        Assert.Equal("95", play.Label("SupportDetail/Sprite-DetailSupport/Label-Atk"));
        play.Do("click SupportDetail/Sprite-MessageFrame/Button-Ok", "wait 1.5");
        play.Stop();
        // Menu music bgm_03 stops as the battle scene loads.
        Assert.Contains("stop bgm_03", play.Err);
        Assert.Contains("scene battle", play.Err);
        // Quest 1 takes 2 of the 10 vit.
        Assert.Equal(8L, play.Status()["vit"]);
        // Starting the quest clears the server's notices and sends the player's head and weapon.
        Assert.Empty(user.notices);
        Assert.Equal(1002, user.head);
        Assert.Equal(1, user.wep);
    }

    [Fact]
    public void ARestingFriendCannotBePicked()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        user.friends.Add(102);
        // User 102 was called just now, so it rests.
        play.Server.UserById(102).calledAt = System.DateTime.Now;
        play.Menu();
        string[] supports = play.ToSupports();
        Assert.Contains(supports, l => l.EndsWith("Button-FriendData_01/Label-Name label=\"Kaede\""));
        Assert.Contains(supports, l => l.Contains("Button-FriendData_01/Sprite-LastLogin/Label-Login label=\"休憩中   あと "));
        play.Do("click Button-FriendData_01", "wait 0.2");
        // Clicking a resting friend opens no detail.
        Assert.DoesNotContain("Panel-Menu/Quest/SupportDetail", play.Do("show Quest"));
        play.Stop();
    }
}
