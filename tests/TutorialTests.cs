/*
 * Plays the tutorial from registration to the menu, checking each lesson's opening text against
 * the master XML and the task title shown before each puzzle. One theory heals with the skill or
 * with the battle item and checks the item count saved at the end. A second test checks that a
 * wrong panel fails, and that finishing the puzzle attacks once and deals a fresh 25-panel board.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

public class TutorialTests
{
    /// <summary>
    /// The two extra waits let the Tutorial scene load after registration.
    /// </summary>
    static readonly string[] Register = Play.Register.Concat(new[] { "wait 2", "wait 1.1" }).ToArray();
    /// <summary>
    /// Two taps with waits advance a lesson's two message pages.
    /// </summary>
    static readonly string[] Messages = { "tap 1 1", "wait 0.1", "tap 1 1", "wait 0.5" };

    // The first message of a lesson, from the master data.
    static string Lesson(int no)
    {
        // The XML is read from the test output directory. `First` throws if a lesson has no
        // message 1.
        return XDocument.Load(Path.Combine(System.AppContext.BaseDirectory, "Resources/Xml/TutorialMessageList.xml"))
            .Descendants("tu_message").First(m => (int)m.Element("tutorial_no") == no && (int)m.Element("mes_no") == 1).Element("text").Value;
    }

    /// <summary>
    /// An empty string instead of null makes a missing label fail `Assert.Contains` rather than
    /// throw.
    /// </summary>
    static string Talk(Play play) { return play.Do("show Label-TalkText").FirstOrDefault(l => l.Contains("label=")) ?? ""; }
    static string Title(Play play) { return play.Do("show TutorialTitleLabel").FirstOrDefault(l => l.Contains("label=")) ?? ""; }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheTutorialRunsLessonOneToNineHealingWithTheSkillOrItsItemThenSavesAndGoesToMenu(bool item)
    {
        using var play = new Play().Start();
        play.Do(Register);
        Assert.Contains(Lesson(1), Talk(play));
        play.Do(Messages);
        Assert.Contains("５×５のパズルを揃えろ！", Title(play));
        play.SolvePuzzle();
        play.Do("wait 3");
        Assert.Contains(Lesson(2), Talk(play));
        play.Do(Messages);
        play.Do("wait 4");
        // After the enemy's turn the HP label no longer reads 146; the heal below brings it back
        // to 146.
        Assert.DoesNotContain("label=\"146\"", play.Do("show Label-CharaHp")[1]);
        Assert.Contains(Lesson(3), Talk(play));
        play.Do(Messages);
        Assert.Contains("数回パズルを揃えろ！", Title(play));
        play.SolvePuzzle();
        play.Do("wait 3");
        play.SolvePuzzle();
        play.Do("wait 3");
        Assert.Contains(Lesson(4), Talk(play));
        play.Do(Messages);
        Assert.Contains("スキルを使用せよ！", Title(play));
        if (item)
        {
            play.Do("click BattleItem1", "wait 2");
            Assert.Equal(new[] { "> show BattleItem1", "Panel-basePanel/ItemStock/BattleItem1", "Panel-basePanel/ItemStock/BattleItem1/Background sprite=:item_icon_0000" }, play.Do("show BattleItem1"));
        }
        else
            play.Do("click Button-SkillBtn", "wait 0.1", "click PopupBattle/Button-PopupBtnLeft3", "wait 2");
        Assert.Contains("label=\"146\"", play.Do("show Label-CharaHp")[1]);
        Assert.Contains(Lesson(5), Talk(play));
        play.Do(Messages);
        Assert.Contains(Lesson(6), Talk(play));
        play.Do(Messages);
        Assert.Contains(Lesson(7), Talk(play));
        play.Do(Messages);
        Assert.Contains("交換スイッチを押せ！", Title(play));
        string[] before = play.Do("show PuzzleManageController");
        play.Do("click Button-Pass", "wait 0.3");
        // The pass switch must change the board, so the two snapshots differ.
        Assert.NotEqual(before, play.Do("show PuzzleManageController"));
        Assert.Contains(Lesson(8), Talk(play));
        play.Do(Messages);
        // Lesson 9 appears once the enemy is beaten; six puzzles is the limit before the assertion
        // fails.
        for (int i = 0; i < 6 && !Talk(play).Contains(Lesson(9)); i++)
        {
            play.SolvePuzzle();
            play.Do("wait 3");
        }
        Assert.Contains(Lesson(9), Talk(play));
        Assert.Contains("not found: Sprite-Enemy", play.Do("show Sprite-Enemy"));
        play.Do(Messages);
        play.Do("wait 1.5");
        play.Stop();
        Assert.Contains("scene Menu", play.Err);
        Assert.Equal(99L, play.Status()["tutorial"]);
        // Healing with the item uses one of them, leaving 4 instead of 5.
        Assert.Contains("\"itemId\":\"22\",\"itemCount\":\"" + (item ? 4 : 5) + "\"", play.Saved()["invItem"]);
        Assert.DoesNotContain("Exception", play.Err);

        // With tutorial progress saved as 99, the next title tap goes straight to the Menu.
        play.Run("click Sprite-TitleScreen", "wait 3");
        Assert.Contains("scene Menu", play.Err);
    }

    [Fact]
    public void AWrongPanelFailsAndAFullAnswerAttacksOnceThenAFreshPuzzle()
    {
        using var play = new Play().Start();
        play.Do(Register);
        play.Do(Messages);
        string[] panels = play.Do("show PuzzleManageController");
        // The name of the first plain panel is taken from the last path segment of its node line.
        // Clicking it twice marks it failed.
        string wrong = panels.First(l => l.EndsWith("sprite=:puzzle_panel")).Split(' ')[0].Split('/').Last();
        play.Do("click " + wrong, "click " + wrong);
        Assert.EndsWith("sprite=:puzzle_panel_failed", play.Do("show " + wrong)[1]);
        play.SolvePuzzle();
        play.Do("wait 3");
        string[] fresh = play.Do("show PuzzleManageController");
        play.Stop();
        // Only one `se_01` plays across the wrong clicks and the solve, so the attack happened
        // once.
        Assert.Single(play.Err.Split('\n'), l => l.Contains("play se_01"));
        // A fresh 5×5 board shows 25 unsolved panels, each plain or shadowed.
        Assert.Equal(25, fresh.Count(l => l.EndsWith("_shadow") || l.EndsWith("sprite=:puzzle_panel")));
    }
}
