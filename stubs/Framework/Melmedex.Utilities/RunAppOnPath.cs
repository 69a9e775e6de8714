// Stand-in of the host framework (see README): starts a program (through mono when asked) with
// its arguments.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Melmedex.Utilities
{
    public partial class RunAppOnPath
    {
        public bool UseShellExecute { get; set; }

        public bool UseMono { get; set; }

        public System.Diagnostics.Process Run(string target, IEnumerable<string> args)
        {
            string arguments = string.Join(" ", (args ?? Enumerable.Empty<string>()).Select(Quote));
            var start = UseMono
                ? new ProcessStartInfo("mono", Quote(target) + " " + arguments)
                : new ProcessStartInfo(target, arguments);
            start.UseShellExecute = UseShellExecute;
            return System.Diagnostics.Process.Start(start);
        }

        private static string Quote(string arg)
        {
            return arg.Contains(" ") ? "\"" + arg + "\"" : arg;
        }
    }
}
