using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using LitJson;

/// <summary>
/// 网络请求. The server answers {code, msg, data}; code 0 hands data to success, any other code,
/// or a request that fails, goes to fail(code, msg).
/// </summary>
public class HttpTool {
    private static HttpTool singleInstance = new HttpTool();
    private HttpClient client = new HttpClient();

    private HttpTool() {
    }

    public static HttpTool Instance {
        get { return singleInstance; }
    }

    public void _Get<T>(string url, Dictionary<string, object> data, Action<T> success, Action<string, string> fail) {
        string query = data == null ? "" : "?" + string.Join("&", data.Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value + "")));
        JsonData answer;
        try {
            HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, NetConfig.HOST + url + query));
            answer = JsonMapper.ToObject(new StreamReader(response.Content.ReadAsStream()).ReadToEnd());
        } catch (Exception e) {
            fail("-1", e.Message);
            return;
        }
        if ((int)answer["code"] != 0) {
            fail(answer["code"].ToString(), (string)answer["msg"]);
            return;
        }
        success(answer["data"] == null ? default(T) : JsonMapper.ToObject<T>(answer["data"].ToJson()));
    }
}
