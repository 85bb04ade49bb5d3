/*
 * Drives whole battles through the player process and checks what they leave behind. The damage
 * rule is called directly; every other test registers a player, restarts into the Menu, enters
 * quest 1 with IntoBattle, then solves puzzles, waits or clicks through Do. Results are read from
 * live labels and shown paths, from the stderr log in Err, and from the server's user records, the
 * saved prefs and the decrypted status. Err and the save are complete only after Stop, so those
 * asserts follow it. The skill-and-item tests edit the save between registering and Menu, because
 * the player reads it at start.
 */
using System.Linq;
using Xunit;

public class BattleTests
{
    [Fact]
    public void TheDamageRuleScalesAttackLessDefenceByTheScoreAndNeverGoesBelowOne()
    {
        // Damage has a random part, so fifty draws check the bounds rather than one value.
        for (int i = 0; i < 50; i++)
        {
            int hit = BattleModel.CalculateBattleDamage(200, 50, 150);
            // Attack 200 less defence 50, scaled by a score of 150 percent, with a spread of -10
            // to +9 on attack: 140 × 1.5 = 210 up to 159 × 1.5 = 238.5, truncated to 238.
            Assert.InRange(hit, (int)((200 - 10 - 50) * 1.5f), (int)((200 + 9 - 50) * 1.5f));
            // Attack 40 under defence 90 would go negative; the lower bound of 1 is the floor the
            // rule keeps.
            Assert.InRange(BattleModel.CalculateBattleDamage(40, 90, 130), 1, 4);
        }
    }

    [Fact]
    public void WinningAQuestGivesExpLevelCoinsDropsThenOffersAFriendRequest()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        play.Menu();
        play.IntoBattle();
        play.WinBattle();
        string[] reward = play.Do("show RewardPopup");
        Assert.Contains("Panel-basePanel/RewardPopup/Label-Exp label=\"655\"", reward);
        Assert.Contains("Panel-basePanel/RewardPopup/Label-Money label=\"100\"", reward);
        // Three drop icons whose Kind label reads 1.
        Assert.Equal(3, reward.Count(l => l.Contains("/ItemIcon/Sprite-Icon") && l.EndsWith("/Kind label=\"1\"")));
        string level = null;
        // The level-up popup comes some time after the reward, so this polls at most 16 times in
        // half-second steps, eight seconds of play, and stops at the first label found.
        for (int i = 0; i < 16 && level == null; i++) level = play.Do("wait 0.5").Length > 0 ? play.Label("Sprite-LevelUpPopup/Label-LvValRight") : null;
        Assert.Equal("2", level);
        play.Do("click ItemIcon/Sprite-Icon1", "wait 0.1");
        Assert.NotNull(play.Label("RewardPopup/PopupDetail/Label-ItemName"));
        play.Do("click RewardPopup/Button-RewardOk", "wait 0.5");
        // Support 101 is no friend of the new player, so after OK the battle offers a friend
        // request for it.
        Assert.Equal("Mikan", play.Label("BattleFriendReq/Label-Name"));
        play.Do("click BattleFriendReq/Sprite-Frame/Button-Ok", "wait 2.5");
        play.Stop();
        // Accepting the offer puts the player's id into user 101's request list on the server.
        Assert.Contains(user.user_id, play.Server.UserById(101).requests);
        Assert.Contains("scene Menu", play.Err);
        var status = play.Status();
        // Experience 655 lifts a fresh level 1 to level 2; the deserialized status holds numbers
        // as long, hence 2L.
        Assert.Equal(2L, status["lv"]);
        Assert.Equal(100L, status["coin"]);
        // Key "0" of the quest progress is quest 1, now cleared.
        Assert.Contains("\"0\":true", play.Saved()["dcqp"]);
        Assert.Contains("\"1001\":\"True\"", play.Saved()["recordEne"]);

