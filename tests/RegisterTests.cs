/*
 * Drives the registration screen with scripted player commands and checks what the player sees,
 * what the save holds and what the test server records. Each test starts a Play and feeds it
 * commands with Run. It then reads the screen lines that followed a given show command through
 * After, along with the Err text, the saved status and the server's user list. ToRegister and Fill
 * build the command lists that the tests join in order: reach the form, pick the sex sprite, type
 * account, password and name, then confirm.
 */
using System.Linq;
using Xunit;

public class RegisterTests
{
    static readonly string[] ToRegister = { "click Sprite-TitleScreen", "wait 3.2" };

    static string[] Fill(string sex, string acc, string pw, string name)
    {
        return new[] { "click " + sex, "type Account/Input " + acc, "type Password/Input " + pw, "type Name/Input " + name, "click Button-Confirm" };
    }

    [Fact]
    public void RegisterGivesTheServersIdAndTheStartingKitThenTutorial()
    {
        using var play = new Play();
        play.Run(ToRegister.Concat(Fill("Sprite-Girl", "tester1", "secret99", "Hero"))
            .Concat(new[] { "show PopupRegistConf", "click PopupRegistConf/Button-Ok", "wait 0.5", "show PopupRegistComplete", "click PopupRegistComplete/Button-Ok", "wait 2" }).ToArray());
        string[] confirm = play.After("show PopupRegistConf");
        Assert.Contains(confirm, l => l.EndsWith("Sprite-Avatar sprite=:start_girl"));
        Assert.Contains(confirm, l => l.EndsWith("Label-Account label=\"アカウント\\ntester1\""));
        Assert.Contains(confirm, l => l.EndsWith("Label-CharaName label=\"キャラクター\\nHero\""));
        Assert.Contains(play.After("show PopupRegistComplete"), l => l.EndsWith("Label-Pw label=\"パスワード\\nsecret99\""));
        Assert.Contains("scene Tutorial", play.Err);

        // Single fails unless exactly one server user has this account, and the saved uniqueId
        // must match that user's id.
        GameServer.User user = play.Server.Users.Single(u => u.acc == "tester1");
        var status = play.Status();
        Assert.Equal((long)user.user_id, status["uniqueId"]);
        Assert.Equal(50L, status["tutorial"]);
        // Choosing Sprite-Girl is saved as sex 2.
        Assert.Equal(2L, status["sex"]);
        var saved = play.Saved();
        // The starting kit is weapon, armor and seal 1, five fashion pieces, item 34 twice and
        // item 16 five times; recordEne must hold exactly one entry.
        Assert.Contains("\"weaponId\":\"1\"", saved["invWeapon"]);
        Assert.Contains("\"armorId\":\"1\"", saved["invArmor"]);
        Assert.Contains("\"sealId\":\"1\"", saved["invSeal"]);
        foreach (string f in new[] { "2", "1002", "2002", "3002", "4001" }) Assert.Contains("\"fashionId\":\"" + f + "\"", saved["invFashion"]);
        Assert.Contains("\"itemId\":\"34\",\"itemCount\":\"2\"", saved["invItem"]);
        Assert.Contains("\"itemId\":\"16\",\"itemCount\":\"5\"", saved["invItem"]);
        Assert.Contains("\"set_face\":2", saved["dcset"]);
        Assert.Equal("{\"1012\":\"True\"}", saved["recordEne"]);

        // Restarting from the title with a save whose tutorial value is 50 must lead to the
        // Tutorial scene again, with no bgm_04 in Err.
        play.Run("click Sprite-TitleScreen", "wait 3");
        Assert.Contains("scene Tutorial", play.Err);
        Assert.DoesNotContain("bgm_04", play.Err);
    }

    [Fact]
    public void EachCheckedMistakeSaysWhichAndSendsNothing()
    {
        using var play = new Play();
        string[] ok = { "show PopupRegistConf", "click PopupRegistConf/Button-Ok", "show Sprite-RegistBg" };
        // Each round adds one field: an empty form, then account "abc", password "pw", the name,
        // the Boy sprite, and finally account "abcdef". Round 5 still fails with every field
        // filled until the account grows from 3 to 6 characters, and round 6 then stops on the
        // 2-character password.
        play.Run(ToRegister.Concat(new[] { "click Button-Confirm" }).Concat(ok)
            .Concat(new[] { "type Account/Input abc", "click Button-Confirm" }).Concat(ok)
            .Concat(new[] { "type Password/Input pw", "click Button-Confirm" }).Concat(ok)
            .Concat(new[] { "type Name/Input Hero", "click Button-Confirm" }).Concat(ok)
            .Concat(new[] { "click Sprite-Boy", "click Button-Confirm" }).Concat(ok)
            .Concat(new[] { "type Account/Input abcdef", "click Button-Confirm" }).Concat(ok).ToArray());
        string[] said = { "アカウントが未入力です", "パスワードが未入力です", "キャラクター名が未入力です", "性別が未選択です",
                          "アカウントの文字数が不足しています", "パスワードの文字数が不足しています" };
        for (int i = 0; i < said.Length; i++)
        {
            // The i + 1 argument picks the (i + 1)th occurrence of the show command, which pairs
            // each popup with its round.
            string[] popup = play.After("show PopupRegistConf", i + 1);
            Assert.Contains(popup, l => l.EndsWith("Label-ConfirmText label=\"" + said[i] + "\""));
            // An error popup carries no Button-Ng, and after Ok the form's Scroll View is back
            // with no popup left.
            Assert.DoesNotContain(popup, l => l.EndsWith("/Button-Ng"));
            string[] after = play.After("show Sprite-RegistBg", i + 1);
            Assert.DoesNotContain(after, l => l.Contains("PopupRegistConf"));
            Assert.Contains(after, l => l.EndsWith("Sprite-RegistBg/Scroll View"));
        }
        // The server still holds 3 users, so none of the six confirms created an account.
        Assert.Equal(3, play.Server.Users.Count);
    }

    [Fact]
    public void AnAccountTheServerHasShowsTheErrorPopup()
    {
        using var play = new Play();
        // mikan01 is an account the test server already has.
        play.Run(ToRegister.Concat(Fill("Sprite-Boy", "mikan01", "secret99", "Newcomer"))
            .Concat(new[] { "click PopupRegistConf/Button-Ok", "wait 0.5", "show Sprite-RegistBg", "click PopupRegistError/Button-Ok", "show Sprite-RegistBg" }).ToArray());
        Assert.Contains(play.After("show Sprite-RegistBg"), l => l.EndsWith("PopupRegistError/Label-ConfirmText label=\"既に同一のアカウント名が存在する為、アカウント作成に失敗しました\""));
        Assert.DoesNotContain(play.After("show Sprite-RegistBg", 2), l => l.Contains("PopupRegist"));
        // When the server refuses the account, no status is saved and the tutorial never starts.
        Assert.Null(play.Status());
        Assert.DoesNotContain("scene Tutorial", play.Err);
    }
}
