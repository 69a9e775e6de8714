/*
 * Starts the solver executable found beside the test assembly under mono, in its own process, with
 * a journal of console lines, and checks what it prints. Each test gets a fresh temp folder,
 * passed as MELMEDEX_USERDATA, where WriteExtension lays out the extension "Tools": an XML with a
 * toolbar of two buttons, plus main.py. The constructor writes a default extension whose send
 * callback issues Scheme and TUI commands, and a test may rewrite it first. RunSolver writes the
 * journal, waits for the process and returns its standard output followed by its standard error.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Melmedex.Tests.P083
{
    /// <summary>
    /// The solver's ACT add-in started as the solver starts it: the example 083_ACTFluent.exe (the solver's part, on the
    /// stand-ins of its program and helper library) runs a journal, in its own process, on a user folder of the test
    /// (MELMEDEX_USERDATA) whose extension Tools has a toolbar of two buttons that run one Python callback.
    /// </summary>
    public class SolverStartTests : IDisposable
    {
        /// <summary>
        /// The extension's guid, written into its XML and expected back inside a written case.
        /// </summary>
        private const string Guid = "0F4D2C6B-8A1E-4B57-9C3D-7E6F5A4B3C21";
        /// <summary>
        /// Unique per test instance, so tests never see each other's extensions or cases; Dispose
        /// deletes the folder and everything in it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "p083-" + System.Guid.NewGuid().ToString("N"));

        public SolverStartTests()
        {
            // The callback logs one "answer" line per result, using Python's repr. The order is:
            // the product (* 2 (+ 1 0.25)) = 2.5, the three-item list, the TUI result, the
            // variable read back, then the malformed command's exception message. Both buttons
            // call this function.
            WriteExtension(true,
                "def send(obj):\n" +
                "    scheme = ExtAPI.Application.ScriptByName('Scheme')\n" +
                "    tui = ExtAPI.Application.ScriptByName('TUI')\n" +
                "    answers = [scheme.SendCommand('(* 2 (+ 1 0.25))', False),\n" +
                "               list(scheme.SendCommand('(list \"wall\" 7 #f)', False).ToList()),\n" +
                "               tui.SendCommand('define/models/energy? yes', True),\n" +
                "               scheme.SendCommand(\"(rpgetvar 'models/energy?)\", False)]\n" +
                "    try:\n" +
                "        scheme.SendCommand('(list 1 (+ 2 3)', True)\n" +
                "    except Exception as e:\n" +
                "        answers.append(str(e))\n" +
                "    for answer in answers:\n" +
                "        ExtAPI.Application.LogInfo('answer %r\\n' % (answer,))\n");
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Writes to fixed paths, so a later call replaces the XML. With python null the existing
        /// main.py is kept, so a test can change only loadAsDefault. simdata goes just before the
        /// closing tag.
        /// </summary>
        private void WriteExtension(bool loadAsDefault, string python, string simdata = "")
        {
            string extensions = Path.Combine(_folder, "ACT", "extensions");
            Directory.CreateDirectory(Path.Combine(extensions, "Tools"));
            File.WriteAllText(Path.Combine(extensions, "Tools.xml"),
                "<extension version=\"1\" minorversion=\"0\" name=\"Tools\"" + (loadAsDefault ? " loadAsDefault=\"true\"" : "") + ">\n" +
                "  <guid>" + Guid + "</guid>\n" +
                "  <author>Tests</author>\n" +
                "  <script src=\"main.py\" />\n" +
                "  <interface context=\"Fluent\">\n" +
                "    <toolbar name=\"Solver\" caption=\"Solver tools\">\n" +
                "      <entry name=\"Send\" caption=\"Send\"><callbacks><onclick>send</onclick></callbacks></entry>\n" +
                "      <entry name=\"Again\" caption=\"Send again\"><callbacks><onclick>send</onclick></callbacks></entry>\n" +
                "    </toolbar>\n" +
                "  </interface>\n" + simdata +
                "</extension>\n");
            if (python != null)
                File.WriteAllText(Path.Combine(extensions, "Tools", "main.py"), python);
        }

        /// <summary>Runs the solver on the journal's lines to its end and returns what it printed.</summary>
        private string RunSolver(params string[] journal)
        {
            // The journal always goes to one file, so each run replaces the previous journal while
            // the cases written in the folder remain.
            string file = Path.Combine(_folder, "solver.journal");
            File.WriteAllLines(file, journal);
            string solver = Path.Combine(Path.GetDirectoryName(typeof(SolverStartTests).Assembly.Location), "083_ACTFluent.exe");
            var start = new ProcessStartInfo("mono", "\"" + solver + "\" \"" + file + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            start.EnvironmentVariables["MELMEDEX_USERDATA"] = _folder;
            using (Process process = Process.Start(start))
            {
                // Standard error is drained in the background while standard output is read to its
                // end, so neither pipe can fill up and block the solver.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                // Waits at most two minutes, so a hung solver fails the test instead of stalling
                // the run. A nonzero exit code then fails with everything printed as the message.
                Assert.True(process.WaitForExit(120000), "the solver did not end");
                Assert.True(process.ExitCode == 0, output + error.Result);
                // The two streams are joined end to end, not interleaved, so assertions can look
                // for text but not for order across streams.
                return output + error.Result;
            }
        }

        [Fact]
        public void ACTStartsInsideTheSolverAndCreatesTheExtensionsToolbarThroughTheHelperLibrary()
        {
            // The "gui" line makes the solver print its toolbar and buttons; each tooltip repeats
            // the caption and the icon is empty.
            string output = RunSolver("gui");

            Assert.Contains("ACT add-in started: 0", output);
            Assert.Contains("toolbar \"Solver\" \"Solver tools\"\n", output);
            Assert.Contains("button \"Solver/Send\" \"Send\" icon \"\" tooltip \"Send\"\n", output);
            Assert.Contains("button \"Solver/Again\" \"Send again\" icon \"\" tooltip \"Send again\"\n", output);
        }
        [Fact]
        public void AButtonsPythonSendsSchemeAndTuiCommandsAndGetsTheirDecodedValues()
        {
            // Clicks Solver/Again, which runs the same send callback as Send.
            string output = RunSolver("press Solver Again");

            Assert.Contains("press Solver/Again: done", output);
            Assert.Contains("answer 2.5\n", output);
            // Scheme's #f arrives in Python as False, while the string and the integer keep their
            // types.
            Assert.Contains("answer ['wall', 7, False]\n", output);
            // The TUI command ran (True), and its effect is read back through Scheme.
            Assert.Contains("answer True\nanswer True\n", output);
            // The malformed command: the interpreter reports it and answers #f, which SendCommand raises as asked.
            Assert.Contains("Error: unbalanced parentheses", output);
            // The True passed with this command makes SendCommand raise; the earlier Scheme
            // commands pass False and simply return their answers.
            Assert.Contains("answer 'The following command exits on error: (list 1 (+ 2 3)'\n", output);
        }

        [Fact]
        public void ACaseWrittenWithTheExtensionLoadedLoadsItWhenReadInASessionWithoutIt()
        {
            string cas = Path.Combine(_folder, "pipe.cas");
            // This run uses the constructor's extension with loadAsDefault set, so the case
            // records the extension by name and guid.
            RunSolver("file/write-case " + cas);
            Assert.Contains("(act/extensions \"Tools|" + Guid + "|", File.ReadAllText(cas));

            // A later session in which the extension is not loaded at start.
            WriteExtension(false, null);
            string output = RunSolver("gui", "file/read-case " + cas, "gui");

            // The solver echoes each journal line after "> ", which splits the output into before
            // and after the case is read. A positive index also proves the echo was found.
            int read = output.IndexOf("> file/read-case");
            Assert.True(read > 0, output);
            Assert.DoesNotContain("toolbar \"Solver\"", output.Substring(0, read));
            Assert.Contains("toolbar \"Solver\" \"Solver tools\"\n", output.Substring(read));
        }

        [Fact]
        public void ACaseHoldingAVariableAnExtensionDefinedIsReadInASessionThatHasNotDefinedIt()
        {
            string cas = Path.Combine(_folder, "probe.cas");
            // The variable is defined in this first session only.
            RunSolver("(rp-var-define 'probe/count 0 'integer #f)", "(rpsetvar 'probe/count 3)", "file/write-case " + cas);

            // The second session never defines probe/count, yet reading the case brings back its
            // value of 3.
            string output = RunSolver("file/read-case " + cas, "(rpgetvar 'probe/count)");

            Assert.Contains("> (rpgetvar 'probe/count)\n3\n", output);
        }

        [Fact]
        public void ARealVariableWithAnIntegralValueIsReadBackFromTheCaseAsARealByTheExtensionsPython()
        {
            string cas = Path.Combine(_folder, "rate.cas");
            WriteExtension(true,
                "def send(obj):\n" +
                "    scheme = ExtAPI.Application.ScriptByName('Scheme')\n" +
                "    ExtAPI.Application.LogInfo('rate %r\\n' % (scheme.SendCommand(\"(rpgetvar 'probe/rate)\", False),))\n");

            // Defines a real with value 5.0, then writes and reads back the case in the same
            // session. Python's repr prints a float as 5.0 and an integer as 5, so the expected
            // text tells the two apart.
            string output = RunSolver("(rp-var-define 'probe/rate 5.0 'real #f)", "file/write-case " + cas,
                "file/read-case " + cas, "press Solver Send");

            Assert.Contains("rate 5.0\n", output);
        }

        [Fact]
        public void AFileThatIsNoCaseAndStartsWithANumberIsRefusedAndTheSolverGoesOn()
        {
            string rates = Path.Combine(_folder, "rates.txt");
            File.WriteAllText(rates, "1.25 2.5 0.75\n");

            // The file starts with a number but is not a case: reading it prints an error and #f,
            // and the next journal line still runs.
            string output = RunSolver("file/read-case " + rates, "(+ 1 2)");

            Assert.Contains("Error: read-case: " + rates + " is not a case file\n#f\n", output);
            Assert.Contains("> (+ 1 2)\n3\n", output);
        }

        [Fact]
        public void ABuiltInGivenTooFewArgumentsAtTheConsoleIsReportedAndTheSolverGoesOn()
        {
            // cons needs two arguments.
            string output = RunSolver("(cons 1)", "(+ 1 2)");

            Assert.Contains("> (cons 1)\nError: too few arguments\n#f\n", output);
            Assert.Contains("> (+ 1 2)\n3\n", output);
        }

        [Fact]
        public void AnExtensionsFileAndFolderDialogsTakeTheUsersAnswersInOrder()
        {
            WriteExtension(true,
                "def send(obj):\n" +
                "    renderer = ExtAPI.UserInterface.UIRenderer\n" +
                "    answers = [renderer.ShowFileOpenDialog('Meshes|*.msh', ''), renderer.ShowSaveDialog('Cases|*.cas', ''),\n" +
                "               renderer.ShowFolderOpenDialog(''), renderer.ShowFileOpenDialog('', '')]\n" +
                "    ExtAPI.Application.LogInfo('answers %r\\n' % (answers,))\n");

            // The answers after the button name feed the dialogs in call order: open, save, then
            // folder.
            string output = RunSolver("press Solver Send file=/data/pipe.msh file=/data/pipe.cas file=/data");

            // The fourth dialog has no answer left: cancelled.
            Assert.Contains("answers ['/data/pipe.msh', '/data/pipe.cas', '/data', None]\n", output);
        }

        [Fact]
        public void AnExtensionsUdfLibraryIsOpenedAsItLoadsAndOneNotBuiltIsRefused()
        {
            // UDF folders on disk carry the release as a suffix: the XML names udf/probe, and the
            // solver opens udf/probe_<release>.
            string release = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.VersionInfo.VersionString;
            string udf = Path.Combine(_folder, "ACT", "extensions", "Tools", "udf");
            Directory.CreateDirectory(Path.Combine(udf, "probe_" + release));
            // An empty libudf.so is enough for the library to open. The unbuilt folder holds only
            // a source file and no library.
            File.WriteAllText(Path.Combine(udf, "probe_" + release, "libudf.so"), "");
            Directory.CreateDirectory(Path.Combine(udf, "unbuilt_" + release));
            File.WriteAllText(Path.Combine(udf, "unbuilt_" + release, "probe.c"), "");
            WriteExtension(true, null,
                "  <simdata context=\"Fluent\">\n    <udf folder=\"udf/probe\" />\n    <udf folder=\"udf/unbuilt\" />\n  </simdata>\n");

            string output = RunSolver("(update-user-function-list-cache)");

            // Paths are joined with "/" because the solver prints them that way on Linux.
            string probe = udf + "/probe_" + release, unbuilt = udf + "/unbuilt_" + release;
            Assert.Contains("Opening library \"" + probe + "\"...\nDone.\n", output);
            Assert.Contains("Error: open-udf-library: cannot open " + unbuilt + "/libudf.so\n", output);
            // The cache lists only the library that opened.
            Assert.Contains("> (update-user-function-list-cache)\n(\"" + probe + "\")\n", output);
        }

        [Fact]
        public void AnErrorOfAnExtensionsCallbackIsReportedOnTheSolversConsole()
        {
            // The callback raises at once. The solver prints the function name and the exception
            // text, and RunSolver still requires a zero exit code.
            WriteExtension(true, "def send(obj):\n    raise Exception('no mesh read yet')\n");

            string output = RunSolver("press Solver Send");

            Assert.Contains("Error when invoking function 'send'", output);
            Assert.Contains("no mesh read yet", output);
        }
    }
}
