// Stand-in for the game's server: a real HTTP server on loopback. It takes the form POSTs the game
// sends to /app, dispatches on their `type` and answers in the JSON shape each caller parses, from
// what it keeps (users and what later requests add), seeded from seed.json beside it. Nothing is a
// fixed answer: what a request changes, later requests see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;

public sealed partial class GameServer : IDisposable
{
    public sealed partial class User
    {
        public int user_id;
        public string acc, pw, name;
        public int sex, level = 1, atk;
        // The character as 1303 last stored it: weapon and avatar ids.
        public int wep = 1, head, face, accessary = 4001, top, btm;
        public DateTime lastLogin = DateTime.Now;
        // Friends' ids, and the ids of the players whose friend requests wait for this user.
        public readonly List<int> friends = new List<int>();
        public readonly List<int> requests = new List<int>();
        // How often friends called this user as support, and when last (a called player rests).
        public int call_count;
        public DateTime calledAt = DateTime.MinValue;
        public readonly List<int> notices = new List<int>();
        public bool freeGachaUsed, newsRead;
        public DateTime miniGameDay;
        // Rewards the server holds for the user (kind 1-7 and value), each handed out once.
        public readonly Queue<int[]> operations = new Queue<int[]>();
    }

    readonly HttpListener listener = new HttpListener();
    readonly Thread loop;
    readonly object gate = new object();
    readonly Dictionary<string, Func<Dictionary<string, string>, object>> handlers;

    public readonly List<User> Users = new List<User>();
    readonly JsonNode seed;

    // The requests that the later parts of the game add, each in its own file: they add their
    // handlers (and read their part of the seed data).
    partial void QuestHandlers();
    partial void BattleHandlers();
    partial void ShopHandlers();
    partial void FriendHandlers();
    partial void SpecialHandlers();
    public string Address { get; }

