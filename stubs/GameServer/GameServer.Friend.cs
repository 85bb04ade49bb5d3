// Stand-in for the game's server, the Friend page's requests: the friend list (1001), the requests
// waiting for the user (1002), removing a friend (1101), rejecting (1102) and accepting (1201) a
// request. The requests are those the battle's 1202 stored; a friend list holds at most
// seed "friend_max" players.
using System.Collections.Generic;
using System.Linq;

public sealed partial class GameServer
{
    partial void FriendHandlers()
    {
        int max = (int)seed["friend_max"];
        handlers["1001"] = f => Caller(f).friends.Select(id => With(Card(UserById(id)), "friend_user_id", id)).ToList();
        handlers["1002"] = f => Caller(f).requests.Select(id => With(Card(UserById(id)), "send_user_id", id)).ToList();
        handlers["1101"] = f =>
        {
            User user = Caller(f), friend = UserById(int.Parse(f.GetValueOrDefault("friend_id", "0")));
            user.friends.Remove(friend.user_id);
            friend.friends.Remove(user.user_id);
            return List(new Dictionary<string, object> { ["status"] = "OK" });
        };
        handlers["1102"] = f =>
        {
            User recv = Receiver(f);
            Handled(recv, int.Parse(f.GetValueOrDefault("send_user_id", "0")));
            return List(new Dictionary<string, object> { ["status"] = "OK" });
        };
        // Accept: both become friends; err 1 when the sender's list is full, 2 when no such request waits.
        handlers["1201"] = f =>
        {
            User recv = Receiver(f), send = UserById(int.Parse(f.GetValueOrDefault("send_user_id", "0")));
            int err = !recv.requests.Contains(send.user_id) ? 2 : send.friends.Count >= max ? 1 : 0;
            if (err != 0) return List(new Dictionary<string, object> { ["status"] = "NG", ["err"] = err });
            Handled(recv, send.user_id);
            Handled(send, recv.user_id);
            if (!recv.friends.Contains(send.user_id)) recv.friends.Add(send.user_id);
            if (!send.friends.Contains(recv.user_id)) send.friends.Add(recv.user_id);
            return List(new Dictionary<string, object> { ["status"] = "OK" });
        };
    }

    static Dictionary<string, object> With(Dictionary<string, object> card, string key, object value)
    {
        card[key] = value;
        return card;
    }

    /// <summary>The user who received the request (recv_user_id), the one who answers it.</summary>
    User Receiver(Dictionary<string, string> f)
    {
        User user = UserById(int.Parse(f.GetValueOrDefault("recv_user_id", "0")));
        user.lastLogin = System.DateTime.Now;
        return user;
    }

    // The request from that sender no longer waits; the footer's notice 3 goes with the last one.
    static void Handled(User recv, int sender)
    {
        recv.requests.Remove(sender);
        if (recv.requests.Count == 0) recv.notices.Remove(3);
    }
}
