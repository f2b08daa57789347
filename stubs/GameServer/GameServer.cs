// Stands in for the game's own HTTP server (login, cloud sync, mail, sync config, the downloaded files) on 127.0.0.1: only the
// endpoints the game's request classes call, with users, data and mail kept in memory (stand-in; see README).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;
using Microsoft.Data.Sqlite;

namespace GameServerStandIn
{
    /// <summary>
    /// The server: Start(port) listens on http://127.0.0.1:port/, Stop() ends it. Answers use the game's
    /// envelope {"status","msg","data"} where data is a JSON text; the config endpoints answer plain JSON.
    /// </summary>
    public class GameServer
    {
        public const string OK = "success";
        public const string FAILED = "failed";
        const int EMAIL_SEND_GIFT_ADD = 1;
        const int EMAIL_FORCE_SET_DATA = 3;

        class User
        {
            public int Id;
            public string DeviceId = "";
            public int LoginType;
            public string Username = "";
            public string FullName = "";
            public JsonObject Data = new JsonObject();
            public JsonArray ChangeLog = new JsonArray();
            public string LastTimeSync = "";
            public HashSet<int> Read = new HashSet<int>();
            public HashSet<int> Claimed = new HashSet<int>();
        }

        readonly object gate = new object();
        readonly Dictionary<int, User> users = new Dictionary<int, User>();
        readonly List<JsonObject> mails = new List<JsonObject>();
        readonly string configText;
        readonly Dictionary<string, string> codeOfKey = new Dictionary<string, string>();
        readonly Dictionary<string, int> cateOfCode = new Dictionary<string, int>();
        readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        HttpListener listener;
        Thread thread;
        int nextUserId = 1;
        DateTime lastStamp = DateTime.MinValue;