        // A fresh start reads the save back: the header pads the level to two digits and coins to
        // seven.
        play.Menu();
        Assert.Equal("02", play.Label("Sprite-Header/Label-Lv"));
        Assert.Equal("0000100", play.Label("Sprite-Header/Label-Coin"));
        play.Stop();
        Assert.DoesNotContain("Exception", play.Err);
    }

    [Fact]
    public void AFriendSupportGetsACallPointAndRests()
    {
        using var play = new Play();
        GameServer.User user = play.Registered();
        // Only the player's side lists 102, and that is enough for it to be offered as a friend
        // support.
        user.friends.Add(102);
        play.Menu();
        play.IntoBattle();
        play.WinBattle();
        play.Do("click RewardPopup/Button-RewardOk", "wait 2.5");
        play.Stop();
        // Using a friend as support counts one call on that friend and sends no friend request.
        Assert.Equal(1, play.Server.UserById(102).call_count);
        Assert.Empty(play.Server.UserById(102).requests);
    }

    [Fact]
    public void ASupportTheServerNoLongerHoldsOffersNoRequestAndLeaves()
    {
        using var play = new Play();
        play.Registered();
        play.Menu();
        play.IntoBattle();
        // User 101 is removed after the battle has started, so the win finds no such support on
        // the server.
        play.Server.Users.Remove(play.Server.UserById(101));
        play.WinBattle();
        play.Do("click RewardPopup/Button-RewardOk", "wait 3");
        play.Stop();
        // Only the log after the battle scene counts, because a Menu scene also appears before it.
        Assert.Contains("scene Menu", play.Err.Substring(play.Err.IndexOf("scene battle")));
    }

    [Fact]
    public void LosingAQuestLeavesWithoutRewards()
    {
        using var play = new Play();
        play.Registered();
        play.Menu();
        play.IntoBattle();
        // Nothing is solved for ninety seconds, which the test expects to end in a loss.
        play.Do("wait 90");
        play.Stop();
        Assert.Contains("play se_06", play.Err);
        // The return to Menu must come after the loss sound se_06.
        Assert.Contains("scene Menu", play.Err.Substring(play.Err.IndexOf("play se_06")));
        Assert.Equal(0L, play.Status()["coin"]);
        Assert.Equal("{}", play.Saved()["dcqp"]);
    }

    [Fact]
    public void PauseStopsTheGaugesAndGivingUpLeaves()
    {
        using var play = new Play();
        play.Registered();
        play.Menu();
        play.IntoBattle();
        // While paused, thirty seconds pass and HP stays at the full 146.
        play.Do("click Button-Pause", "wait 30");
        Assert.Equal("146", play.Label("Label-CharaHp"));
        // The right popup button resumes; twelve seconds later the enemy has hit.
        play.Do("click PopupBattle/Button-PopupBtnRight", "wait 12");
        Assert.NotEqual("146", play.Label("Label-CharaHp"));
        // Pause again and choose the left button, which asks for confirmation before giving up.
        play.Do("click Button-Pause", "wait 0.2", "click PopupBattle/Button-PopupBtnLeft", "wait 0.2");
        Assert.Equal("本当に諦めてよろしいですか？", play.Label("PopupBattle/Label-explanation"));
        play.Do("click PopupBattle/Button-PopupBtnLeft2", "wait 3");
        play.Stop();
        Assert.Contains("scene Menu", play.Err.Substring(play.Err.IndexOf("scene battle")));
        Assert.Equal(0L, play.Status()["coin"]);
    }

    [Fact]
    public void ABossAppearsAfterItsAlert()
    {
        using var play = new Play();
        play.Registered();
        play.Menu();
        play.IntoBattle();
        string alert = null;
        // Up to twelve rounds: each solves one puzzle, then polls the camera for the alert clone
        // every quarter second, ten times.
        for (int i = 0; i < 12 && alert == null; i++)
        {
            play.SolvePuzzle();
            for (int t = 0; t < 10 && alert == null; t++)
                alert = play.Do("wait 0.25", "show SpriteStudio-Camera").FirstOrDefault(l => l.EndsWith("battle_bossbattle_alert(Clone)"));
        }
        Assert.NotNull(alert);
        Assert.Contains("Panel-basePanel/Sprite-Enemy sprite=EnemyAtlas_01:enemy_1002", play.Do("show Sprite-Enemy"));
        play.Stop();
        Assert.Contains("play se_00", play.Err);
        Assert.Contains("play bgm_01", play.Err);
    }
}

