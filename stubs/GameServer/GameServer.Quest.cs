// The game server stand-in's requests of the Quest page: the support list (1003), clearing the
// notices (1103), the character's info (1303) and the quest progress (1231).
using System;
using System.Collections.Generic;
using System.Linq;

public sealed partial class GameServer
{
    public sealed partial class User
    {
        // Quest number -> cleared, as 1231 last stored it.
        public readonly Dictionary<int, bool> questProgress = new Dictionary<int, bool>();
    }

    // Other players within this many levels are offered as supports.
    const int supportLevels = 5;

    partial void QuestHandlers()
    {
        handlers["1003"] = SupportList;
        handlers["1103"] = f => { Caller(f).notices.Clear(); return List(new Dictionary<string, object> { ["status"] = "OK" }); };
        handlers["1303"] = UpdateCharacter;
        handlers["1231"] = QuestProgress;
    }

    // 1003: the user's friends, then other players near its level.
    object SupportList(Dictionary<string, string> f)
    {
        User user = Caller(f);
        int lv = int.Parse(f.GetValueOrDefault("lv", "1"));
        var near = Users.Where(u => u != user && u.name != "" && !user.friends.Contains(u.user_id) && Math.Abs(u.level - lv) <= supportLevels);
        return user.friends.Select(UserById).Select(u => Support(u, true)).Concat(near.Select(u => Support(u, false))).ToList();
    }

    static Dictionary<string, object> Support(User u, bool friend)
    {
        Dictionary<string, object> card = Card(u);
        card["friend"] = friend;
        card["sup_user_id"] = u.user_id;
        card["use_time"] = card["u_time"];
        return card;
    }

    // 1303: the character's level, attack, weapon and avatar, seen by the friend and support lists.
    object UpdateCharacter(Dictionary<string, string> f)
    {
        User u = Caller(f);
        int Field(string key, int old) { return int.TryParse(f.GetValueOrDefault(key), out int v) ? v : old; }
        u.level = Field("level", u.level);
        u.atk = Field("atk", u.atk);
        u.wep = Field("wep", u.wep);
        u.head = Field("head", u.head);
        u.face = Field("face", u.face);
        u.accessary = Field("acc", u.accessary);
        u.top = Field("top", u.top);
        u.btm = Field("btm", u.btm);
        return List(new Dictionary<string, object> { ["status"] = "OK" });
    }

    // 1231: the quest progress (quest_cnt, quest_1 ... quest_N).
    object QuestProgress(Dictionary<string, string> f)
    {
        User u = Caller(f);
        int count = int.Parse(f.GetValueOrDefault("quest_cnt", "0"));
        for (int i = 1; i <= count; i++) u.questProgress[i] = bool.Parse(f.GetValueOrDefault("quest_" + i, "false"));
        return List(new Dictionary<string, object> { ["status"] = "OK" });
    }
}
