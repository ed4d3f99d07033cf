// Stand-in for the game's server, which cannot be had here: an HttpListener on the loopback
// address it is given, answering GET <route> from <DataFolder>/<route>.json as
// {"code":0,"msg":"","data":...}. With page and size in the query and a list as data, data is
// {"count": number of pages, "list": that page}. An unknown route answers code 404.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

public class GameServer : IDisposable
{
    private HttpListener listener = new HttpListener();

    /// <summary>Where the route files are read from; a test may point it at its own.</summary>
    public string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");

    /// <summary>Starts serving host (e.g. "http://127.0.0.1:5000/") on a thread of its own.</summary>
    public GameServer(string host)
    {
        listener.Prefixes.Add(host);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    private void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
            byte[] body = Encoding.UTF8.GetBytes(Answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request.QueryString["page"], context.Request.QueryString["size"]));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }

    private string Answer(string route, string page, string size)
    {
        var answer = new JsonData();
        string file = Path.Combine(DataFolder, route + ".json");
        if (!File.Exists(file))
        {
            answer["code"] = 404;
            answer["msg"] = "no such route: " + route;
            return answer.ToJson();
        }
        JsonData data = JsonMapper.ToObject(File.ReadAllText(file));
        if (page != null && size != null && data.IsArray)
        {
            int from = (int.Parse(page) - 1) * int.Parse(size);
            var list = new JsonData();
            list.SetJsonType(JsonType.Array);
            for (int i = Math.Max(from, 0); i < Math.Min(from + int.Parse(size), data.Count); i++) list.Add(data[i]);
            var paged = new JsonData();
            paged["count"] = (data.Count + int.Parse(size) - 1) / int.Parse(size);
            paged["list"] = list;
            data = paged;
        }
        answer["code"] = 0;
        answer["msg"] = "";
        answer["data"] = data;
        return answer.ToJson();
    }

    public void Dispose() { listener.Close(); }
}
