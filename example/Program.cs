/*
 * Runs the game on a terminal from text commands. Main builds the scene with Scene.Build, advances
 * game time with Player.Run, and reads one command per line until input ends or QuitRequested is
 * set. A tap resolves its name through Scene.Find and hands the object to Player.Tap. The pause,
 * focus and quit commands reach the game as OnApplicationPause, OnApplicationFocus and
 * OnApplicationQuit messages through Player.Send. Show walks the tree and prints what is visible,
 * naming buttons with Scene.NameOf so the printed names can be passed straight back to tap.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using NewCrossPromotion;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part on a terminal: loads the scene, runs frames and takes a player's commands,
/// one a line, from standard input.
/// </summary>
static class Program
{
    const string Usage = @"commands:
  show            the screen and any open popup: its texts ""..."" and its buttons [NAME]
  tap NAME        taps the active object of that name; NAME#2 is the 2nd of several active
                  objects of one name (as show lists them), a/b an object b under a
  key escape      presses a key
  wait SECONDS    lets game time pass (while paused: device time, no frames)
  pause, resume   the app goes to the background and back
  focus off, focus on
  quit";

    public static int Main()
    {
        Scene.Build();
        // Runs a first second of game time before any command is read.
        Player.Run(1f);
        bool paused = false;
        string line;
        // QuitRequested is checked before each read, so the loop stops once it is set, whether by
        // the quit command or elsewhere.
        while (!Player.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts, the command word and the rest, so an argument
            // containing spaces stays whole.
            var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            var arg = words.Length > 1 ? words[1].Trim() : "";
            // Echoes each non-blank command so the output reads as a transcript.
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "show":
                    Show(Scene.Root.transform);
                    break;
                case "tap":
                    var go = Scene.Find(arg);
                    if (go == null) Console.WriteLine("no active object " + arg);
                    else Player.Tap(go);
                    Player.Run(0.5f);
                    break;
                case "key":
                    // The key name is matched ignoring case, so "escape" gives KeyCode.Escape; an
                    // unknown name throws and ends the program.
                    Player.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    Player.Run(0.5f);
                    break;
                case "wait":
                    // Parsed with the invariant culture, so "1.5" means the same on every locale;
                    // while paused, 1.5 sleeps 1500 ms and runs no frames.
                    float s = float.Parse(arg, CultureInfo.InvariantCulture);
                    if (paused) Thread.Sleep((int)(s * 1000));
                    else Player.Run(s);
                    break;
                case "pause":
                case "resume":
                    // One case serves both words; resuming also runs half a second of frames.
                    paused = words[0] == "pause";
                    Player.Send("OnApplicationPause", paused);
                    if (!paused) Player.Run(0.5f);
                    break;
                case "focus":
                    Player.Send("OnApplicationFocus", arg == "on");
                    break;
                case "quit":
                    Player.QuitRequested = true;
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
        // Only an explicit quit sends OnApplicationQuit; reaching the end of input just returns.
        if (Player.QuitRequested) Player.Send("OnApplicationQuit");
        return 0;
    }

    // Screens, popups and overlays get a header line; texts inside a button go on its line.
    static void Show(Transform t)
    {
        // Skips, with everything below it, any object that is itself inactive or whose x lies a
        // full screen width or more from zero.
        if (!t.gameObject.activeSelf || Math.Abs(t.position.x) >= Screen.width) return;
        var group = t.GetComponent<CanvasGroup>();
        // A fully transparent CanvasGroup hides its whole subtree, as Scene.Build sets for the
        // cross video and the banner video.
        if (group != null && group.alpha == 0f) return;
        var head = (Component)t.GetComponent<SceneBase>() ?? (Component)t.GetComponent<PopupBase>() ?? t.GetComponent<BubbleText>()
            ?? (Component)t.GetComponent<Dimming>()
            ?? (Component)t.GetComponent<CrossIntersitial>() ?? t.GetComponent<CrossVideo>();
        if (head != null) Console.WriteLine("== " + head.GetType().Name);
        // An object with a Button or Toggle prints one line: its name, an on/off and disabled
        // state, then every text and named sprite beneath it. Its children are not walked further.
        // For example, a non-interactable toggle that is on prints "[name on disabled]".
        var buttons = t.GetComponents<Selectable>().Where(c => c is Button || c is Toggle).ToArray();
        if (buttons.Length > 0)
        {
            var labels = t.GetComponentsInChildren<Text>().Select(Label)
                .Concat(t.GetComponentsInChildren<Image>().Where(i => i.sprite != null && i.sprite.name != "").Select(i => "(" + i.sprite.name + ")"));
            var toggle = buttons.OfType<Toggle>().FirstOrDefault();
            var state = (toggle == null ? "" : toggle.isOn ? " on" : " off") + (buttons[0].IsInteractable() ? "" : " disabled");
            Console.WriteLine("  [" + Scene.NameOf(t) + state + "] " + string.Join(" ", labels.Where(l => l != null)));
            return;
        }
        var slider = t.GetComponent<Slider>();
        // A slider prints as a percentage (value 0.25 gives "25%"), but only when some graphic
        // under it has nonzero alpha.
        if (slider != null && slider.GetComponentsInChildren<Graphic>().Any(g => g.color.a > 0f)) Console.WriteLine("  " + t.name + " " + Math.Round(slider.value * 100) + "%");
        var text = t.GetComponent<Text>();
        if (text != null && text.color.a > 0f && Label(text) != null) Console.WriteLine("  " + Label(text));
        foreach (Transform c in t) Show(c);
    }

    static string Label(Text text)
    {
        // Removes rich-text tags and turns line breaks into spaces, so "<b>Stage</b>\n3" becomes
        // "Stage 3" in quotes; an empty result returns null, which callers drop.
        var s = Regex.Replace(text.text, "<[^>]*>", "").Replace("\n", " ").Trim();
        return s == "" ? null : "\"" + s + "\"";
    }
}
