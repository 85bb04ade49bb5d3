// The server stand-in's part for the Special page: the serial code campaign (5, 1203), the friend
// gifts earned by being called as support (1302, the list 2), the daily login gift (1212), the news
// (3) and the day's logic puzzle play (1214).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

public sealed partial class GameServer
{
    public sealed partial class User
    {
        // The day the login gift was last taken, and how many friend gifts were taken (in gift_id order).
        public DateTime loginGiftDay;
        public int friendGiftsTaken;
    }

    // The seed's serial codes that were typed already: each gives its reward once.
    readonly HashSet<string> usedSerials = new HashSet<string>();

    // A friend gift is earned when the user was called as support gift_id * 5 times.
    const int callsPerGift = 5;
    List<JsonNode> gifts;

    /// <summary>The next friend gift, when the user has earned it and not taken it yet; else null.</summary>
    JsonNode FriendGiftWaiting(User user)
    {
        JsonNode gift = gifts.Skip(user.friendGiftsTaken).FirstOrDefault();
        return gift != null && (int)gift["gift_id"] * callsPerGift <= user.call_count ? gift : null;
    }

    partial void SpecialHandlers()
    {
        List<string> serials = seed["serial_codes"].AsArray().Select(s => (string)s).ToList();
        gifts = seed["friend_gifts"].AsArray().OrderBy(g => (int)g["gift_id"]).ToList();

        // 5: [{serial_disp}]: the serial code button shows while a code is left.
        handlers["5"] = f => List(new Dictionary<string, object> { ["serial_disp"] = serials.Any(s => !usedSerials.Contains(s)) });

        // 1203: the raw body true for an unused code of the seed, else {error_code 2}.
        handlers["1203"] = f =>
        {
            Caller(f);
            string serial = f.GetValueOrDefault("serial", "");
            if (!serials.Contains(serial) || !usedSerials.Add(serial)) return new Dictionary<string, object> { ["error_code"] = 2 };
            return "true";
        };

        // 1302: the next friend gift earned and not taken: [{status OK, type, item_id, count}], or
        // [{status NG, error_code 1}].
        handlers["1302"] = f =>
        {
            User user = Caller(f);
            JsonNode gift = FriendGiftWaiting(user);
            if (gift == null) return List(new Dictionary<string, object> { ["status"] = "NG", ["error_code"] = 1 });
            user.friendGiftsTaken++;
            return List(new Dictionary<string, object> { ["status"] = "OK", ["type"] = (int)gift["type"], ["item_id"] = (int)gift["item_id"], ["count"] = (int)gift["count"] });
        };

        // 2: the friend gifts: gift_id, type, item_id, count.
        handlers["2"] = f => gifts;

        // 1212: the login gift, once a day: [{status OK}], then [{status NG, error_code 1}].
        handlers["1212"] = f =>
        {
            User user = Caller(f);
            if (user.loginGiftDay == DateTime.Today) return List(new Dictionary<string, object> { ["status"] = "NG", ["error_code"] = 1 });
            user.loginGiftDay = DateTime.Today;
            return List(new Dictionary<string, object> { ["status"] = "OK" });
        };

        // 3: the news: news_id, created_at, title, contents.
        handlers["3"] = f => News;

        // 1214: today's logic puzzle is played (the notices' mini_game flag).
        handlers["1214"] = f =>
        {
            Caller(f).miniGameDay = DateTime.Today;
            return List(new Dictionary<string, object> { ["status"] = "OK" });
        };
    }
}
