/*
 * Drives the external connection add-in end to end through a host started per test. Reading a
 * configuration file creates Length and Area parameter adapters from parsing rules, and an update
 * instruction runs /bin/sh on a script that writes output.txt from input.txt, after which the
 * project holds the parsed output. Each test gets its own temp folder with input.txt (length 2.5
 * m) and output.txt (area 0), and a JournalRunner whose text goes to one StringWriter for message
 * checks. Run prepends the command creating the connection container as $ec so later journal lines
 * can name it. Other tests cover reopened projects, rejected or failing configurations, user
 * toolbar operations and custom systems, design-of-experiments values and context-menu operations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ExternalConnectionAddin;
using Melmedex.Host;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P043
{
    /// <summary>
    /// An external connection run through the start: a configuration file names an input file, an
    /// output file and a shell script run by /bin/sh; the script squares the input.
    /// </summary>
    public class ExternalConnectionTests : IDisposable
    {
        /// <summary>
        /// A GUID per instance keeps tests from sharing files; Dispose deletes the folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "extconn-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Every runner of a test writes here, including one started later, so messages from all
        /// steps are searched together.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        /// <summary>
        /// Not readonly: tests that restart the host replace it.
        /// </summary>
        private JournalRunner runner;

        public ExternalConnectionTests()
        {
            Directory.CreateDirectory(folder);
            // Three space-separated words on the value line: the square script reads the third,
            // 2.5, and the unit m stays after it.
            File.WriteAllText(Path.Combine(folder, "input.txt"), "title\nlength = 2.5 m\n");
            File.WriteAllText(Path.Combine(folder, "output.txt"), "area = 0\n");
            // The host is started only after the files it will be pointed at exist.
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            // Recursive, so scripts, copies and a saved project under the folder go too.
            Directory.Delete(folder, true);
            // The add-in's list of the GUI operations a configuration copied (a static one, which every connection container's
            // save reads) goes with the test that filled it.
            ((System.Collections.Generic.List<string>)typeof(Melmedex.ExternalConnectionAddin.Addin).GetField("GuiOperations", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        }

        /// <summary>
        /// Writes into the test folder and returns the full path, which configurations embed as
        /// text.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>The configuration: Length read from input.txt, Area from output.txt, and the update instruction.</summary>
        private string Configuration(string outputRules, string updateInstruction)
        {
            // Both parameters name their file by absolute path and find their value after a
            // PreString prefix; Length is an input, Area an output with the caller's extra rules,
            // which may be empty.
            return Write("connection.xml",
                "<Configuration><Instructions>" +
                "<Instruction Type=\"Init\"><ParameterParsingRules>" +
                "<Parameter Name=\"Length\" Type=\"Input\"><Rule Type=\"File\">" + Path.Combine(folder, "input.txt") + "</Rule><Rule Type=\"PreString\">length =</Rule></Parameter>" +
                "<Parameter Name=\"Area\" Type=\"Output\"><Rule Type=\"File\">" + Path.Combine(folder, "output.txt") + "</Rule>" + outputRules + "</Parameter>" +
                "</ParameterParsingRules></Instruction>" +
                updateInstruction +
                "</Instructions></Configuration>");
        }

        private string Script(string body)
        {
            // The update runs /bin/sh with the written script as its one argument.
            return "<Instruction Type=\"Update\"><Name>Square</Name><ExePath>/bin/sh</ExePath><Args>" + Write("square.sh", body) + "</Args></Instruction>";
        }

        /// <summary>
        /// For "length = 2.5 m" awk's $3 is 2.5, so it writes "area = 6.25"; the file names are
        /// relative to the directory the script runs in.
        /// </summary>
        private const string Square = "awk '/length =/ { print \"area = \" $3 * $3 }' input.txt > output.txt\n";

        private int Run(params string[] lines)
        {
            // Returns the runner's result: 0 when every line succeeds, 1 when one fails, as the
            // tests below expect.
            return runner.Run(new[] { "CreateExternalConnectionContainer Name=Connection -> ec" }.Concat(lines));
        }

        private Project Project { get { return runner.Session.Project; } }

        private DataContainerReference Container
        {
            // Single throws unless exactly one connection container exists, so each test creates
            // just one.
            get { return Project.GetContainersByType("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer").Single(); }
        }

        private DataReference Adapter(string name)
        {
            // Adapters are told apart by DisplayText, which holds the parameter name from the
            // configuration.
            return Project.GetDataReferencesByType(Container, "ParameterAdapter").Single(a => (string)Project.GetProperty(a, "DisplayText") == name);
        }

        private string WorkingFile(string name)
        {
            // Reads from the container's working directory, not the test folder, since the add-in
            // works on its copies.
            return File.ReadAllText(Path.Combine(GetWorkingDirectoryQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, Container), name));
        }

        [Fact]
        public void ReadingTheConfigurationMakesParametersFromTheRulesAndTakesTheInputValue()
        {
            string configuration = Configuration("<Rule Type=\"PreString\">area =</Rule>", Script(Square));

            // The gui line runs the "Read Configuration" operation on $ec with the file given.
            Assert.Equal(0, Run("gui \"Read Configuration\" select=$ec file=" + configuration));

            // The container's properties object keeps the path it read.
            Assert.Equal(configuration, Project.GetProperty(Project.GetDataReferencesByType(Container, "ExternalConnectionProperties").Single(), "ConfigFile"));
            // 2.5 is parsed from "length = 2.5 m" during the read, before any update.
            Assert.Equal(2.5, Project.GetProperty(Adapter("Length"), "Value"));
            Assert.False((bool)Project.GetProperty(Adapter("Length"), "IsOutputParameter"));
            Assert.True((bool)Project.GetProperty(Adapter("Area"), "IsOutputParameter"));
            DataReferenceSet parameters = GetParametersForContainerQuery.InvokeAndWait(runner.Session.CommandManager.RootContext, Container);
            // Parameters are listed in the configuration's order.
            Assert.Equal(new[] { "Length", "Area" }, parameters.Select(p => Project.Bind<ParameterEntity>(p).DisplayText));
            // The files the configuration names are copied into the system's directory.
            Assert.Equal("area = 0\n", WorkingFile("output.txt"));
        }

        [Fact]
        public void UpdateWritesTheInputRunsTheScriptAndReadsTheOutput()
        {
            Assert.Equal(0, Run("gui \"Read Configuration\" select=$ec file=" + Configuration("<Rule Type=\"PreString\">area =</Rule>", Script(Square))));
            var context = runner.Session.CommandManager.RootContext;
            // The adapter's Value is published as one host parameter; this finds that parameter.
            DataReference length = GetParametersForEntityPropertyQuery.InvokeAndWait(context, Adapter("Length"), "Value").Single();
            // The new value goes into the active design point as text.
            SetParameterInDesignPointCommand.InvokeAndWait(context, GetActiveDesignPointQuery.InvokeAndWait(context), length, "3");

            // The status command prints the container's state into the output checked below.
            Assert.Equal(0, runner.Run(new[] { "UpdateExternalConnection Container=$ec", "ExternalConnectionContainerStatus Container=$ec" }));

            // Only the value after the prefix is replaced; the unit after it stays.
            Assert.Equal("title\nlength = 3 m\n", WorkingFile("input.txt"));
            // 3 squared, read back from output.txt after the script ran.
            Assert.Equal(9.0, Project.GetProperty(Adapter("Area"), "Value"));
            Assert.Contains("State = UpToDate", output.ToString());
        }

        [Fact]
        public void SetParameterGivesTheConnectionsInputItsValue()
        {
            // The parameter manager's change is heard by the add-ins (063's listener reads an Access the connection's adapter has not).
            Assert.Equal(0, Run("ReadConfiguration Container=$ec FilePath=" + Configuration("<Rule Type=\"PreString\">area =</Rule>", Script(Square)),
                "Parameters.GetParametersForContainer Container=$ec -> parameters", "Parameters.SetParameter Parameter=$parameters[0] Expression=3"));
            // $parameters[0] is Length, as the list keeps configuration order; the adapter gets 3
            // without any update being run.
            Assert.Equal(3.0, Project.GetProperty(Adapter("Length"), "Value"));
        }

        [Fact]
        public void ALaterStartUpdatesTheOpenedConnectionInTheProjectsFilesFolder()
        {
            // Saved inside the test folder, so Dispose removes it along with its files.
            string project = Path.Combine(folder, "connection.wbpj");
            Assert.Equal(0, Run("gui \"Read Configuration\" select=$ec file=" + Configuration("<Rule Type=\"PreString\">area =</Rule>", Script(Square)),
                "Project.Save FilePath=\"" + project + "\" Overwrite=true"));
            // The first host exits before the second one starts.
            runner.Exit();

            // A later start, with a project folder of its own, opens the project: it works where the save put its files.
            runner = HostRun.Start(output);
            Assert.Equal(0, runner.Run(new[] { "Project.Open FilePath=\"" + project + "\"" }));
            // $ec belonged to the first journal, so the reopened container is named directly.
            Assert.Equal(0, runner.Run(new[] { "UpdateExternalConnection Container=" + Container.Name }));

            // 2.5 squared: the update ran on the saved copy of input.txt, still holding length =
            // 2.5 m.
            Assert.Equal(6.25, Project.GetProperty(Adapter("Area"), "Value"));
        }

        [Fact]
        public void AParameterWithoutAPrefixRuleIsRejected()
        {
            // An empty rule string leaves Area with its File rule only.
            string configuration = Configuration("", Script(Square));

            // The read fails, so Run returns 1.
            Assert.Equal(1, Run("ReadConfiguration Container=$ec FilePath=" + configuration));

            Assert.Contains("Not all the required rules for defining the parameter, Area have been defined", output.ToString());
        }

        [Fact]
        public void OutputIsTakenFromTheStartLineAfterSkippedOccurrences()
        {
            string rules = "<Rule Type=\"PreString\">area =</Rule><Rule Type=\"StartLine\">2</Rule><Rule Type=\"SkipOccurrences\">2</Rule>";
            // printf writes four lines: "area = 1", "area = 2", "note" and "area = 3 area = 4 area
            // = 5".
            Assert.Equal(0, Run("ReadConfiguration Container=$ec FilePath=" + Configuration(rules, Script("printf 'area = 1\\narea = 2\\nnote\\narea = 3 area = 4 area = 5\\n' > output.txt\n"))));

            Assert.Equal(0, runner.Run(new[] { "UpdateExternalConnection Container=$ec" }));

            // 4 sits mid-line on the last line, so occurrences are counted within a line as well
            // as across lines.
            Assert.Equal(4.0, Project.GetProperty(Adapter("Area"), "Value"));
        }

        [Fact]
        public void AProgramThatExitsWithAnErrorFailsTheUpdate()
        {
            // The script writes to stderr, then exits with status 3.
            Assert.Equal(0, Run("ReadConfiguration Container=$ec FilePath=" + Configuration("<Rule Type=\"PreString\">area =</Rule>", Script("echo no licence for the solver >&2\nexit 3\n"))));

            // A non-zero exit status fails the update.
            Assert.Equal(1, runner.Run(new[] { "UpdateExternalConnection Container=$ec" }));

            Assert.Contains("Execution of application /bin/sh exited with an error", output.ToString());
            // The script's stderr text is carried into the error output.
            Assert.Contains("no licence for the solver", output.ToString());
            // Area still holds 0 from the read: no output was taken from the failed run.
            Assert.Equal(0.0, Project.GetProperty(Adapter("Area"), "Value"));
        }

        [Fact]
        public void AScriptWhoseErrorFileHoldsTheMarkerFailsWithThoseLines()
        {
            // Starts empty; the script fills it.
            string errors = Write("errors.txt", "");
            // A Python script named in a Script element instead of ExePath; it writes two lines,
            // only the first carrying the marker.
            string script = Write("solve.py", "from System.IO import File\nFile.WriteAllText(r'" + errors + "', 'ERROR: mesh failed\\nsolver started\\n')\n");
            // ErrorFile names the file searched after the script runs, and CheckOnError the marker
            // sought in it.
            string update = "<Instruction Type=\"Update\"><Name>Solve</Name><Script>" + script + "</Script><ErrorFile>" + errors + "</ErrorFile><CheckOnError>ERROR:</CheckOnError></Instruction>";
            Assert.Equal(0, Run("ReadConfiguration Container=$ec FilePath=" + Configuration("<Rule Type=\"PreString\">area =</Rule>", update)));

            Assert.Equal(1, runner.Run(new[] { "UpdateExternalConnection Container=$ec" }));

            // The marker is cut from the line, leaving the space that followed it, hence two
            // spaces after the colon.
            Assert.Contains("UserReadableFailureException:  mesh failed", output.ToString());
            // Lines without the marker are left out of the message.
            Assert.DoesNotContain("solver started", output.ToString());

            // With IncludeErrorString the lines are given whole, marker and all.
            update = update.Replace("</CheckOnError>", "</CheckOnError><IncludeErrorString>true</IncludeErrorString>");
            // The container is reset before the changed configuration is read into it again.
            Assert.Equal(0, runner.Run(new[] { "ResetExternalConnectionContainer Container=$ec", "ReadConfiguration Container=$ec FilePath=" + Configuration("<Rule Type=\"PreString\">area =</Rule>", update) }));
            Assert.Equal(1, runner.Run(new[] { "UpdateExternalConnection Container=$ec" }));
            Assert.Contains("UserReadableFailureException: ERROR: mesh failed", output.ToString());
        }

        [Fact]
        public void TheUsersToolbarOperationsAreBuiltAtLoadAndRunTheirCodeOrScript()
        {
            // Customization is read from ExternalConnection/Customization under the user data
            // folder, with scripts in its Scripts folder.
            string customization = Path.Combine(folder, "ExternalConnection", "Customization");
            Directory.CreateDirectory(Path.Combine(customization, "Scripts"));
            string stamps = Path.Combine(folder, "stamps.txt");
            // The script uses a variable named container, which the test expects to hold
            // toolbarContainer.
            File.WriteAllText(Path.Combine(customization, "Scripts", "stamp.py"), "from System.IO import File\nFile.AppendAllText(r'" + stamps + "', 'python in ' + container + ';')\n");
            File.WriteAllText(Path.Combine(customization, "CustomToolBarConfiguration.xml"),
                "<Configuration><GuiOperations>" +
                "<GuiOperation Name=\"Stamp Code\" Type=\"ToolbarButton\" SourceType=\"CSharp\">System.IO.File.AppendAllText(@\"" + stamps + "\", \"csharp;\");</GuiOperation>" +
                "<GuiOperation Name=\"Stamp Script\" Type=\"ToolbarButton\" ScriptFile=\"stamp.py\" />" +
                "</GuiOperations></Configuration>");
            // Set only around the start, so the customization is read while the host loads, and
            // cleared in finally so later tests do not see it.
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                // A separate runner: the one from the constructor started before the variable was
                // set.
                JournalRunner customized = HostRun.Start(output);

                // Run in this order, so the C# stamp is written first.
                Assert.Equal(0, customized.Run(new[] { "gui \"Stamp Code\"", "gui \"Stamp Script\"" }));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
            }

            // Both operations ran once each, in order, appending to the same file.
            Assert.Equal("csharp;python in toolbarContainer;", File.ReadAllText(stamps));
        }

        [Fact]
        public void TheDesignOfExperimentsValuesOfAParameterAreFoundInTheEvaluationContainers()
        {
            Assert.Equal(0, Run("ReadConfiguration Container=$ec FilePath=" + Configuration("<Rule Type=\"PreString\">area =</Rule>", Script(Square))));
            // The design of experiments keeps its design points in an evaluation container, one
            // object a parameter, named after the parameter (the host names its parameters P1, P2, ...).
            DataObjectContainer evaluation = new DataObjectContainer("DesignExploration:Evaluate");
            // The evaluation container is added to the same project the adapters live in.
            Project.AddContainer(evaluation, "Evaluate", "test");
            // Each object holds its values as a list of doubles named VariableData.
            DataEntitySpec points = new DataEntitySpec("DesignPoints");
            points.AddMember("VariableData", new ListSpec<double>());
            var context = runner.Session.CommandManager.RootContext;
            // The host parameter name of an adapter's Value, such as P1.
            Func<string, string> parameterName = name => GetParametersForEntityPropertyQuery.InvokeAndWait(context, Adapter(name), "Value")[0].Name;
            new DynamicDataObject(points, "DesignPointsParallel_" + parameterName("Area"), evaluation).SetProperty("VariableData", new List<double> { 1, 4 });
            new DynamicDataObject(points, "DesignPointsParallel_" + parameterName("Length"), evaluation).SetProperty("VariableData", new List<double> { 1.5, 2.5 });

            // Only Length's object is read, and its values come back as strings.
            Assert.Equal(new[] { "1.5", "2.5" }, GetDOEParameterValuesInvoker.InvokeAndWait(context, Adapter("Length")));
        }

        [Fact]
        public void ACustomSystemOfTheUsersDefinitionsIsCreatedAndUpdatedAsAConnection()
        {
            // System definitions sit under ExternalConnection/SystemDefinitions, one folder per
            // system.
            string definitions = Path.Combine(folder, "ExternalConnection", "SystemDefinitions", "Square");
            Directory.CreateDirectory(definitions);
            File.WriteAllText(Path.Combine(definitions, "square.xml"),
                "<System name=\"Square\" displayText=\"Square\" abbreviation=\"SQ\" toolboxGroup=\"Custom\"><Components>" +
                "<Component name=\"Squarer\" displayText=\"Squarer\"><Outputs><Output>SquareResult</Output></Outputs></Component>" +
                "</Components></System>");
            Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", folder);
            try
            {
                // Replaces the constructor's runner, so Container and Project now refer to this
                // new session.
                runner = HostRun.Start(output);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_USERDATA", null);
            }
            // The template name is the system name Square with Template appended.
            Assert.Equal(0, runner.Run(new[] { "Schematic.CreateSystemFromTemplate Template=SquareTemplate -> square" }));
            var context = runner.Session.CommandManager.RootContext;
            // As the cell's "Read Configuration" does.
            ReadProcessConfigurationCommand.InvokeAndWait(context, Container, Configuration("<Rule Type=\"PreString\">area =</Rule>", Script(Square)));
            // Takes the input values from the files just configured, here Length = 2.5.
            ReadParameterValuesCommand.InvokeAndWait(context, Container, "input");
            var arguments = new ArgumentDictionary { { "Container", Container } };

            // Updates the system's transfer component, which runs the square script.
            context.InvokeAsync("UpdateGenericTransferComponent", arguments).Wait();

            // 6.25 = 2.5 squared.
            Assert.Equal(6.25, Project.GetProperty(Adapter("Area"), "Value"));
            var outputs = new Output<DataReferenceSet>();
            context.InvokeAsync("GetGenericTransferComponentOutputObjects", new ArgumentDictionary { { "Container", Container }, { "Entities", outputs } }).Wait();
            // The component's outputs are the ones listed in the definition file.
            Assert.Equal(new[] { "SquareResult" }, outputs.Get().Select(r => r.Type));
        }

        [Fact]
        public void TheConfigurationsOperationsShowOnTheCellsContextMenuAndRunTheirScript()
        {
            string stamps = Path.Combine(folder, "stamps.txt");
            string script = Write("report.py", "from System.IO import File\nFile.AppendAllText(r'" + stamps + "', 'report of ' + container)\n");
            string configuration = Configuration("<Rule Type=\"PreString\">area =</Rule>", Script(Square));
            // Appends a GuiOperations block after Instructions in the written configuration.
            File.WriteAllText(configuration, File.ReadAllText(configuration).Replace("</Instructions></Configuration>", "</Instructions><GuiOperations><GuiOperation Name=\"Write Report\" ScriptFile=\"" + script + "\" /></GuiOperations></Configuration>"));
            Assert.Equal(0, Run("gui \"Read Configuration\" select=$ec file=" + configuration));

            Melmedex.UI.UIManager manager = Melmedex.UI.UIManager.Instance;
            // The container alone is selected, so the menu shown is for its cell.
            manager.View.Selected.Clear();
            manager.View.Selected.Add(Container);
            // (Each start of the host in this process subscribed the add-in's menu mediator once.)
            Melmedex.UI.ContextMenuManager.Entity entry = manager.ShowContextMenu(manager.View).Entities.First(e => e.Name == "Write Report");
            // Runs the operation as the menu would, with the view and the root command context.
            entry.Operation.Invoke(new Melmedex.UI.GuiOperationContext(manager.View, runner.Session.CommandManager.RootContext));

            // The script's container variable holds the container's name.
            Assert.Equal("report of " + Container.Name, File.ReadAllText(stamps));
        }
    }
}
