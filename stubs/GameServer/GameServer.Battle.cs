// The game server stand-in's requests of the battle: the support's friend-request state (1004),
// sending a friend request (1202) and a friend's call count (1301).
using System;
using System.Collections.Generic;

public sealed partial class GameServer
{
    partial void BattleHandlers()
    {
        handlers["1004"] = SupportRequested;
        handlers["1202"] = SendFriendRequest;
        handlers["1301"] = CallFriend;
    }

    // 1004 (user_id: the support, own_id: the player): has the player already asked the support to
    // be friends (req_flg), with the support's card; no records for a player it does not hold.
    object SupportRequested(Dictionary<string, string> f)
    {
        User support = Users.Find(u => u.user_id == int.Parse(f["user_id"]));
        if (support == null) return "null";
        Dictionary<string, object> card = Card(support);
        card["user_id"] = support.user_id;
        card["req_flg"] = support.requests.Contains(int.Parse(f["own_id"]));
        return List(card);
    }

    // 1202: a friend request from send_user_id to recv_user_id, kept until the receiver answers;
    // the receiver's footer shows notice 3 while one waits.
    object SendFriendRequest(Dictionary<string, string> f)
    {
        int from = int.Parse(f["send_user_id"]);
        UserById(from).lastLogin = DateTime.Now;
        User to = UserById(int.Parse(f["recv_user_id"]));
        if (!to.requests.Contains(from) && !to.friends.Contains(from)) to.requests.Add(from);
        if (!to.notices.Contains(3)) to.notices.Add(3);
        return List(new Dictionary<string, object> { ["status"] = "OK" });
    }

    // 1301: the friend who supported the player is called once more, and rests a while.
    object CallFriend(Dictionary<string, string> f)
    {
        Caller(f);
        User friend = UserById(int.Parse(f["friend_user_id"]));
        friend.call_count += int.Parse(f.GetValueOrDefault("call_count", "1"));
        friend.calledAt = DateTime.Now;
        return List(new Dictionary<string, object> { ["status"] = "OK" });
    }
}
