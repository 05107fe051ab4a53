// Working replacement for the Firebase Analytics client: records each event logged in this run.
using System;
using System.Collections.Generic;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static readonly List<string> events = new List<string>();

        public static void LogEvent(string name)
        {
            Console.WriteLine("[analytics] " + name);
            events.Add(name);
        }
    }
}