    public GameServer(int port)
    {
        Address = "http://127.0.0.1:" + port;
        seed = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        Seed(seed);
        handlers = new Dictionary<string, Func<Dictionary<string, string>, object>>
        {
            ["1000"] = UserEdit,
            ["1020"] = Notices,
            ["1030"] = UserOperation,
            ["4"] = f => List(new Dictionary<string, object> { ["status"] = "OK", ["now"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }),
        };
        QuestHandlers();
        BattleHandlers();
        ShopHandlers();
        FriendHandlers();
        SpecialHandlers();
        listener.Prefixes.Add(Address + "/");
        listener.Start();
        loop = new Thread(Serve) { IsBackground = true };
        loop.Start();
    }

    public readonly List<JsonNode> News = new List<JsonNode>();

    void Seed(JsonNode seed)
    {
        foreach (JsonNode p in seed["players"].AsArray())
            Users.Add(new User
            {
                user_id = (int)p["user_id"], acc = (string)p["acc"], pw = "", name = (string)p["name"],
                sex = (int)p["sex"], level = (int)p["level"], atk = (int)p["atk"],
                wep = (int)p["wep"], head = (int)p["head"], face = (int)p["face"], top = (int)p["top"], btm = (int)p["btm"],
            });
        foreach (JsonNode n in seed["news"].AsArray()) News.Add(n);
        foreach (JsonNode o in seed["operations"].AsArray())
            UserById((int)o["user_id"]).operations.Enqueue(new[] { (int)o["type"], (int)o["set_value"] });
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext ctx;
            try { ctx = listener.GetContext(); }
            catch (Exception) { return; }
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(kv => kv.Split('=', 2))
                .ToDictionary(kv => WebUtility.UrlDecode(kv[0]), kv => kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "");
            object answer = null;
            if (ctx.Request.Url.AbsolutePath == "/app" && form.TryGetValue("type", out string type) && handlers.TryGetValue(type, out var handler))
                lock (gate) answer = handler(form);
            if (answer == null) ctx.Response.StatusCode = 404;
            byte[] bytes = Encoding.UTF8.GetBytes(answer as string ?? JsonSerializer.Serialize(answer, new JsonSerializerOptions { IncludeFields = true }));
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    static readonly Regex accountChars = new Regex("^[A-Za-z0-9_]+$");
    static readonly Regex nameRefused = new Regex("[<>&\"'\\\\\\p{C}]");

    // 1000 (act_type "ins"): a new account. [{status "OK", user_id}] or [{status "NG", err}]:
    // 1 the account is taken, 2 a character it does not accept, 4 the name is taken.
    object UserEdit(Dictionary<string, string> f)
    {
        if (f.GetValueOrDefault("act_type") != "ins") return null;
        string acc = f.GetValueOrDefault("acc", ""), pw = f.GetValueOrDefault("pw", ""), name = f.GetValueOrDefault("nm", "");
        int err = 0;
        if (!accountChars.IsMatch(acc) || !accountChars.IsMatch(pw) || name.Length == 0 || nameRefused.IsMatch(name)) err = 2;
        else if (Users.Any(u => u.acc == acc)) err = 1;
        else if (Users.Any(u => u.name == name)) err = 4;
        if (err != 0) return new object[] { new Dictionary<string, object> { ["status"] = "NG", ["err"] = err } };
        int sex = int.Parse(f.GetValueOrDefault("se", "1"));
        var user = new User { user_id = Users.Max(u => u.user_id) + 1, acc = acc, pw = pw, name = name, sex = sex, atk = 80, head = 1000 + sex, face = sex, top = 2000 + sex, btm = 3000 + sex };
        Users.Add(user);
        return new object[] { new Dictionary<string, object> { ["status"] = "OK", ["user_id"] = user.user_id } };
    }

    static object[] List(params Dictionary<string, object>[] entries) { return entries; }

    // A called support rests this long before another call.
    static readonly TimeSpan rest = TimeSpan.FromMinutes(30);

    /// <summary>A player as the friend and support lists show one: name, atk, level, avatar ids, rest and login texts.</summary>
    static Dictionary<string, object> Card(User u)
    {
        TimeSpan left = u.calledAt + rest - DateTime.Now;
        return new Dictionary<string, object>
        {
            ["name"] = u.name, ["atk"] = u.atk, ["level"] = u.level, ["call_count"] = u.call_count,
            ["head_id"] = u.head, ["face_id"] = u.face, ["accessary_id"] = u.accessary, ["top_id"] = u.top, ["bottom_id"] = u.btm, ["weapon_id"] = u.wep,
            ["u_time"] = left > TimeSpan.Zero ? left.ToString(@"mm\:ss") : "",
            ["login_text"] = u.lastLogin.ToString("yyyy/MM/dd HH:mm"),
        };
    }

    /// <summary>The user with that id; an id the server has not seen yet gets an empty record.</summary>
    public User UserById(int id)
    {
        User user = Users.FirstOrDefault(u => u.user_id == id);
        if (user == null) Users.Add(user = new User { user_id = id, acc = "", pw = "", name = "" });
        return user;
    }

    /// <summary>The user who sent the request; a request is a sign of life (the login time).</summary>
    User Caller(Dictionary<string, string> f)
    {
        User user = UserById(int.Parse(f.GetValueOrDefault("user_id", "0")));
        user.lastLogin = DateTime.Now;
        return user;
    }

    // 1020: the user's notice ids, one entry each, the first with the status and the flags gacha
    // (the free casual draw is used), news (news not read yet) and mini_game (the logic puzzle was
    // played today). Without notices the status is NONE. Besides the kept ones: 1 while a friend
    // gift is earned and not taken, 2 while today's login gift is not taken.
    object Notices(Dictionary<string, string> f)
    {
        User user = Caller(f);
        var notices = new List<int>(user.notices);
        if (FriendGiftWaiting(user) != null) notices.Add(1);
        if (user.loginGiftDay != DateTime.Today) notices.Add(2);
        var first = new Dictionary<string, object>
        {
            ["status"] = notices.Count > 0 ? "OK" : "NONE",
            ["gacha"] = user.freeGachaUsed,
            ["news"] = News.Count > 0 && !user.newsRead,
            ["mini_game"] = user.miniGameDay == DateTime.Today,
        };
        var entries = new List<Dictionary<string, object>> { first };
        for (int i = 0; i < notices.Count; i++)
        {
            if (i > 0) entries.Add(new Dictionary<string, object>());
            entries[i]["notice_id"] = notices[i];
        }
        return entries;
    }

    // 1030: a reward the server holds for the user (type 1-7, set_value), once; NG when none.
    object UserOperation(Dictionary<string, string> f)
    {
        User user = Caller(f);
        if (user.operations.Count == 0) return List(new Dictionary<string, object> { ["status"] = "NG" });
        int[] op = user.operations.Dequeue();
        return List(new Dictionary<string, object> { ["status"] = "OK", ["type"] = op[0], ["set_value"] = op[1] });
    }

    public void Dispose()
    {
        listener.Close();
    }
}
