using System;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part of the start: sets the stand-in's folders, creates the first GameObject,
/// adds com.game.start.AppStart and runs frames until a frame or time limit, then exits.
/// Like the Android activity, it answers AppStart with the channel that has no SDK ("900000").
/// </summary>
public static class Program
{
    const string Usage =
        "usage: dotnet run --project player -- [--data DIR] [--run DIR] [--frames N] [--seconds S]\n" +
        "                                      [--debug 0|1] [--screen] [--screen-every N]\n" +
        "  --data DIR        folder holding StreamingAssets/ and Resources/ (default: data beside player/)\n" +
        "  --run DIR         the run's folder: persistent data and PlayerPrefs (default: run)\n" +
        "  --frames N        stop after N frames (default 300)\n" +
        "  --seconds S       stop after S seconds (default none)\n" +
        "  --debug 0|1       sets AppStart.debug (0 = the code's debug path; default: as shipped)\n" +
        "  --screen          print the screen (the active GameObject tree with label texts) at the end\n" +
        "  --screen-every N  print the screen every N frames\n" +
        "  --input FILE      the player's input, a line each: `FRAME click PATH` (the object gets OnPress down and up, then OnClick, as\n" +
        "                    NGUI's camera sends it), `FRAME press PATH` / `FRAME release PATH` (OnPress down / up alone: a finger\n" +
        "                    held on it, as a tip needs), `FRAME tap PATH` (a finger lifted over a scene object: the\n" +
        "                    game's ray hits it) or `FRAME type PATH TEXT` (the UIInput's value); PATH as\n" +
        "                    the screen prints it, e.g. uiroot(Clone)/viewtree/LoginView(Clone)/denglu/inp_account; of\n" +
        "                    rows with one name (a list's copies), `name#N` is the N-th shown";

    public static int Main(string[] args)
    {
        string data = Path.Combine(AppContext.BaseDirectory, "../../../../data");
        string run = "run";
        int frames = 300, screenEvery = 0;
        double seconds = 0;
        string debug = null;
        bool screen = false;
        string[] input = new string[0];
        for (int i = 0; i < args.Length; i++)
        {
            string value = i + 1 < args.Length ? args[i + 1] : null;
            switch (args[i])
            {
                case "--data": data = value; i++; break;
                case "--run": run = value; i++; break;
                case "--frames": frames = int.Parse(value); i++; break;
                case "--seconds": seconds = double.Parse(value, System.Globalization.CultureInfo.InvariantCulture); i++; break;
                case "--debug": debug = value; i++; break;
                case "--screen": screen = true; break;
                case "--screen-every": screenEvery = int.Parse(value); i++; break;
                case "--input": input = File.ReadAllLines(value); i++; break;
                default: Console.Error.WriteLine(Usage); return 2;
            }
        }

        run = Path.GetFullPath(run);
        data = Path.GetFullPath(data);
        Directory.CreateDirectory(run);
        Directory.SetCurrentDirectory(run);
        Application.persistentDataPath = Path.Combine(run, "persistent");
        Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
        UnityEngine.Resources.folder = Path.Combine(data, "Resources");
        PlayerPrefs.filePath = Path.Combine(run, "PlayerPrefs.txt");
        Directory.CreateDirectory(Application.persistentDataPath);

        Type appStartType = Type.GetType("com.game.start.AppStart, Assembly-CSharp");
        if (appStartType == null)
        {
            Console.Error.WriteLine("com.game.start.AppStart is not in this build of Assembly-CSharp (see Excluded.props).");
            return 1;
        }
        if (debug != null)
        {
            appStartType.GetField("debug", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, int.Parse(debug));
        }
        bool isDebug = (bool)appStartType.GetMethod("IsDebug").Invoke(null, null);

        GameObject go = new GameObject("AppStart");
        Component appStart = go.AddComponent(appStartType);

        DateTime end = seconds > 0 ? DateTime.UtcNow.AddSeconds(seconds) : DateTime.MaxValue;
        for (int frame = 1; frame <= frames && DateTime.UtcNow < end && !Application.quitRequested; frame++)
        {
            EngineLoop.Frame();
            Press(input, frame);
            if (frame == 1 && !isDebug)
            {
                // What the platform does once AppStart has asked it for the channel.
                appStartType.GetMethod("SetSDKType").Invoke(appStart, new object[] { "900000" });
            }
            if (screenEvery > 0 && frame % screenEvery == 0)
            {
                Console.WriteLine("---- screen at frame " + frame + " ----");
                Console.Write(EngineLoop.Dump());
            }
        }
        if (screen)
        {
            Console.WriteLine("---- screen at frame " + Time.frameCount + " ----");
            Console.Write(EngineLoop.Dump());
        }
        return 0;
    }

    /// <summary>A path whose parts may say `name#N`: the N-th (from 1) active child of that name.</summary>
    static GameObject FindRow(string path)
    {
        string[] parts = path.Split('/');
        GameObject at = GameObject.Find(parts[0]);
        for (int i = 1; i < parts.Length && at != null; i++)
        {
            string[] name = parts[i].Split('#');
            int n = name.Length > 1 ? int.Parse(name[1]) : 1;
            GameObject next = null;
            foreach (Transform child in at.transform)
                if (child.name == name[0] && child.gameObject.activeInHierarchy && --n == 0) { next = child.gameObject; break; }
            at = next;
        }
        return at;
    }

    /// <summary>The input lines of this frame: a click sends OnPress (down, up) and OnClick to the object, as NGUI's camera does, a press OnPress down alone (release: up), a tap lifts a finger over a scene object (EngineLoop.Tap), a type sets its UIInput's value.</summary>
    static void Press(string[] input, int frame)
    {
        foreach (string line in input)
        {
            string[] f = line.Trim().Split(new[] { ' ' }, 4);
            if (f.Length < 3 || f[0] != frame.ToString()) continue;
            // A click's path is the rest of the line (a name may hold a blank).
            string path = f[1] == "click" ? line.Trim().Split(new[] { ' ' }, 3)[2] : f[2];
            GameObject target = path.Contains("#") ? FindRow(path) : GameObject.Find(path);
            Console.WriteLine("input: " + line.Trim() + (target == null ? " (not on the screen)" : ""));
            if (target == null) continue;
            if (f[1] == "click")
            {
                UICamera.Notify(target, "OnPress", true);
                UICamera.Notify(target, "OnPress", false);
                UICamera.Notify(target, "OnClick", null);
            }
            else if (f[1] == "tap")
            {
                // A finger lifted over an object of the scene (a role): the game's ray from the camera hits it.
                EngineLoop.Tap(target);
            }
            else if (f[1] == "press" || f[1] == "release")
            {
                // A finger held on the object (press), lifted later (release).
                UICamera.Notify(target, "OnPress", f[1] == "press");
            }
            else if (f[1] == "type")
            {
                UIInput field = target.GetComponent<UIInput>();
                if (field != null) field.value = f.Length > 3 ? f[3] : "";
            }
        }
    }
}
