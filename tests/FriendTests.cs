/*
 * Drives the Friend page of a registered player and checks both the screen and the server's user
 * lists. OnFriendPage writes friendships on both sides and requests on the player's side only,
 * then opens the page from the footer. It returns the Play without disposing it, so each test
 * wraps it in using, which stops the server and deletes the save folder. Do returns each command's
 * echo too, which is why a missing row is read at index 1.
 */
using System.Linq;
using Xunit;

public class FriendTests
{
    // A registered player on the Friend page, with the seed players' ids as friends and requests.
    static (Play, GameServer.User) OnFriendPage(int[] friends, int[] requests)
    {
        var play = new Play();
        GameServer.User user = play.Registered();
        foreach (int id in friends)
        {
            // A friendship goes onto both server records so either side's list shows it.
            user.friends.Add(id);
            play.Server.UserById(id).friends.Add(user.user_id);
        }
        user.requests.AddRange(requests);
        // Notice 3 marks pending requests and is added only when there are any.
        if (requests.Length > 0) user.notices.Add(3);
        // The footer band at x 370 opens the Friend page.
        play.Menu().Do("tap 370 50", "wait 2.2");
        return (play, user);
    }

    [Fact]
    public void TheFriendListShowsFriendsAndADetailAndRemovesAFriendAfterTheConfirm()
    {
        var (play, user) = OnFriendPage(new[] { 101, 103 }, new int[0]);
        using (play)
        {
            GameServer.User sora = play.Server.UserById(103);
            // User 103 is set as called four times just now, so it is resting.
            sora.call_count = 4;
            sora.calledAt = System.DateTime.Now;
            play.Do("click Button-FriCheck", "wait 0.5");
            Assert.Equal("2", play.Label("Label-CountNow"));
            Assert.Equal("Mikan", play.Label("Button-FriendData_01/Label-Name"));
            Assert.StartsWith("最終ログイン ", play.Label("Button-FriendData_01/Sprite-LastLogin"));
            Assert.Contains("Panel-Menu/Friend/FriendList/Scroll View/Grid-DispFriendList/Button-FriendData_01/TrimView/FriendCharaIcon/Sprite-Face sprite=AvatarAtlas:fashion_0002",
                play.Do("show Button-FriendData_01"));
            // The second row shows the rest countdown, in the 29:5x range when read shortly after
            // calledAt was set.
            Assert.StartsWith("休憩中   あと 29:5", play.Label("Button-FriendData_02/Sprite-LastLogin"));

            play.Do("click Button-FriendData_02");
            Assert.Equal("4", play.Label("FriendDetail/Sprite-DetailSupport/Label-CallCnt"));
            Assert.Equal("Sora", play.Label("FriendDetail/Sprite-DetailSupport/Label-Name"));
            Assert.Equal("260", play.Label("FriendDetail/Sprite-DetailSupport/Label-Atk"));

            // Back to the list, then the remove button on row 1, user 101.
            play.Do("click Sprite-TitleFriend/Button-back", "click Button-FriendData_01/Sprite-RemoveBtn");
            Assert.Equal("フレンドを解除します\\nよろしいですか？", play.Label("PopupFriendCancel/Label-ConfirmText"));
            // Confirm the removal and reopen the list so it is rebuilt.
            play.Do("click PopupFriendCancel/Button-Ok", "wait 0.5", "click Button-FriCheck", "wait 0.5");
            Assert.Equal("Sora", play.Label("Button-FriendData_01/Label-Name"));
            // Index 1 is the first line after the echo.
            Assert.Equal("not found: Button-FriendData_02", play.Do("show Button-FriendData_02")[1]);
            play.Stop();
            Assert.Equal(new[] { 103 }, user.friends);
            // Removal clears both sides.
            Assert.Empty(play.Server.UserById(101).friends);
            Assert.DoesNotContain("Exception", play.Err);
        }
    }

