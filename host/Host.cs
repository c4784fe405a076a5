// The start program: does Unity's part for the game. It builds the Init scene, runs one frame, then takes a
// player's touches as commands on stdin, one a line (echoed as "> command"), running one frame after each.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;

public static class Host
{
    public static void Boot()
    {
        foreach (var name in new[] { "Init", "Main" })
        {
            // Scene files are looked up beside the running program, under a "scenes" folder, as
            // NAME.scene.
            var file = Path.Combine(AppContext.BaseDirectory, "scenes", name + ".scene");
            // Each loop pass captures its own file path, and the file is read only when the scene
            // is loaded, not at registration.
            Engine.RegisterScene(name, () => Prefab.LoadScene(File.ReadAllText(file)));
        }
        Engine.LoadScene("Init");
        // As Unity on first entering play: OnApplicationPause(false) just after Awake, for the first scene only.
        Engine.Broadcast("OnApplicationPause", false);
        Engine.Frame();
    }

    // Runs one command, then one frame; false once the game has quit.
    public static bool Do(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        switch (words[0])
        {
            case "wait":
                // Invariant culture, so "0.5" parses the same in every locale. A missing or bad
                // number prints a note and still runs one frame.
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) { Console.WriteLine("(wait needs seconds)"); break; }
                // RunFor advances time itself, so no extra frame follows here.
                Engine.RunFor(seconds); return !Engine.QuitRequested || Quit();
            case "send": Send(words); break;
            case "dialog":
                // "dialog ok" presses the OK button; any other word, or none, presses the other
                // one.
                if (!DialogManager.Instance.Press(words.Length > 1 && words[1] == "ok")) Console.WriteLine("(no dialog is open)");
                break;
            case "pause": Engine.Broadcast("OnApplicationPause", true); break;
            case "resume": Engine.Broadcast("OnApplicationPause", false); break;
            case "quit": return Quit();
            case "dump": Console.Write(Engine.Dump(words.Length > 1 ? words[1] : null)); break;
            default: Console.WriteLine("(unknown command: " + words[0] + ")"); break;
        }
        Engine.Frame();
        // OnApplicationQuit is broadcast only once the game has asked to quit, and then the loop
        // stops.
        return !Engine.QuitRequested || Quit();
    }

    static bool Quit()
    {
        Engine.Broadcast("OnApplicationQuit");
        return false;
    }

    // A touch on a control: SendMessage on the active object at PATH, ARG an int when it parses, else a string.
    static void Send(string[] words)
    {
        // PATH and METHOD are both needed; with fewer words nothing is looked up and the note is
        // printed.
        var target = words.Length > 2 ? Find(words[1]) : null;
        if (target == null) { Console.WriteLine("(nothing active at " + (words.Length > 1 ? words[1] : "") + ")"); return; }
        object arg = null;
        // "send a/b Set 3" passes the int 3; "send a/b Say hi there" passes the string "hi there".
        if (words.Length > 3) arg = int.TryParse(words[3], out var n) ? n : (object)string.Join(" ", words.Skip(3));
        target.SendMessage(words[2], arg);
    }

    // GameObject.Find, or with NAME[N] in the path: the N-th (from 0) active child of that name, for rows of a list.
    public static GameObject Find(string path)
    {
        // The greedy first group makes this match the last NAME[N] in the path; earlier ones are
        // resolved by the recursive call. "List/Row[2]/Label" gives parent "List", name "Row",
        // index 2, rest "/Label".
        var m = Regex.Match(path, @"^(.*)/([^/]+)\[(\d+)\](/.*)?$");
        if (!m.Success) return GameObject.Find(path);
        var parent = Find(m.Groups[1].Value);
        // Only activeSelf children are counted, so the index follows shown rows. Too large an
        // index gives null.
        var row = parent == null ? null : parent.transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t.name == m.Groups[2].Value).ElementAtOrDefault(int.Parse(m.Groups[3].Value));
        if (row == null || m.Groups[4].Value == "") return row?.gameObject;
        // Transform.Find also returns inactive objects, hence the activeInHierarchy check.
        var below = row.Find(m.Groups[4].Value.Substring(1));
        return below != null && below.gameObject.activeInHierarchy ? below.gameObject : null;
    }

    public static void Main()
    {
        Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Do(line)) return;
        }
        // End of input also broadcasts OnApplicationQuit.
        Quit();
    }
}
