using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Melmedex.Host;
using Xunit.Sdk;

namespace Melmedex.Tests.Host
{
    /// <summary>Starts the host as Host.exe does: a new session with the add-ins of the parts built next to it.</summary>
    public static class HostRun
    {
        private static readonly List<JournalRunner> started = new List<JournalRunner>(), finished = new List<JournalRunner>();
        // The project folder each session started with (an open moves the project to its file's folder).
        private static readonly Dictionary<JournalRunner, string> roots = new Dictionary<JournalRunner, string>();

        public static JournalRunner Start(TextWriter output)
        {
            // The build directory, not a test runner's shadow copy.
            string directory = Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath);
            // The AUTODYN add-ins register their commands only where the AUTODYN program is found.
            Environment.SetEnvironmentVariable("AUTODYN_DEBUG_LOCATION", Path.Combine(directory, "autodyn.exe"));
            Environment.SetEnvironmentVariable("MELMEDEX_SYSDIR", "linx64");
            // The installation the add-in reads the program's default settings from (aisol/AUTODYN/linx64 there).
            Environment.SetEnvironmentVariable("AWP_ROOT", directory);
            // The ACT console and debugger search the Lib of ThirdParty/IronPython/<version>, laid out beside the start.
            if (Environment.GetEnvironmentVariable("ALBION_THIRDPARTY") == null)
                Environment.SetEnvironmentVariable("ALBION_THIRDPARTY", Path.Combine(directory, "ThirdParty"));
            // The sessions of the tests that ran before end first, as the host ends before it starts again.
            JournalRunner[] ended;
            lock (started)
            {
                ended = finished.ToArray();
                finished.Clear();
            }
            foreach (JournalRunner earlier in ended)
            {
                earlier.Exit();
                // The project folder the session made for itself in the temporary folder goes with it: every missing
                // file looked up there (Mono's IOMAP) reads the whole temporary folder, which would grow test by test.
                foreach (string root in new[] { roots[earlier], earlier.Session.Project.FileManager.RootDirectory })
                    if (Path.GetFileName(root).StartsWith("MelmedexProject-") && Directory.Exists(root))
                        try { Directory.Delete(root, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
                lock (started) roots.Remove(earlier);
            }
            // 014 keeps the callback context of the session that started its modeler until its add-in unloads, which the
            // host does at its end: a new session in this process must not reach the ended session's project through it.
            Melmedex.DesignModeler.Core.Addin.SetCommandContext(null);
            JournalRunner runner = new JournalRunner(output);
            lock (started) started.Add(runner);
            runner.LoadAddins(directory);
            lock (started) roots[runner] = runner.Session.Project.FileManager.RootDirectory;
            return runner;
        }

        /// <summary>The sessions started so far belong to a test that has run: the next session to start ends them.</summary>
        public static void TestEnded()
        {
            lock (started)
            {
                finished.AddRange(started);
                started.Clear();
            }
        }
    }

    /// <summary>
    /// After each test of the assembly, the sessions it started are left to end when the next one starts, so that
    /// no program or add-in of one test is still at work in the next (its class may still use them when disposed).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class EndSessionsAfterEachTestAttribute : BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest) { HostRun.TestEnded(); }
    }
}