    [Fact]
    public void ARequestIsAcceptedWithTheSuccessPopupAndAnotherRejectedAfterTheConfirm()
    {
        var (play, user) = OnFriendPage(new int[0], new[] { 102, 103 });
        using (play)
        {
            // The permit button carries notice badge 3 while requests are pending.
            Assert.Contains("Panel-Menu/Friend/FriendTopObj/Button-FriPermit/Background/Notice3", play.Do("show FriendTopObj"));
            play.Do("click Button-FriPermit", "wait 0.5", "click Button-FriendData_01/Sprite-Agree");
            Assert.Equal("このフレンドを承認します\\nよろしいですか？", play.Label("PopupFriendAgree/Label-ConfirmText"));
            play.Do("click PopupFriendAgree/Button-Ok", "wait 0.5");
            Assert.Equal("フレンド登録が成功しました！", play.Label("PopupFriendSuccess/Label-ConfirmText"));
            // The footer mark goes after the accept even though the server keeps notice 3 for the
            // remaining request.
            Assert.DoesNotContain("Panel-Menu/CommonParts/Sprite-Footer/NoticeMark_3", play.Do("show Sprite-Footer"));
            Assert.Equal(new[] { 102 }, user.friends);
            Assert.Equal(new[] { user.user_id }, play.Server.UserById(102).friends);
            Assert.Equal(new[] { 3 }, user.notices);

            // Reject row 1, now user 103, but answer No, so the request stays.
            play.Do("click PopupFriendSuccess/Button-Ok", "wait 0.2", "click Button-FriPermit", "wait 0.5", "click Button-FriendData_01/Sprite-Reject",
                "click PopupFriendReject/Button-Ng");
            Assert.Equal("Sora", play.Label("Button-FriendData_01/Label-Name"));
            // This time confirm; the request list comes back empty.
            play.Do("click Button-FriendData_01/Sprite-Reject", "click PopupFriendReject/Button-Ok", "wait 0.5", "click Button-FriPermit", "wait 0.5");
            Assert.Equal("not found: Button-FriendData_01", play.Do("show Button-FriendData_01")[1]);
            play.Stop();
            Assert.Empty(user.requests);
            // With no requests left, the server's notice is cleared as well.
            Assert.Empty(user.notices);
            Assert.Equal(new[] { 102 }, user.friends);
        }
    }

    [Fact]
    public void AcceptingWhenTheSendersListIsFullShowsTheErrorAndKeepsTheRequest()
    {
        var (play, user) = OnFriendPage(new int[0], new[] { 102 });
        using (play)
        {
            // Ids 500 to 549 give user 102 fifty friends, the full list the error reports.
            play.Server.UserById(102).friends.AddRange(Enumerable.Range(500, 50));
            play.Do("click Button-FriPermit", "wait 0.5", "click Button-FriendData_01/Sprite-Agree", "click PopupFriendAgree/Button-Ok", "wait 0.5");
            Assert.Equal("相手プレイヤーのフレンド数がMAXの為、フレンド登録に失敗しました", play.Label("PopupFriendError/Label-ConfirmText"));
            // A failed accept keeps the footer mark and the permit badge.
            Assert.Contains("Panel-Menu/CommonParts/Sprite-Footer/NoticeMark_3", play.Do("show Sprite-Footer"));
            play.Do("click PopupFriendError/Button-Ok", "wait 0.2");
            Assert.Contains("Panel-Menu/Friend/FriendTopObj/Button-FriPermit/Background/Notice3", play.Do("show Friend"));
            play.Stop();
            Assert.Equal(new[] { 102 }, user.requests);
            Assert.Empty(user.friends);
        }
    }

    [Fact]
    public void BackStepsFromADetailToItsListAndFromAListToTheTop()
    {
        var (play, user) = OnFriendPage(new[] { 101 }, new[] { 102 });
        using (play)
        {
            // Request list, detail of row 1, then back.
            play.Do("click Button-FriPermit", "wait 0.5", "click Button-FriendData_01", "click Sprite-TitleFriend/Button-back");
            string[] shown = play.Do("show Friend");
            Assert.Contains("Panel-Menu/Friend/FriendReqList/Scroll View/Grid-DispFriendList/Button-FriendData_01/Label-Name label=\"Kaede\"", shown);
            Assert.DoesNotContain("Panel-Menu/Friend/FriendDetail", shown);
            // From the list to the top, then the friend list and the detail of user 101.
            play.Do("click Sprite-TitleFriend/Button-back", "wait 0.1", "click Button-FriCheck", "wait 0.5", "click Button-FriendData_01");
            Assert.Equal("Mikan", play.Label("FriendDetail/Sprite-DetailSupport/Label-Name"));
            // Two backs: detail to list, then list to top.
            play.Do("click Sprite-TitleFriend/Button-back", "click Sprite-TitleFriend/Button-back", "wait 0.1");
            shown = play.Do("show Friend");
            Assert.Contains("Panel-Menu/Friend/Sprite-TitleFriend sprite=:title_friend", shown);
            Assert.Contains("Panel-Menu/Friend/FriendTopObj/Button-FriCheck", shown);
            Assert.DoesNotContain("Panel-Menu/Friend/Sprite-TitleFriend/Button-back", shown);
            Assert.DoesNotContain("Panel-Menu/Friend/FriendList", shown);
            play.Stop();
            Assert.DoesNotContain("Exception", play.Err);
        }
    }
}
