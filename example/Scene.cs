// The start's part of the engine: builds the objects that the game's scene holds, with their
// fields wired, and runs a player's taps on them, one frame each.
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using DG.Tweening;
using LitJson;
using Tencent.GDT;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene ties the example to the game's code. StartServer must run before the first frame, because
/// MainControl.Start fetches the ad config from NetConfig.HOST in that frame. Build rebuilds every
/// object and wires its fields. Run and Print then act on the objects Build made, by name, so a
/// name changed in Build must also change in any command that uses it.
/// </summary>
public static class Scene
{
    /// <summary>Starts the game-server stand-in on a free loopback port and points NetConfig.HOST at it.</summary>
    public static GameServer StartServer()
    {
        // Port 0 makes the OS pick a free loopback port. The listener only reads that port and is
        // stopped, so the GameServer can then listen on it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        NetConfig.HOST = "http://127.0.0.1:" + port;
        return new GameServer(NetConfig.HOST + "/");
    }

    /// <summary>
    /// The parent is set before SetActive, so an object made with active false starts hidden under
    /// its parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent) { return Obj(name, parent).AddComponent<Text>(); }

    static Image Picture(string name, GameObject parent, bool active = true) { return Obj(name, parent, active).AddComponent<Image>(); }

    static Sprite[] Sprites(params string[] names) { return names.Select(n => new Sprite(n)).ToArray(); }

    /// <summary>Builds the scene anew on a 1080x1920 screen; its Awake and OnEnable run, its first frame does not.</summary>
    public static void Build()
    {
        // Engine, DOTween's tween list and the ad views list are static and outlive a scene, so
        // all three are emptied before a rebuild starts.
        Engine.Clear();
        DOTween.Clear();
        AndroidDemoUtils.views.Clear();
        // This matches AdaptationManager's 1080x1920 design resolution, so the screen ratio starts
        // equal to the design ratio, 1080/1920 = 0.5625.
        Screen.SetResolution(1080, 1920, false);
        Engine.Build(() =>
        {
            // MainControl.Start runs in the first frame and calls InitAd, which loads the "video"
            // and "banner" slots once the config arrives.
            Obj("main").AddComponent<MainControl>();
            GameObject music = Obj("music");
            music.AddComponent<MusicControl>().clickAudio = music.AddComponent<AudioSource>();
            AnswerEvent answer = Obj("answer").AddComponent<AnswerEvent>();
            answer.questionText = Label("question", answer.gameObject);

            DialogControl dialog = Obj("dialog").AddComponent<DialogControl>();
            // The dialogs start hidden; DialogControl's show and close methods toggle them with
            // SetActive.
            dialog.answerFail = Obj("answer_fail", dialog.gameObject, false);
            dialog.answerFail.AddComponent<AnswerFailEvent>();
            dialog.task = Obj("task", dialog.gameObject, false);
            TaskItemControl task = Obj("task_item", dialog.task).AddComponent<TaskItemControl>();
            task.taskItemTitle = Label("title", task.gameObject);
            task.taskItemPbText = Label("progress", task.gameObject);
            task.taskItemPbProgress = Picture("bar", task.gameObject);
            task.taskItemButton = Picture("button", task.gameObject);
            task.buttonImages = Sprites("task_go", "task_receive", "task_locked");
            dialog.clockIn = Obj("clock_in", dialog.gameObject, false);
            ClockInControl clockIn = dialog.clockIn.AddComponent<ClockInControl>();
            // Makes seven day objects, each with hidden select, shade and tag pictures. Index 0 of
            // each array belongs to day1 and index 6 to day7.
            GameObject[] days = Enumerable.Range(1, 7).Select(i => Obj("day" + i, dialog.clockIn)).ToArray();
            clockIn.selectArray = days.Select(d => Picture("select", d, false)).ToArray();
            clockIn.shadeArray = days.Select(d => Picture("shade", d, false)).ToArray();
            clockIn.tagArray = days.Select(d => Picture("tag", d, false)).ToArray();
            clockIn.sign_button = Picture("sign_button", dialog.clockIn);
            clockIn.dismiss = Picture("dismiss", dialog.clockIn);
            clockIn.buttonArray = Sprites("sign_on", "sign_off");
            dialog.turntable = Obj("turntable", dialog.gameObject, false);
            dialog.passLevel = Obj("pass_level", dialog.gameObject, false);

            // my_wallet starts hidden, so its OnEnable fetch from the server runs only once a
            // "show my_wallet" command activates it.
            MyWalletControl wallet = Obj("my_wallet", null, false).AddComponent<MyWalletControl>();
            // wallet_item is the template that MyWalletControl.initData clones under my_wallet;
            // the components added to it below are on each clone too.
            wallet.item = Engine.Prefab(Obj("wallet_item"));
            MyWalletItemControl walletItem = wallet.item.AddComponent<MyWalletItemControl>();
            walletItem.myWalletItem = wallet.item.AddComponent<Image>();
            walletItem.myWalletItemNumber = Label("number", wallet.item);
            walletItem.myWalletTagBg = Picture("tag", wallet.item);
            walletItem.myWalletItemTagText = Label("tag_text", walletItem.myWalletTagBg.gameObject);
            walletItem.bgImages = Sprites("wallet_bg", "wallet_bg_selected");

            WithdrawDetailsControl details = Obj("withdraw_details", null, false).AddComponent<WithdrawDetailsControl>();
            details.item = Engine.Prefab(Obj("withdraw_item"));
            WithdrawDetailItemControl detailItem = details.item.AddComponent<WithdrawDetailItemControl>();
            detailItem.withdrawDetailItemTitle = Label("title", details.item);
            detailItem.withdrawDetailItemTime = Label("time", details.item);
            detailItem.withdrawDetailItemStatus = Label("result", details.item);
            // withdraw_page is made with no parent, so it is a root object of its own.
            details.pageNumber = Label("withdraw_page", null);

            AdDemo adDemo = Obj("ad_demo").AddComponent<AdDemo>();
            adDemo.RewardAdResult = Label("result", adDemo.gameObject);
            GameObject camera = Obj("camera");
            camera.AddComponent<Camera>();
            camera.AddComponent<AdaptationCamera2D>();
            GameObject canvas = Obj("canvas");
            canvas.AddComponent<CanvasScaler>();
            canvas.AddComponent<AdaptationCanvas>();
        });
    }

