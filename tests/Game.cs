using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a new process would: the statics of the game and the stand-ins back to their first values,
// a fresh data path (or the given one), then the host boots the Init scene.
static class Game
{
    public static string Start(string dataPath = null, bool boot = true, string wwwRoot = null, string parseStore = null)
    {
        foreach (var assembly in new[] { typeof(Main).Assembly, typeof(Engine).Assembly })
            foreach (var type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                // Every static field that is neither const nor readonly is cleared: a reference
                // becomes null and a value type its default. Type initializers then run again, so
                // a readonly static gets its value back only from its initializer.
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
                // This runs after the clearing, so each initializer puts its first values back
                // over the cleared fields.
                if (type.TypeInitializer != null) Rerun(type.TypeInitializer);
            }
        // Each start gets a new temporary directory unless a path is given. Save and Returning
        // pass the same path twice so the second start reads the first one's save.
        dataPath ??= Directory.CreateTempSubdirectory("nora").FullName;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("PARSE_STORE", parseStore ?? Path.Combine(dataPath, "parse-store.json"));
        // A null root removes the variable, so the run has no content server unless one is given.
        Environment.SetEnvironmentVariable("WWW_ROOT", wwwRoot);
        // Everything written to the console from here on collects in Output, which Count and the
        // tests' Contains checks read.
        Output = new StringWriter();
        Console.SetOut(Output);
        // With boot false only the statics and environment are set up. Save relies on this to
        // write a save before the game reads it.
        if (boot) Host.Boot();
        return dataPath;
    }

    // A static constructor runs once per process; its code is called again through its function pointer.
    static void Rerun(ConstructorInfo initializer)
    {
        // The last argument, skipVisibility, lets the emitted method call a private static
        // constructor.
        var method = new DynamicMethod("rerun", null, Type.EmptyTypes, typeof(Game).Module, true);
        var il = method.GetILGenerator();
        // The constructor's native entry point is loaded as a 64-bit number and narrowed to a
        // native int for the indirect call. It takes no arguments and returns nothing.
        il.Emit(OpCodes.Ldc_I8, (long)initializer.MethodHandle.GetFunctionPointer());
        il.Emit(OpCodes.Conv_I);
        il.EmitCalli(OpCodes.Calli, CallingConventions.Standard, typeof(void), Type.EmptyTypes, null);
        il.Emit(OpCodes.Ret);
        ((Action)method.CreateDelegate(typeof(Action)))();
    }

    // Host commands, each followed by a frame.
    public static void Do(params string[] commands)
    {
        // Commands run strictly in order. "wait N" and "send ..." lines from different tests rely
        // on that order.
        foreach (var command in commands) Host.Do(command);
    }

    // What the game and the stand-ins printed since the start.
    public static StringWriter Output;

    // A save made for a test: a reset one changed by the action, saved where the next boot reads it.
    public static void Save(string dataPath, Action<UserData.StoredData> change)
    {
        // The start runs without booting, so UserData is fresh and the data path already points at
        // the folder the next boot will read.
        Start(dataPath, boot: false);
        UserData.ResetData();
        change(UserData.instance.data);
        UserData.Save();
    }

    // A returning player past the tutorial, at stage 1's story, with a save changed for the test; Main is running.
    public static void Returning(Action<UserData.StoredData> change = null, string wwwRoot = null)
    {
        // Two starts are needed: the first only writes the save, and the second boots on it.
        var path = Start(boot: false);
        // A tutoProgress of 999 puts the player past the tutorial. The test's own change runs
        // last, so it can override these two values.
        Save(path, d => { d.tutoProgress = 999; d.storyComplete = true; change?.Invoke(d); });
        Start(path, wwwRoot: wwwRoot);
        // Four seconds lets Main come up before the test goes on.
        Do("wait 4");
    }

    // A copy of the content server whose AdsSetting has these ratios (a negative one leaves the network out):
    // video Tapjoy, AdStir, SmaAd; banner Nend, ADG, Eball.
    public static string Server(int tapjoy, int adstir, int smaad, int nend = 1, int adg = 0, int eball = 0)
    {
        // Each call gets its own copy, so one test's AdsSetting never reaches another's.
        var root = Directory.CreateTempSubdirectory("server").FullName;
        var source = Path.Combine(AppContext.BaseDirectory, "server");
        foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
        {
            var target = Path.Combine(root, Path.GetRelativePath(source, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(file, target);
        }
        int[] ratios = { tapjoy, adstir, smaad, nend, adg, eball };
        // The id keeps its index even when a network is left out; type is 0 for the three video
        // networks and 1 for banners. For example, Server(1, 0, -1) writes entries for ids 0, 1,
        // 3, 4 and 5, and none for id 2.
        File.WriteAllText(Path.Combine(root, "app.gamestudio.example/res/nora/AdsSetting.txt"),
            "[" + string.Join(",", ratios.Select((r, i) => r < 0 ? null : "{\"id\":" + i + ",\"adsName\":\"\",\"ratio\":" + r + ",\"type\":" + (i < 3 ? 0 : 1) + "}").Where(e => e != null)) + "]");
        return root;
    }

    // Frames until the condition holds (work the game does on other threads, as Parse's tasks), at most 10 s.
    public static bool Until(Func<bool> condition)
    {
        // At most 500 rounds of 20 ms, about 10 s. The condition is checked once more on return,
        // so a late success still counts.
        for (int i = 0; i < 500 && !condition(); i++)
        {
            System.Threading.Thread.Sleep(20);
            StandIn.Engine.Frame();
        }
        return condition();
    }

    /// <summary>
    /// Counts non-overlapping occurrences in everything printed since the last Start.
    /// </summary>
    public static int Count(string printed) { return Output.ToString().Split(printed).Length - 1; }

    public static UserData.StoredData Data { get { return UserData.instance.data; } }

    public static GameObject Find(string path) { return GameObject.Find(path); }

    // The text of the Text at a host path (NAME[N] picks a row).
    public static string Text(string path) { return Host.Find(path).GetComponent<UnityEngine.UI.Text>().text; }

    // A touch on Nora.
    public const string Nora = "send uiroot/MainWin/Nora OnClickNikukyu";
}
