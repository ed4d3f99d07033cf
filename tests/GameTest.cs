using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the start does: the server stand-in, the scene, its first frame;
/// the log is captured. The game's singletons are made anew so that no cache carries over.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly GameServer server = Scene.StartServer();
    static readonly string host = NetConfig.HOST, data = server.DataFolder;
    static readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();

    /// <summary>An ad config whose slots have no codeId.</summary>
    protected const string NoCodeIds = "ad_config=[{\"adPlatform\":\"GDT\",\"codeGroup\":\"g1\",\"codeId\":\"\",\"slotName\":\"video\"},"
        + "{\"adPlatform\":\"GDT\",\"codeGroup\":\"g1\",\"codeId\":\"\",\"slotName\":\"banner\"},{\"adPlatform\":\"GDT\",\"codeGroup\":\"g1\",\"codeId\":\"\",\"slotName\":\"splash\"}]";

    protected GameTest()
    {
        Console.SetOut(log);
        NetConfig.HOST = host;
    }

    /// <summary>Starts the game; each "route=json" serves that route from a folder of the test's own instead.</summary>
    protected void Start(params string[] routes)
    {
        foreach (Type t in new[] { typeof(AdManager), typeof(GDTRewardAdUtil), typeof(GDTBannerAdUtil), typeof(GDTFeedAdUtil), typeof(GDTInterstitialAdUtil), typeof(GDTFullScreenAdUtil) })
            Reset(t);
        if (routes.Length > 0)
        {
            server.DataFolder = Directory.CreateTempSubdirectory().FullName;
            foreach (string route in routes)
                File.WriteAllText(Path.Combine(server.DataFolder, route.Split('=')[0] + ".json"), route.Substring(route.IndexOf('=') + 1));
        }
        Scene.Build();
        Engine.Frame();
    }

    /// <summary>Gives the singleton and the static caches of t new, empty values.</summary>
    protected static void Reset(Type t)
    {
        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => !f.IsLiteral))
            f.SetValue(null, Activator.CreateInstance(f.FieldType, true));
    }

    protected void Run(params string[] commands) { foreach (string c in commands) Scene.Run(c); }

    protected static T Get<T>(string path) { return Engine.Find(path, true).GetComponent<T>(); }

    protected static string TextOf(string path) { return Get<Text>(path).text; }

    protected static bool Active(string path) { return Engine.Find(path, true).activeInHierarchy; }

    protected int Count(string line) { return log.ToString().Split('\n').Count(l => l.TrimEnd() == line); }

    public void Dispose()
    {
        Console.SetOut(console);
        server.DataFolder = data;
        NetConfig.HOST = host;
    }
}