    /// <summary>
    /// Runs one command, then one frame: "object.Method" or "object.Method=json" on the object's
    /// component, "show object", "hide object", "screen WxH", or "wait S" (S seconds of frames).
    /// </summary>
    public static void Run(string command)
    {
        string[] words = command.Split(' ');
        if (words[0] == "show" || words[0] == "hide")
        {
            // The method call below uses GameObject.Find, which reaches only active objects, while
            // show must also reach hidden ones such as my_wallet.
            GameObject target = Engine.Find(words[1], true);
            if (target == null) throw new ArgumentException("no object " + words[1]);
            target.SetActive(words[0] == "show");
        }
        else if (words[0] == "screen")
        {
            string[] size = words[1].Split('x');
            Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), false);
        }
        else if (words[0] == "wait")
        {
            // This runs frames while the elapsed time is under S seconds. For "wait 0.1" it runs
            // ceil(100 / FrameMilliseconds) frames. The return skips the extra frame at the end of
            // Run.
            for (int ms = 0; ms < double.Parse(words[1], CultureInfo.InvariantCulture) * 1000; ms += Engine.FrameMilliseconds) Engine.Frame();
            return;
        }
        else
        {
            // The command is split at the first '=', so the JSON after it may hold '=' or '.'
            // freely.
            int eq = command.IndexOf('=');
            string call = eq < 0 ? command : command.Substring(0, eq);
            // The last dot splits off the method, so an object name may itself contain dots, as in
            // "a.b.Method".
            int dot = call.LastIndexOf('.');
            GameObject target = GameObject.Find(call.Substring(0, dot));
            if (target == null) throw new ArgumentException("no active object " + call.Substring(0, dot));
            string name = call.Substring(dot + 1);
            // Type.GetMethod(string) sees only public methods, so private ones such as Start or
            // OnEnable can't be run this way. The first component that has a method of this name
            // takes the call.
            MonoBehaviour component = target.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(name) != null);
            if (component == null) throw new ArgumentException("no method " + call);
            MethodInfo method = component.GetType().GetMethod(name);
            // With '=', the JSON is converted to the type of the method's first parameter. For
            // example, "dialog.showAnswerFial=true" passes the bool true.
            method.Invoke(component, eq < 0 ? null : new[] { JsonMapper.ToObject(command.Substring(eq + 1), method.GetParameters()[0].ParameterType) });
        }
        // show, hide, screen and method calls each end with exactly one frame, so effects applied
        // in Update show up in the next Print.
        Engine.Frame();
    }

    /// <summary>What a player would see: the active objects with their texts, images, camera and canvas, and the ad views.</summary>
    public static void Print()
    {
        foreach (GameObject root in Engine.Roots) Print(root, "");
        if (AndroidDemoUtils.views.Count > 0) Console.WriteLine("ad views on screen: " + string.Join(", ", AndroidDemoUtils.views.Select(v => v.name)));
    }

    static void Print(GameObject g, string indent)
    {
        // An inactive object hides its whole subtree, even children whose own activeSelf is true.
        if (!g.activeSelf) return;
        string line = indent + g.name;
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is Text) line += " | Text \"" + ((Text)c).text + "\" " + ((Text)c).color;
            // A null sprite prints as "-", and fillAmount prints with a dot as the decimal point
            // whatever the culture.
            if (c is Image) line += " | Image " + (((Image)c).sprite == null ? "-" : ((Image)c).sprite.name) + " fill " + ((Image)c).fillAmount.ToString(CultureInfo.InvariantCulture);
            if (c is Camera) line += " | Camera size " + ((Camera)c).orthographicSize.ToString("0.00", CultureInfo.InvariantCulture);
            if (c is CanvasScaler) line += " | CanvasScaler match " + ((CanvasScaler)c).matchWidthOrHeight;
        }
        // Only playing tweens on the transform count, so a tween paused with DOPause drops out of
        // the line.
        int tweens = DOTween.TweensByTarget(g.transform, true).Count;
        if (tweens > 0) line += " | DOScale playing " + tweens;
        Console.WriteLine(line);
        // Each level of depth adds two spaces of indent.
        for (int i = 0; i < g.transform.childCount; i++) Print(g.transform.GetChild(i).gameObject, indent + "  ");
    }
}