public class BattleSkillItemTests
{
    // The character's setting in the save (plain JSON): the skill and the two item slots.
    static void Equip(Play play, int skill, int item, int count)
    {
        // The setting is edited as text: each Replace matches only the zero a fresh registration
        // writes, so a field already holding another value stays unchanged.
        var prefs = play.Saved();
        prefs["dcset"] = prefs["dcset"].Replace("\"set_skill\":0", "\"set_skill\":" + skill)
            .Replace("\"set_item_id_0\":0", "\"set_item_id_0\":" + item).Replace("\"set_item_count_0\":0", "\"set_item_count_0\":" + count);
        play.Save(prefs);
    }

    [Fact]
    public void AChargedSkillAndASlotItemHealAndTheSlotAndStockGoDown()
    {
        using var play = new Play();
        play.Registered();
        Equip(play, 1, 22, 1);
        play.Menu();
        play.IntoBattle();
        // The Status page refilled the slot from the stock, up to the slot maximum.
        Assert.Equal("02", play.Label("BattleItem1/Label-ItemStock"));
        play.Do("wait 12");
        int hurt = int.Parse(play.Label("Label-CharaHp"));
        Assert.True(hurt < 146);
        // The slot item heals back to the full 146 and the slot count drops by one.
        play.Do("click BattleItem1", "wait 1");
        Assert.Equal("146", play.Label("Label-CharaHp"));
        Assert.Equal("01", play.Label("BattleItem1/Label-ItemStock"));
        // Three solved puzzles charge skill 1, which starts three attacks away.
        for (int i = 0; i < 3; i++) { play.SolvePuzzle(); play.Do("wait 2.5"); }
        play.Do("wait 12");
        hurt = int.Parse(play.Label("Label-CharaHp"));
        play.Do("click Button-SkillBtn", "wait 0.1");
        Assert.Equal("SKILL", play.Label("PopupBattle/Label-Title"));
        play.Do("click PopupBattle/Button-PopupBtnLeft3", "wait 1");
        // The skill adds 60 and caps at the 146 maximum: HP 120 gives 146, HP 70 gives 130.
        Assert.Equal(System.Math.Min(146, hurt + 60).ToString(), play.Label("Label-CharaHp"));
        // Giving up ends the battle so that the inventory can be read from the save after Stop.
        play.Do("click Button-Pause", "wait 0.2", "click PopupBattle/Button-PopupBtnLeft", "wait 0.2", "click PopupBattle/Button-PopupBtnLeft2", "wait 3");
        play.Stop();
        Assert.Contains("useSkill name:First Aid skill_id:1", play.Err);
        Assert.Contains("\"itemId\":\"22\",\"itemCount\":\"4\"", play.Saved()["invItem"]);
    }

    [Fact]
    public void TheBarrierShowsItsGuardsAndTheScoreGaugeKeepsDraining()
    {
        using var play = new Play();
        play.Registered();
        Equip(play, 7, 0, 0);
        play.Menu();
        play.IntoBattle();
        // Six rounds of puzzles charge skill 7 before it is used.
        for (int i = 0; i < 6; i++) { play.SolvePuzzle(); play.Do("wait 2.5"); }
        play.Do("click Button-SkillBtn", "wait 0.1", "click PopupBattle/Button-PopupBtnLeft3", "wait 3");
        Assert.Contains("Panel-basePanel/GuardIcon_2", play.Do("show GuardIcon_2"));
        Assert.True(int.Parse(play.Label("Label-ScorePercent")) < 130);
        play.Stop();
    }

    [Fact]
    public void TheUnchargedSkillButtonShowsTheAttacksLeftForThreeSecondsOrUntilTappedAgain()
    {
        using var play = new Play();
        play.Registered();
        Equip(play, 1, 0, 0);
        play.Menu();
        play.IntoBattle();
        play.Do("click Button-SkillBtn", "wait 0.1");
        // Before any attack the mini popup reads 3 attacks left.
        Assert.Equal("3", play.Label("PopupBattleSkillMini"));
        play.Do("wait 3");
        Assert.Null(play.Label("PopupBattleSkillMini"));
        play.SolvePuzzle();
        // One solved puzzle counts as one attack, so the count drops to 2.
        play.Do("wait 2.5", "click Button-SkillBtn", "wait 0.1");
        Assert.Equal("2", play.Label("PopupBattleSkillMini"));
        // A second tap closes the popup at once.
        play.Do("click Button-SkillBtn", "wait 0.1");
        Assert.Null(play.Label("PopupBattleSkillMini"));
        play.Stop();
        Assert.DoesNotContain("Exception", play.Err);
    }
}
