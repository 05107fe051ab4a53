// Does Unity's part for the scripts: builds the three scenes with their inspector values, loads
// scene "01", runs the frames in real time and hands typed button presses to the scripts.
// Usage: dotnet run --project example -- <remote settings URL>
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>Registers the three scenes as the scene files would hold them.</summary>
    public static void Scenes(string jsonURL)
    {
        // Each builder runs in the frame that loads its scene, after Player has cleared the
        // previous scene's objects. It creates fresh GameObjects and fills the public fields an
        // inspector would hold. A name passed to LoadScene that is not registered here makes
        // Player.Frame throw when it looks the builder up.
        Player.Register("01", () =>
        {
            new GameObject("firebasee1").AddComponent<firebasee1>();
            new GameObject("scene01").AddComponent<scene01>();
            checkconnectivity check = new GameObject("checkconnectivity").AddComponent<checkconnectivity>();
            // The panel starts hidden, so showing it later counts as a change and SetActive
            // reports it.
            check.internet_not = new GameObject("internet_not");
            check.internet_not.SetActive(false);
            jsonmanager settings = new GameObject("jsonmanager").AddComponent<jsonmanager>();
            settings.jsonURL = jsonURL;
            settings.bannerobj = new GameObject("bannerobj");
            settings.bannerobj.AddComponent<banner>();
        });
        Player.Register("music", () =>
        {
            new GameObject("back2").AddComponent<back2>();
            jsonmusicmanager settings = new GameObject("jsonmusicmanager").AddComponent<jsonmusicmanager>();
            settings.jsonURL = jsonURL;
            settings.adsobj = new GameObject("adsobj");
            settings.adsobj.AddComponent<musicbanner>();
            settings.adsobj.AddComponent<musicinterstitiale>();
        });
        Player.Register("Scenes/piano", () =>
        {
            new GameObject("back").AddComponent<back>();
            new GameObject("banner2FIX").AddComponent<banner2FIX>();
            new GameObject("banner2").AddComponent<banner2>();
        });
    }

    /// <summary>One typed command: `tap`, or `script method [argument]` as a button's click.</summary>
    public static void Press(string command)
    {
        // Runs of spaces are dropped, so "scene01  loadlevelmusic music" still gives three words.
        // A blank line does nothing.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words.Length == 1 && words[0] == "tap")
        {
            BannerView.Tap();
            return;
        }
        // A single word other than tap leaves script null. The null-conditional then stops before
        // words[1] is read, so the command is reported as no such button instead of throwing.
        MonoBehaviour script = words.Length > 1 ? Player.Find(words[0]) : null;
        MethodInfo method = script?.GetType().GetMethod(words[1]);
        if (method == null)
        {
            Console.WriteLine("no such button: " + command);
            return;
        }
        // A method with parameters gets the third word, or an empty string if there is none; for
        // example "back2 loadlevel01 x" passes "x". Only one argument is built, so a method with
        // more than one parameter throws here.
        method.Invoke(script, method.GetParameters().Length == 0 ? null : new object[] { words.Length > 2 ? words[2] : "" });
    }

    static void Main(string[] args)
    {
        ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
        // Console.ReadLine blocks, so a background thread reads input and passes lines to the
        // frame loop through the concurrent queue. End of input queues "quit", which ends Main.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                commands.Enqueue(line);
            }
            commands.Enqueue("quit");
        }) { IsBackground = true }.Start();

        Scenes(args[0]);
        // LoadScene only records the name; the first Player.Frame builds scene 01.
        SceneManager.LoadScene("01");
        Stopwatch clock = Stopwatch.StartNew();
        while (true)
        {
            // Each frame is given the real time since the previous one, roughly 20 ms of sleep
            // plus the frame's own work. The first frame gets only the time since the stopwatch
            // started.
            Player.Frame((float)clock.Elapsed.TotalSeconds);
            clock.Restart();
            // At most one command is handled per frame, so several lines typed together take
            // effect over later frames.
            if (commands.TryDequeue(out string command))
            {
                if (command.Trim() == "quit")
                {
                    return;
                }
                Press(command);
            }
            Thread.Sleep(20);
        }
    }
}
