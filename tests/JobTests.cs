/*
 * Drives the scenes that Program.Scenes registers through Player frames and checks what they print
 * and what they log to analytics. The static constructor starts one local TCP server on a free
 * loopback port and points http_proxy at it. It also sends Console output into a StringWriter,
 * which the tests read back line by line. The server answers /config.json with the settings field,
 * and answers google.com with "ok" only while online is true. Each test calls Open to reset the
 * captured events and output, runs frames with Until, and then inspects Lines. All tests share
 * this static state, so parallel runs are disabled.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of shared/JOBS.md through the scenes as the example builds them. One local server on
/// 127.0.0.1 serves the remote settings and, as the http_proxy, answers the internet check.
/// </summary>
public class JobTests
{
    static readonly StringWriter output = new StringWriter();
    /// <summary>
    /// These are volatile because the server thread reads them while test code changes them.
    /// </summary>
    static volatile string settings;
    static volatile bool online;

    static JobTests()
    {
        // Port 0 lets the system choose a free port, which is then read back from LocalEndpoint.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        string server = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        Environment.SetEnvironmentVariable("http_proxy", server);
        new Thread(() =>
        {
            while (true)
            {
                // Connections are answered one at a time on this thread, and each client is closed
                // after one response.
                Answer(listener.AcceptTcpClient());
            }
        }) { IsBackground = true }.Start();
        // Redirecting before any scene runs means every ads, ui, scene and analytics line ends up
        // in output.
        Console.SetOut(output);
        Program.Scenes(server + "/config.json");
    }

    static void Answer(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream);
            Uri target = new Uri(new Uri("http://127.0.0.1/"), reader.ReadLine().Split(' ')[1]);
            // Headers are skipped up to the blank line; a request body is never read.
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            // Both an offline connectivity check and null settings give a 404, which the scripts
            // see as a failed fetch.
            string body = target.Host == "google.com" ? (online ? "ok" : null) : target.AbsolutePath == "/config.json" ? settings : null;
            string head = body == null ? "404 Not Found" : "200 OK";
            body = body ?? "";
            // Content-Length counts UTF-8 bytes, not characters, and Connection: close matches
            // closing the client after this one answer.
            stream.Write(Encoding.UTF8.GetBytes("HTTP/1.1 " + head + "\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n" + body));
        }
    }

    /// <summary>Loads a scene afresh, with these remote settings (null: the fetch fails).</summary>
    static void Open(string scene, string json)
    {
        // The first frame completes any scene load or Later action left by the previous test
        // before events and output are cleared. The second frame builds the scene and runs its
        // Start and Update methods.
        Player.Frame(0);
        settings = json;
        FirebaseAnalytics.events.Clear();
        output.GetStringBuilder().Clear();
        SceneManager.LoadScene(scene);
        Player.Frame(0);
    }

    /// <summary>Runs frames of the given length until done, or for ms milliseconds.</summary>
    static bool Until(float seconds, Func<bool> done, int ms = 3000)
    {
        // Sleeping 10 ms between frames lets background downloads complete. done is checked again
        // after the loop, so the result is false only on a timeout.
        for (Stopwatch clock = Stopwatch.StartNew(); !done() && clock.ElapsedMilliseconds < ms; Thread.Sleep(10))
        {
            Player.Frame(seconds);
        }
        return done();
    }

    static string[] Lines()
    {
        // Console.WriteLine ends lines with Environment.NewLine, so the split yields whole lines
        // plus an empty last element.
        return output.ToString().Split(Environment.NewLine);
    }

    static int Count(string line)
    {
        return Lines().Count(l => l == line);
    }

    [Fact]
    public void HomeSceneLogsEachStart()
    {
        Open("01", null);
        // Loading 01 while it is already open rebuilds it, so Start runs on new components and the
        // event appears twice.
        SceneManager.LoadScene("01");
        Player.Frame(0);
        Assert.Equal(2, FirebaseAnalytics.events.Count(e => e == "home_scene_opened"));
        Assert.Equal(2, Count("home_scene"));
    }

    [Theory]
    [InlineData("01", "home_scene_opened", "scene01 loadlevelmusic music", "music", "button_scene_music")]
    [InlineData("01", "home_scene_opened", "scene01 loadlevelpiano piano", "Scenes/piano", "button_scene_piano")]
    [InlineData("Scenes/piano", "scene_piano", "back home", "01", "piano_to_home")]
    [InlineData("music", "scene_music", "back2 loadlevel01 x", "01", "music_to_home")]
    public void ButtonLoadsSceneAndLogs(string scene, string started, string button, string next, string pressed)
    {
        Open(scene, null);
        Program.Press(button);
        Player.Frame(0);
        // Take(2) requires the scene's start event first and the button's event second; any later
        // events are ignored.
        Assert.Equal(new[] { started, pressed }, FirebaseAnalytics.events.Take(2));
        Assert.Contains("[scene] " + next, Lines());
    }

    [Theory]
    [InlineData("01", "{\"banner\":\"yes\",\"interstitiale\":\"yes\"}", false, true, "[ads] banner YOUR_ADMOB_BANNER_AD_UNIT_ID 300x250 Center loaded", "[analytics] ad_loaded_1.1")]
    [InlineData("01", "{\"banner\":\"no\",\"interstitiale\":\"no\"}", true, false, "[ads] banner YOUR_ADMOB_BANNER_AD_UNIT_ID 320x50 Top loaded")]
    [InlineData("01", null, true, true)]
    [InlineData("music", "{\"musicbanner\":\"yes\"}", false, false, "[ads] banner YOUR_BANNER_AD_UNIT_ID_2 320x50 Bottom loaded")]
    [InlineData("music", "{\"musicbanner\":\"no\",\"musicinterstitiale\":\"no\"}", false, false, "noo interstitial", "[ads] banner YOUR_BANNER_AD_UNIT_ID_2 320x50 Top loaded")]
    [InlineData("music", "{\"musicbanner\":\"we\"}", false, false, "[ads] banner YOUR_BANNER_AD_UNIT_ID_2 320x50 Bottom loaded", "[analytics] ad_loaded_2.1")]
    [InlineData("music", null, false, false)]
    public void RemoteSettingsRequestAdverts(string scene, string json, bool bolo1Before, bool bolo1After, params string[] adverts)
    {
        Open(scene, json);
        jsonmanager home = Player.Find("jsonmanager") as jsonmanager;
        if (home != null)
        {
            // Only scene 01 has a jsonmanager. Its bolo1 is set after the scene's first frame and
            // is compared with bolo1After at the end.
            home.bolo1 = bolo1Before;
        }
        Func<string[]> seen = () => Lines().Where(l => l.StartsWith("[ads] banner") || l.StartsWith("[ads] interstitial") || l.StartsWith("[analytics] ad_") || l.StartsWith("noo")).ToArray();
        // This waits until as many matching lines as expected appear. With no expected adverts,
        // done stays false and the full 3 s runs. The extra 200 ms then gives lines that should
        // not appear a chance to show up.
        Until(0, () => adverts.Length > 0 && seen().Length >= adverts.Length);
        Until(0, () => false, 200);
        Assert.Equal(adverts, seen());
        // Scenes without a jsonmanager leave home null, which compares as false.
        Assert.Equal(bolo1After, home?.bolo1 ?? false);
    }

    [Theory]
    [InlineData("01", "{\"banner\":\"yes\"}", "", "YOUR_ADMOB_APP_ID", "YOUR_ADMOB_BANNER_AD_UNIT_ID", "1.1")]
    [InlineData("Scenes/piano", null, "banner2 RequestBanner1", "YOUR_ADMOB_APP_ID_1", "YOUR_BANNER_AD_UNIT_ID_1", "1.2")]
    [InlineData("music", "{\"musicbanner\":\"we\"}", "", "YOUR_ADMOB_APP_ID_2", "YOUR_BANNER_AD_UNIT_ID_2", "2.1")]
    public void BannerLogsFailureLoadAndOneTap(string scene, string json, string button, string app, string unit, string suffix)
    {
        // With ADS_NO_FILL set, every load fails when answered. Clearing it before the second Open
        // lets those loads succeed.
        Environment.SetEnvironmentVariable("ADS_NO_FILL", "1");
        Open(scene, json);
        // An empty button string splits into no words, so Press does nothing for scenes whose
        // banner loads by itself.
        Program.Press(button);
        Assert.True(Until(0, () => FirebaseAnalytics.events.Contains("ad_failedtoload_" + suffix)));
        Environment.SetEnvironmentVariable("ADS_NO_FILL", null);

        Open(scene, json);
        Assert.Contains("[ads] initialized " + app, Lines());
        Program.Press(button);
        Assert.True(Until(0, () => FirebaseAnalytics.events.Contains("ad_loaded_" + suffix)));
        // Clearing here means the later checks see only lines written from the first tap on.
        output.GetStringBuilder().Clear();
        Program.Press("tap");
        Assert.Contains("[analytics] ad_opened_" + suffix, Lines());
        Assert.True(Until(0, () => Lines().Contains("[ads] banner " + unit + " 320x50 Top loaded")));
        // A tap goes to the newest banner on screen, and across both taps exactly one opening may
        // be logged.
        Program.Press("tap");
        Assert.Equal(1, Count("[analytics] ad_opened_" + suffix));
    }

    [Fact]
    public void FixedBannerShowsAtStart()
    {
        Open("Scenes/piano", null);
        Assert.Contains("[ads] initialized YOUR_ADMOB_APP_ID_1", Lines());
        // The extra frame delivers the answer to the banner load requested in the scene's first
        // frame.
        Player.Frame(0);
        Assert.Contains("[ads] banner YOUR_BANNER_AD_UNIT_ID_1 320x50 Top loaded", Lines());
    }

    [Fact]
    public void MusicInterstitialShowsOnce()
    {
        Open("music", "{\"musicinterstitiale\":\"yes\"}");
        Assert.True(Until(0, () => Lines().Contains("[ads] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded")));
        // Running 200 ms more lets a second show appear if one were going to.
        Until(0, () => false, 200);
        Assert.Equal(1, Count("[ads] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown"));
    }

    [Fact]
    public void InternetCheckReportsEachStateOnce()
    {
        online = false;
        Open("01", null);
        GameObject panel = ((checkconnectivity)Player.Find("checkconnectivity")).internet_not;
        // Frames of 0.5 s advance the game time by which InvokeRepeating schedules its calls;
        // zero-length frames would never reach a later call.
        Assert.True(Until(0.5f, () => Count("Not connected...") >= 3));
        Assert.True(panel.activeSelf);
        Until(0, () => false, 300);

        online = true;
        Program.Press("checkconnectivity btn_TryAgain");
        // Count compares whole lines, so "Not connected..." lines are not counted as
        // "connected...".
        Assert.True(Until(0, () => Count("connected...") == 1));
        Assert.False(panel.activeSelf);
        Assert.True(Until(0.5f, () => Count("connected...") >= 3));
        // Despite the repeated console lines, analytics must hold exactly one not_connected event
        // followed by one connected event.
        Assert.Equal(new[] { "not_connected", "connected" }, FirebaseAnalytics.events.Where(e => e.Contains("connected")));
    }
}