        public int Port { get; private set; }
        public string Url { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>mailPath: JSON list of mails; configPath: the sync config rows (default: data/Resources' copy).</summary>
        public GameServer(string mailPath = null, string configPath = null)
        {
            if (!string.IsNullOrEmpty(mailPath))
            {
                foreach (JsonNode m in JsonNode.Parse(File.ReadAllText(mailPath)).AsArray())
                {
                    mails.Add(m.AsObject());
                }
            }
            configPath = configPath ?? FindUp("data/Resources/GameConfig/server_data_config_sync.txt");
            configText = configPath != null && File.Exists(configPath) ? File.ReadAllText(configPath) : "[]";
            foreach (JsonNode row in JsonNode.Parse(configText).AsArray())
            {
                codeOfKey[(string)row[0]] = (string)row[1];
                cateOfCode[(string)row[1]] = (int)row[3];
            }
            LoadFiles();
        }

        /// <summary>
        /// The files the game downloads, by path, built from data/: the promo database from its SQL, the config plist,
        /// and the six downloadable restaurants' bundles as blank placeholders.
        /// </summary>
        void LoadFiles()
        {
            string promoSql = FindUp("data/PromoteKBAndroid.sql");
            if (promoSql != null) files["/Android/PromoteKBAndroid.db"] = BuildDatabase(promoSql);
            string plist = FindUp("data/CookIT.plist");
            if (plist != null) files["/Android/CookIT.plist"] = File.ReadAllBytes(plist);
            foreach (string name in new[] { "cakeshop", "mexican", "donut", "subway", "seafood", "icream" })
            {
                files["/" + name + ".android"] = Encoding.UTF8.GetBytes("Blank placeholder of the " + name + " restaurant bundle (stand-in; see README).\n");
            }
        }

        static byte[] BuildDatabase(string sqlPath)
        {
            string db = Path.Combine(Path.GetTempPath(), "gameserver-" + Guid.NewGuid().ToString("N") + ".db");
            try
            {
                using (var connection = new SqliteConnection("Data Source=" + db))
                {
                    connection.Open();
                    using (SqliteCommand command = connection.CreateCommand())
                    {
                        command.CommandText = File.ReadAllText(sqlPath);
                        command.ExecuteNonQuery();
                    }
                }
                SqliteConnection.ClearAllPools();
                return File.ReadAllBytes(db);
            }
            finally
            {
                File.Delete(db);
            }
        }

        static string FindUp(string relative)
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, relative);
                    if (File.Exists(path)) return path;
                }
            }
            return null;
        }

        /// <summary>The id of the device-login user of that device, 0 when there is none.</summary>
        public int UserIdOfDevice(string deviceId)
        {
            lock (gate)
            {
                User u = users.Values.FirstOrDefault(x => x.DeviceId == deviceId);
                return u != null ? u.Id : 0;
            }
        }

        /// <summary>Listens on 127.0.0.1:port; port 0 takes a free one.</summary>
        public void Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            if (listener == null) return;
            listener.Close();
            listener = null;
        }

        void Serve()
        {
            var l = listener;
            while (l != null && l.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = l.GetContext(); }
                catch (Exception) { return; }
                try { Answer(ctx); }
                catch (Exception e) { Console.Error.WriteLine("GameServer: " + e.Message); }
            }
        }

        void Answer(HttpListenerContext ctx)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            NameValueCollection form = HttpUtility.ParseQueryString(body);
            form.Add(ctx.Request.QueryString);
            byte[] file;
            if (files.TryGetValue(ctx.Request.Url.AbsolutePath, out file))
            {
                ctx.Response.ContentType = "application/octet-stream";
                ctx.Response.ContentLength64 = file.Length;
                ctx.Response.OutputStream.Write(file, 0, file.Length);
                ctx.Response.Close();
                return;
            }
            string[] parts = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
            string text;
            int code = 200;
            lock (gate)
            {
                text = Handle(parts[0], form);
            }
            if (text == null)
            {
                code = 404;
                text = "not found";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = code;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        string Handle(string endpoint, NameValueCollection f)
        {
            switch (endpoint)
            {
                case "user_login_by_device_id": return LoginByDevice(f);
                case "user_login_by_cloud_username": return LoginByCloud(f);
                case "user_sync_data": return SyncData(f);
                case "user_get_user_data": return GetUserData(f);
                case "email_user_check_has_mail": return WithUser(f, u => Envelope(OK, "", new JsonObject { ["has_email"] = VisibleMails(u).Count(m => !u.Read.Contains(Id(m))) }));
                case "email_user_get": return WithUser(f, u => Envelope(OK, "", MailList(u)));
                case "email_user_read": return WithMail(f, (u, m) => { u.Read.Add(Id(m)); return Envelope(OK, "", new JsonObject()); });
                case "email_user_claim_gift": return WithMail(f, (u, m) => Claim(u, m, EMAIL_SEND_GIFT_ADD, true));
                case "email_user_claim_force_set": return WithMail(f, (u, m) => Claim(u, m, EMAIL_FORCE_SET_DATA, false));
                case "email_user_claim_force_set_success": return WithMail(f, (u, m) => Claim(u, m, EMAIL_FORCE_SET_DATA, true));
                case "config_md5": return new JsonObject { ["config_data_sync_type"] = Md5(configText) }.ToJsonString(Json);
                case "config_data_sync_type": return configText;
            }
            return null;
        }

        static string Envelope(string status, string msg, JsonNode data)
        {
            return new JsonObject { ["status"] = status, ["msg"] = msg, ["data"] = data.ToJsonString(Json) }.ToJsonString(Json);
        }

        static int Int(string s)
        {
            int v;
            return int.TryParse(s, out v) ? v : 0;
        }

        static string Md5(string text)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }

        string Stamp()
        {
            DateTime now = DateTime.UtcNow;
            if (now <= lastStamp) now = lastStamp.AddMilliseconds(1);
            lastStamp = now;
            return now.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        User NewUser(string deviceId)
        {
            var u = new User { Id = nextUserId++, DeviceId = deviceId ?? "" };
            users[u.Id] = u;
            return u;
        }

        User Find(NameValueCollection f)
        {
            User u;
            return users.TryGetValue(Int(f["user_id"]), out u) ? u : null;
        }

        string AllData(User u)
        {
            return new JsonObject { ["data"] = u.Data.DeepClone(), ["last_time_sync"] = u.LastTimeSync }.ToJsonString(Json);
        }

        int Basic(User u, string key)
        {
            string code;
            JsonNode v;
            return codeOfKey.TryGetValue(key, out code) && u.Data.TryGetPropertyValue(code, out v) && v != null ? Int(v.ToString()) : 0;
        }

        /// <summary>
        /// What the client must do with the user's server copy: push it if the server has none, nothing if the
        /// client last synced this very copy, pull it if the client holds the same progress or a fresh start,
        /// else let the player choose.
        /// </summary>
        void Decide(User u, JsonObject answer, string basicInfo, bool sameUser)
        {
            JsonNode basic = null;
            try { basic = JsonNode.Parse(string.IsNullOrEmpty(basicInfo) ? "{}" : basicInfo); } catch (Exception) { }
            string lastSync = basic?["last_time_sync"]?.ToString() ?? "";
            int levels = Int(basic?["levels"]?.ToString());
            int coins = Int(basic?["pCoin"]?.ToString());
            int gems = Int(basic?["pGem"]?.ToString());
            answer["need_force_push"] = 0;
            answer["need_pull"] = 0;
            answer["show_choice_popup"] = 0;
            if (u.Data.Count == 0)
            {
                answer["need_force_push"] = 1;
                return;
            }
            answer["all_data"] = AllData(u);
            if (sameUser && lastSync == u.LastTimeSync) return;
            bool sameProgress = levels == Basic(u, "Levels") && coins == Basic(u, "PlayerCoins") && gems == Basic(u, "PlayerGems1");
            if (sameProgress || (levels <= 1 && (!sameUser || lastSync == "")))
            {
                answer["need_pull"] = 1;
            }
            else
            {
                answer["show_choice_popup"] = 1;
            }
        }

        string LoginByDevice(NameValueCollection f)
        {
            string deviceId = f["device_id"];
            var answer = new JsonObject { ["need_create_new_device"] = 0, ["is_check_client_cloud_sync"] = 0 };
            if (string.IsNullOrEmpty(deviceId))
            {
                answer["need_create_new_device"] = 1;
                return Envelope(OK, "device id missing", answer);
            }
            User u = Find(f) ?? users.Values.FirstOrDefault(x => x.DeviceId == deviceId && x.LoginType == 0);
            bool same = u != null && u.Id == Int(f["user_id"]);
            if (u == null) u = NewUser(deviceId);
            answer["user_id"] = u.Id;
            answer["fullname"] = u.FullName;
            Decide(u, answer, f["basic_info"], same);
            return Envelope(OK, "", answer);
        }

        string LoginByCloud(NameValueCollection f)
        {
            int loginType = Int(f["login_type"]);
            string username = f["username"];
            if ((loginType != 1 && loginType != 2) || string.IsNullOrEmpty(username) || string.IsNullOrEmpty(f["token"]))
            {
                return Envelope(FAILED, "login_type, username and token are required", new JsonObject());
            }
            var answer = new JsonObject { ["need_create_new_device"] = 0, ["is_check_client_cloud_sync"] = 0, ["other_info"] = "", ["is_first_login_cloud"] = 0, ["relogin_cloud_as_new"] = 0 };
            User u = users.Values.FirstOrDefault(x => x.LoginType == loginType && x.Username == username);
            User current = Find(f);
            bool same = u != null && current != null && u.Id == current.Id;
            if (u == null)
            {
                u = current != null && current.LoginType == 0 ? current : NewUser(f["device_id"]);
                same = u == current;
                u.LoginType = loginType;
                u.Username = username;
                answer["is_first_login_cloud"] = 1;
            }
            else if (!same)
            {
                answer["relogin_cloud_as_new"] = 1;
            }
            if (!string.IsNullOrEmpty(f["fullname"])) u.FullName = f["fullname"];
            answer["user_id"] = u.Id;
            answer["fullname"] = u.FullName;
            Decide(u, answer, f["basic_info"], same);
            return Envelope(OK, "", answer);
        }

        string SyncData(NameValueCollection f)
        {
            User u = Find(f);
            var answer = new JsonObject { ["need_relogin"] = 0, ["show_choice_popup"] = 0, ["other_info"] = "" };
            if (u == null || (u.LoginType > 0 && (Int(f["login_type"]) != u.LoginType || f["username"] != u.Username)))
            {
                answer["need_relogin"] = 1;
                return Envelope(OK, "", answer);
            }
            bool force = f["is_force_update"] == "1";
            if (!force && u.Data.Count > 0 && (f["last_time_sync"] ?? "") != u.LastTimeSync)
            {
                answer["show_choice_popup"] = 1;
                answer["all_data"] = AllData(u);
                return Envelope(OK, "", answer);
            }
            JsonNode sync;
            try { sync = JsonNode.Parse(f["data_sync"] ?? ""); }
            catch (Exception) { return Envelope(FAILED, "data_sync is not JSON", new JsonObject()); }
            if (force) u.Data = new JsonObject();
            if (sync?["data"] is JsonObject data)
            {
                foreach (var pair in data)
                {
                    if (pair.Value == null) u.Data.Remove(pair.Key);
                    else u.Data[pair.Key] = pair.Value.DeepClone();
                }
            }
            if (sync?["change_log"] is JsonArray log)
            {
                foreach (JsonNode item in log) u.ChangeLog.Add(item?.DeepClone());
            }
            u.DeviceId = f["device_id"] ?? u.DeviceId;
            u.LastTimeSync = Stamp();
            answer["last_time_sync"] = u.LastTimeSync;
            return Envelope(OK, "", answer);
        }

        string GetUserData(NameValueCollection f)
        {
            User u = Find(f);
            if (u == null) return Envelope(FAILED, "unknown user", new JsonObject());
            int cate = Int(f["cate"] ?? "-1");
            var data = new JsonObject();
            foreach (var pair in u.Data)
            {
                int c;
                if (cate == -1 || (cateOfCode.TryGetValue(pair.Key, out c) && c == cate)) data[pair.Key] = pair.Value?.DeepClone();
            }
            string all = new JsonObject { ["data"] = data, ["last_time_sync"] = u.LastTimeSync }.ToJsonString(Json);
            return Envelope(OK, "", new JsonObject { ["all_data"] = all });
        }

        static int Id(JsonObject mail)
        {
            return (int)mail["id"];
        }

        /// <summary>Mail for everyone (no user_id) or for this user, not yet claimed and not expired.</summary>
        IEnumerable<JsonObject> VisibleMails(User u)
        {
            foreach (JsonObject m in mails)
            {
                int to = m["user_id"] != null ? (int)m["user_id"] : 0;
                string expire = m["expire_time"]?.ToString();
                DateTime end;
                bool expired = !string.IsNullOrEmpty(expire) && DateTime.TryParse(expire, out end) && end.ToUniversalTime() < DateTime.UtcNow;
                if ((to == 0 || to == u.Id) && !u.Claimed.Contains(Id(m)) && !expired) yield return m;
            }
        }

        JsonArray MailList(User u)
        {
            var list = new JsonArray();
            foreach (JsonObject m in VisibleMails(u))
            {
                list.Add(new JsonObject
                {
                    ["id"] = Id(m),
                    ["title"] = m["title"]?.ToString() ?? "",
                    ["content"] = m["content"]?.ToString() ?? "",
                    ["time_send"] = m["time_send"]?.ToString() ?? "",
                    ["sent_by"] = m["sent_by"]?.ToString() ?? "",
                    ["expire_time"] = m["expire_time"]?.ToString() ?? "",
                    ["email_type"] = m["email_type"] != null ? (int)m["email_type"] : 0,
                    ["is_read"] = u.Read.Contains(Id(m)) ? 1 : 0,
                    ["gift"] = m["gift"] != null ? m["gift"].ToJsonString(Json) : ""
                });
            }
            return list;
        }

        string WithUser(NameValueCollection f, Func<User, string> answer)
        {
            User u = Find(f);
            return u == null ? Envelope(FAILED, "unknown user", new JsonObject()) : answer(u);
        }

        string WithMail(NameValueCollection f, Func<User, JsonObject, string> answer)
        {
            return WithUser(f, u =>
            {
                int id = Int(f["email_id"]);
                JsonObject m = VisibleMails(u).FirstOrDefault(x => Id(x) == id);
                return m == null ? Envelope(FAILED, "no such mail", new JsonObject()) : answer(u, m);
            });
        }

        string Claim(User u, JsonObject m, int type, bool done)
        {
            if ((m["email_type"] != null ? (int)m["email_type"] : 0) != type || m["gift"] == null)
            {
                return Envelope(FAILED, "nothing to claim", new JsonObject());
            }
            u.Read.Add(Id(m));
            if (done) u.Claimed.Add(Id(m));
            return Envelope(OK, "", new JsonObject { ["user_id"] = u.Id, ["fullname"] = u.FullName });
        }
    }
}
