// The player: plays the part of the Unity player for the game in src/. It builds the scene that
// Unity would load, runs frames at 60 per second of game time on the engine stand-in, and reads
// typed commands from standard input (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each input line into engine input and then advances game time, so the order of commands is
/// the order of frames; every command except show, hold and release runs at least one Engine.Step.
/// </summary>
static class Program
{
    /// <summary>
    /// One Engine.Step covers one sixtieth of a second of game time, which is why Wait turns
    /// seconds into frames by multiplying by 60.
    /// </summary>
    const float Frame = 1f / 60;

    /// <summary>
    /// Returns 2 after printing the usage line for an unknown argument, and 0 on quit or at the end
    /// of input.
    /// </summary>
    static int Main(string[] args)
    {
        DevelopMode mode = DevelopMode.Debug;
        bool android = false;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--android": android = true; break;
                case "--release": mode = DevelopMode.Release; break;
                case "--test": mode = DevelopMode.Test; break;
                // The options that take a value read it with ++i, so the loop never treats that
                // value as an option.
                case "--data": Application.persistentDataPath = Path.GetFullPath(args[++i]); break;
                case "--lang": Application.systemLanguage = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), args[++i]); break;
                case "--seed": UnityEngine.Random.InitState(int.Parse(args[++i])); break;
                default:
                    Console.Error.WriteLine("usage: example [--android] [--release|--test] [--data DIR] [--lang LANGUAGE] [--seed N]");
                    return 2;
            }
        }
        // Set before Scene.Build, so the components created there read the chosen platform.
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsEditor;
        Scene.Build(mode);

        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts, the command and the rest: "drag Content -300" gives
            // "drag" and "Content -300". Blank lines and lines starting with # are skipped.
            string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) continue;
            string arg = w.Length > 1 ? w[1].Trim() : "";
            // Echoes the command before it runs, so any output it causes appears under it.
            Console.WriteLine("> " + line.Trim());
            switch (w[0])
            {
                case "wait": Wait(arg); break;
                // The key is down for exactly one frame, then released.
                case "key": Input.SetKey(Key(arg), true); Step(1); Input.SetKey(Key(arg), false); break;
                case "hold": Input.SetKey(Key(arg), true); break;
                case "release": Input.SetKey(Key(arg), false); break;
                case "swipe": Swipe(arg); break;
                // A zero delta gives only the Began and Ended frames, two in all.
                case "tap": Touches(new Vector2(0, 0), Vector2.zero); break;
                case "click": Click(arg); break;
                case "drag": Drag(arg); break;
                case "show": Show(); break;
                case "quit": return 0;
                default: Console.WriteLine("unknown command " + w[0]); break;
            }
        }
        return 0;
    }

    /// <summary>
    /// Stops early when the game asks to quit, so a long wait does not run frames past it.
    /// </summary>
    static void Step(int frames)
    {
        for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Step(Frame);
    }

    /// <summary>wait N (frames, 1 by default) or wait Ns (seconds).</summary>
    static void Wait(string arg)
    {
        // "" runs 1 frame, "2s" runs round(2 × 60) = 120 frames, and "10" runs 10 frames. The
        // invariant culture keeps "0.5s" meaning half a second whatever the system locale.
        if (arg == "") Step(1);
        else if (arg.EndsWith("s")) Step((int)Math.Round(float.Parse(arg.TrimEnd('s'), System.Globalization.CultureInfo.InvariantCulture) * 60));
        else Step(int.Parse(arg));
    }

    /// <summary>
    /// A single letter is upper-cased, so "a" gives KeyCode.A; longer names such as "space" are
    /// matched ignoring case.
    /// </summary>
    static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name.Length == 1 ? name.ToUpperInvariant() : name, true);
    }

    /// <summary>A touch that begins, moves by delta in one frame, and ends.</summary>
    static void Touches(Vector2 at, Vector2 delta)
    {
        // Each phase lasts one frame. The final SetTouches call with no arguments clears the
        // touch, so later frames see no finger.
        Input.SetTouches(new Touch { position = at, phase = TouchPhase.Began });
        Step(1);
        if (delta != Vector2.zero)
        {
            Input.SetTouches(new Touch { position = at + delta, deltaPosition = delta, phase = TouchPhase.Moved });
            Step(1);
        }
        Input.SetTouches(new Touch { position = at + delta, phase = TouchPhase.Ended });
        Step(1);
        Input.SetTouches();
    }

    static void Swipe(string dir)
    {
        // Any word other than up, down or left counts as right. The finger moves 60 units from
        // (500, 500), so "up" ends at (500, 560).
        Vector2 d = dir == "up" ? Vector2.up : dir == "down" ? Vector2.down : dir == "left" ? Vector2.left : Vector2.right;
        Touches(new Vector2(500, 500), d * 60);
    }

    /// <summary>
    /// Also matches the "(Clone)" suffix Unity gives instantiated objects. Objects inside an
    /// inactive parent are left out.
    /// </summary>
    static IEnumerable<GameObject> Active(string name)
    {
        return Engine.AllObjects().Where(go => go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)"));
    }

    static void Click(string name)
    {
        // Tries each matching object until a Button accepts the click, then runs one frame so its
        // handler takes effect.
        foreach (GameObject go in Active(name))
        {
            Button b = go.GetComponent<Button>();
            if (b != null && b.Click()) { Console.WriteLine("clicked " + name); Step(1); return; }
        }
        Console.WriteLine("no active button " + name);
    }

    /// <summary>drag NAME DX: moves a scroll content sideways by DX over a few frames, then lets go.</summary>
    static void Drag(string arg)
    {
        // The last word is DX and the words before it are joined back into the name, so "Role List
        // -300" drags "Role List" by -300 in five steps of -60, with a frame after each.
        string[] p = arg.Split(' ');
        GameObject go = Active(string.Join(" ", p.Take(p.Length - 1))).FirstOrDefault();
        if (go == null) { Console.WriteLine("no active object " + arg); return; }
        float dx = float.Parse(p[p.Length - 1], System.Globalization.CultureInfo.InvariantCulture);
        RectTransform rt = (RectTransform)go.transform;
        for (int i = 0; i < 5; i++)
        {
            rt.anchoredPosition += new Vector2(dx / 5, 0);
            Step(1);
        }
        Console.WriteLine("dragged " + go.name + " to x " + rt.anchoredPosition.x.ToString("F0"));
    }

    /// <summary>
    /// Prints a snapshot of the game without advancing any frames.
    /// </summary>
    static void Show()
    {
        GameRoot root = GameRoot.instance;
        GameDataBase d = root.testData;
        Console.WriteLine("frame " + Engine.frameCount + ", time " + Time.time.ToString("F2") + "s");
        Console.WriteLine("state: " + (root.curState == null ? "-" : root.curState.GetType().Name) + "  mode: " + root.gameMode
            + "  camera y: " + root.mainCamera.transform.localPosition.y.ToString("F0"));
        Console.WriteLine("meters: " + d.meters + "  score: " + d.totalScore + "  coins: " + d.coinNum + "  best: " + d.topScore
            + "  combos: " + d.totalComboHit + "  mode changes: " + d.changeModeNum + "  played: " + d.playedNum);
        foreach (Transform t in root.transform)
        {
            GameObject go = t.gameObject;
            // Maps, roles and the camera are left out here because they are reported on their own
            // lines below.
            if (!go.activeInHierarchy || go.GetComponent<MapCpnt>() != null || go.GetComponent<RoleCpnt>() != null
                || go.GetComponent<Camera>() != null) continue;
            Console.WriteLine("shown: " + go.name);
            foreach (Text text in go.GetComponentsInChildren<Text>())
                if (text.text != "" && text.color.a > 0) Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
            string images = string.Join(", ", go.GetComponentsInChildren<Image>().Select(i => i.name));
            if (images != "") Console.WriteLine("  images: " + images);
            foreach (Animator anim in go.GetComponentsInChildren<Animator>())
            {
                // The first state counts as the resting state; another state is reported only
                // while it has not finished playing (normalizedTime below 1).
                string state = anim.states.Count == 0 ? null : anim.states[0].name;
                if (state != null && !anim.GetCurrentAnimatorStateInfo(0).IsName(state) && anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1)
                    Console.WriteLine("  " + anim.name + " plays " + string.Join("", anim.states.ConvertAll(s => anim.GetCurrentAnimatorStateInfo(0).IsName(s.name) ? s.name : "")));
            }
        }
        Transform menuBG = root.transform.Find("MenuPanel/BG");
        if (menuBG != null && menuBG.gameObject.activeInHierarchy)
            Console.WriteLine("menu colour: " + menuBG.GetComponent<SpriteRenderer>().material.color);
        foreach (RoleCpnt role in new[] { root.roleMain, root.roleOff })
        {
            if (role == null) continue;
            Vector3 p = role.transform.localPosition;
            Console.WriteLine("role " + role.name + ": at (" + p.x.ToString("F0") + ", " + p.y.ToString("F0") + ") "
                + (role.gameObject.activeSelf ? role.curState == null ? "-" : role.curState.GetType().Name : "hidden")
                + " keys " + role.KeyNum());
        }
        // Lists the active maps from lowest to highest local y, each as name@y.
        Console.WriteLine("maps: " + string.Join(", ", root.transform.Cast<Transform>()
            .Where(t => t.gameObject.activeSelf && t.GetComponent<MapCpnt>() != null)
            .OrderBy(t => t.localPosition.y).Select(t => t.name + "@" + t.localPosition.y.ToString("F0"))));
        // Music is the clip most recently started as a loop, and sound is the one most recently
        // played; either is "-" when there is none.
        Console.WriteLine("music: " + Name(AudioSource.lastLooped) + (AudioMgr.isSoundOn ? "" : " (sound off)")
            + "  sound: " + Name(AudioSource.lastPlayed));
    }

    static string Name(UnityEngine.Object o) { return o == null ? "-" : o.name; }
}
