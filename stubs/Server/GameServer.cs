// Stand-in for the game's server: a small HTTP program on the loopback address that answers what
// WebManageController posts. It creates accounts, keeps each account's paid magatama count and
// ads flag in memory, answers handshakes, and refuses every purchase receipt (there is no store
// to check receipts with).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

public class GameServer
{
    private class Account
    {
        public string loginHash;
        public int magatama;
        public bool ads;
    }

    private readonly HttpListener _listener = new HttpListener();
    private readonly Dictionary<int, Account> _accounts = new Dictionary<int, Account>();
    private readonly object _lock = new object();
    private int _lastId = 0;

    private GameServer(int port)
    {
        _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
    }

    /// <summary>Starts answering on http://127.0.0.1:port/ until Stop.</summary>
    public static GameServer Start(int port)
    {
        GameServer server = new GameServer(port);
        server._listener.Start();
        Task.Run(server.Loop);
        return server;
    }

    public void Stop()
    {
        _listener.Stop();
        _listener.Close();
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
        Start(port);
        Console.WriteLine("server listening on http://127.0.0.1:" + port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    private async Task Loop()
    {
        while (_listener.IsListening) {
            HttpListenerContext ctx;
            try {
                ctx = await _listener.GetContextAsync();
            } catch (HttpListenerException) {
                return;
            } catch (ObjectDisposedException) {
                return;
            } catch (InvalidOperationException) {
                return;
            }
            try {
                Handle(ctx);
            } catch (Exception e) {
                // e.g. a request the listener already refused, or a client that went away
                Console.Error.WriteLine("request failed: " + e.Message);
            }
        }
    }

    private void Handle(HttpListenerContext ctx)
    {
        Dictionary<string, string> form = ReadForm(ctx.Request);
        string path = ctx.Request.Url.AbsolutePath.Trim('/');
        int code = 200;
        Dictionary<string, object> answer;
        lock (_lock) {
            switch (path) {
                case "user/create": answer = CreateUser(); break;
                case "user/handshake": answer = HandShake(form); break;
                case "user/magatama": answer = SetMagatama(form); break;
                case "user/ads": answer = SetAds(form); break;
                case "purchase/app":
                case "purchase/google":
                    answer = new Dictionary<string, object> { { "status", "NG" }, { "message", "receipt not verified" } };
                    break;
                default:
                    code = 404;
                    answer = Ng();
                    break;
            }
        }

        byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
        ctx.Response.StatusCode = code;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.ContentLength64 = body.Length;
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    // user/create: a new account
    private Dictionary<string, object> CreateUser()
    {
        _lastId++;
        Account acc = new Account();
        acc.loginHash = Convert.ToHexString(RandomNumberGenerator.GetBytes(16)).ToLowerInvariant();
        _accounts.Add(_lastId, acc);
        return new Dictionary<string, object> { { "status", "OK" }, { "user_id", _lastId }, { "login_hash", acc.loginHash } };
    }

    // user/handshake: the account's kept values
    private Dictionary<string, object> HandShake(Dictionary<string, string> form)
    {
        Account acc = FindAccount(form);
        if (acc == null) {
            return Ng();
        }
        return new Dictionary<string, object> { { "status", "OK" }, { "magatama", acc.magatama }, { "ads", acc.ads } };
    }

    // user/magatama: keeps the paid count
    private Dictionary<string, object> SetMagatama(Dictionary<string, string> form)
    {
        Account acc = FindAccount(form);
        int magatama;
        if (acc == null || !form.ContainsKey("magatama") || !int.TryParse(form["magatama"], out magatama)) {
            return Ng();
        }
        acc.magatama = magatama;
        return new Dictionary<string, object> { { "status", "OK" }, { "magatama", acc.magatama } };
    }

    // user/ads: keeps the flag ("1" on, otherwise off)
    private Dictionary<string, object> SetAds(Dictionary<string, string> form)
    {
        Account acc = FindAccount(form);
        if (acc == null || !form.ContainsKey("ads")) {
            return Ng();
        }
        acc.ads = form["ads"] == "1";
        return new Dictionary<string, object> { { "status", "OK" }, { "ads", acc.ads } };
    }

    private Account FindAccount(Dictionary<string, string> form)
    {
        string idText;
        string hash;
        int id;
        Account acc;
        if (!form.TryGetValue("user_id", out idText) || !form.TryGetValue("login_hash", out hash)
            || !int.TryParse(idText, out id) || !_accounts.TryGetValue(id, out acc) || acc.loginHash != hash) {
            return null;
        }
        return acc;
    }

    private static Dictionary<string, object> Ng()
    {
        return new Dictionary<string, object> { { "status", "NG" } };
    }

    // The posted form (application/x-www-form-urlencoded)
    private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        if (!request.HasEntityBody) {
            return form;
        }
        string text;
        using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) {
            text = reader.ReadToEnd();
        }
        foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            string value = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
            form[key] = value;
        }
        return form;
    }
}
