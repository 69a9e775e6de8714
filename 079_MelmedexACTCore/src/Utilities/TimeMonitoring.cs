/*
 * Keeps named stopwatches in one static dictionary shared across the process, so separate code
 * paths can add up time under a common name and report it later.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Melmedex.ACT.Core.Messages;
namespace Melmedex.ACT.Core.Utilities
{
    public class TimeMonitoring
    {
        private static Dictionary<string, Stopwatch> _timers = new Dictionary<string, Stopwatch>();

        /// <summary>
        /// Creates the stopwatch on first use and otherwise resumes the existing one, so start/stop
        /// pairs add up: 40 ms followed by 60 ms reports 100 ms.
        /// </summary>
        public static Stopwatch StartTimer(string name)
        {
            Stopwatch watch = null;
            if (!_timers.TryGetValue(name, out watch))
            {
                watch = new Stopwatch();
                _timers.Add(name, watch);
            }
            watch.Start();
            return watch;
        }

        /// <summary>
        /// Unknown names are ignored here and in ResetTimer.
        /// </summary>
        public static void StopTimer(string name)
        {
            Stopwatch watch = null;
            if (_timers.TryGetValue(name, out watch))
            {
                watch.Stop();
            }
        }

        public static void ResetTimer(string name)
        {
            Stopwatch watch = null;
            if (_timers.TryGetValue(name, out watch))
            {
                watch.Reset();
            }
        }

        /// <summary>
        /// Resets every stopwatch but keeps its name, so reports still list each one at 0 ms.
        /// </summary>
        public static void ClearAllTimers()
        {
            foreach (var timer in _timers)
            {
                timer.Value.Reset();
            }
        }

        public static void LogReport()
        {
            Log.WriteMessage("");
            Log.WriteMessage("Time Monitoring Report:");
            foreach (var timer in _timers)
            {
                Log.WriteMessage($"{timer.Key}: {timer.Value.ElapsedMilliseconds} ms");
            }
        }

        public static string GetReport()
        {
            string report = "Time Monitoring Report:\n";
            foreach (var timer in _timers)
            {
                report += $"{timer.Key}: {timer.Value.ElapsedMilliseconds} ms\n";
            }
            return report;
        }
    }
}
