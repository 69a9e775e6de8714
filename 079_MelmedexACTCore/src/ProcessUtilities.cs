/*
 * Runs an external program, blocks until it ends and returns its exit code. The shorter Start
 * overload delegates with shell execution off, and on Unix the runner is set to use Mono.
 */
using System.Collections.Generic;

namespace Melmedex.ACT.Core
{
    [Melmedex.Utilities.Sdk.Published]
    public class ProcessUtilities : Melmedex.ACT.Interfaces.Common.IProcessUtilities
    {
        private static ProcessUtilities _instance;

        internal static Melmedex.ACT.Interfaces.Common.IProcessUtilities Instance
        {
            get
            {
                // Created on first read and reused by every later caller.
                if (_instance == null)
                {
                    _instance = new ProcessUtilities();
                }

                return _instance;
            }
        }

        [Melmedex.Utilities.Sdk.Published]
        public int Start(string target, params string[] args)
        {
            return Start(target, false, args);
        }

        [Melmedex.Utilities.Sdk.Published]
        public int Start(string target, bool useShell, params string[] args)
        {
            Melmedex.Utilities.RunAppOnPath runner = new Melmedex.Utilities.RunAppOnPath();

            runner.UseShellExecute = useShell;
            
            // True only when the default configuration reports a Unix host.
            runner.UseMono = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.IsUnix;
            using (var process = runner.Run(target, (IEnumerable<string>)args))
            {
                // Blocks the caller until the process ends, so ExitCode is read only after exit;
                // the using block then disposes the process.
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
