using System;
using System.IO;
using Melmedex.Host;

namespace Melmedex.Tests.Host
{
    /// <summary>Starts the host as Host.exe does: a new session with the add-ins of the parts built next to it.</summary>
    public static class HostRun
    {
        public static JournalRunner Start(TextWriter output)
        {
            // The build directory, not a test runner's shadow copy.
            string directory = Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath);
            // The AUTODYN add-ins register their commands only where the AUTODYN program is found.
            Environment.SetEnvironmentVariable("AUTODYN_DEBUG_LOCATION", Path.Combine(directory, "autodyn.exe"));
            Environment.SetEnvironmentVariable("MELMEDEX_SYSDIR", "linx64");
            // The installation the add-in reads the program's default settings from (aisol/AUTODYN/linx64 there).
            Environment.SetEnvironmentVariable("AWP_ROOT", directory);
            JournalRunner runner = new JournalRunner(output);
            runner.LoadAddins(directory);
            return runner;
        }
    }
}
