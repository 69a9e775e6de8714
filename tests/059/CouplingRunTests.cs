/*
 * Runs coupled solutions end to end. A run test points MELMEDEX_INSTALL_DIR at the folder holding
 * the test assembly and builds a System Coupling system with two participants and a transfer each
 * way. It updates the setup and starts two PlaySolver tasks before UpdateSolution, which returns
 * only once the service's run ends. Each task waits for the scServer.scs address file under the
 * project folder, connects over TCP, and answers the service's line protocol with a fixed function
 * of the last value it received. The converged values can then be checked against the fixed point
 * of those two functions, along with the log, result and input files the run leaves. The helpers
 * are internal, so other test classes in the assembly can call them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P059
{
    /// <summary>The coupled run: UpdateSolution starts the coupling service (its stand-in, as &lt;install&gt;/AFD/bin/afd) and
    /// waits for it; the test plays the two participants' solvers, which connect to the service where scServer.scs says.</summary>
    public class CouplingRunTests
    {
        /// <summary>
        /// Single throws unless exactly one cell of the type exists. The saved-project test also
        /// uses this to name the solution for its later start, before the first runner exits.
        /// </summary>
        internal static DataContainerReference Cell(JournalRunner runner, string type)
        {
            return runner.Session.Project.GetContainersByType("Melmedex.MultiphysicsCoupling.Core.Addin:" + type).Single();
        }

        /// <summary>
        /// Steady participants by default; transient ones are built with two empty lists. Variables
        /// stay in the order output then input, which CreateTransfer reads as Variables[0] and
        /// Variables[1].
        /// </summary>
        internal static SystemCouplingParticipant AddParticipant(JournalRunner runner, string name, string sends, string receives, bool transient = false)
        {
            var container = (DataObjectContainer)runner.Session.Project.GetContainerObject(Cell(runner, "Setup"), "test");
            // A variable's physical type as a solver gives it: an incremental displacement is a Length (063's structural setup).
            var output = new SystemCouplingVariable(name + "Out", sends, PhysicalType(sends), DataTypeEnumeration.Extensive, container);
            var input = new SystemCouplingVariable(name + "In", receives, PhysicalType(receives), DataTypeEnumeration.Extensive, container);
            var region = new SystemCouplingRegion(name + "Region", name + " wall", TopologyType.Surface,
                new List<SystemCouplingVariable> { output }, new List<SystemCouplingVariable> { input }, container);
            if (transient)
                return new SystemCouplingTransientCoSimulationParticipant(name, name, UnitSystemType.MKSKelvin, new UnitSystemBaseUnitsType(UnitSystemType.MKSKelvin),
                    new List<SystemCouplingRegion> { region }, new List<SystemCouplingVariable> { output, input }, true, new List<double>(), new List<int>(), container);
            return new SystemCouplingSteadyCoSimulationParticipant(name, name, UnitSystemType.MKSKelvin, new UnitSystemBaseUnitsType(UnitSystemType.MKSKelvin),
                new List<SystemCouplingRegion> { region }, new List<SystemCouplingVariable> { output, input }, true, container);
        }

        /// <summary>
        /// Only "Incremental Displacement" is renamed, to "Length"; "Force" passes through as its
        /// own physical type.
        /// </summary>
        private static string PhysicalType(string variable)
        {
            return variable == "Incremental Displacement" ? "Length" : variable;
        }

        /// <summary>
        /// The new transfer's reference is discarded. Its name, e.g. "Force Transfer", is what the
        /// tests later find in the service's log and result files.
        /// </summary>
        internal static void CreateTransfer(JournalRunner runner, string name, SystemCouplingParticipant source, SystemCouplingParticipant target)
        {
            runner.Session.CommandManager.RootContext.InvokeAsync("MultiphysicsCoupling.CreateDataTransfer", new ArgumentDictionary
            {
                { "Container", Cell(runner, "Setup") }, { "Name", name },
                { "SourceParticipant", source.GetDataReference() }, { "SourceRegion", source.Regions[0].GetDataReference() },
                { "SourceVariable", source.Variables[0].GetDataReference() },
                { "TargetParticipant", target.GetDataReference() }, { "TargetRegion", target.Regions[0].GetDataReference() },
                { "TargetVariable", target.Variables[1].GetDataReference() }, { "DataTransfer", new Output<DataReference>() },
            }).Wait();
        }

        /// <summary>A participant's solver: connects to the service named in scServer.scs, and at each GO answers its
        /// variable's value computed from the last value transferred to it; returns that last value.</summary>
        internal static double PlaySolver(string projectDirectory, string name, Func<double, double> solve)
        {
            // Polls up to 600 times, 100 ms apart, about a minute, because the address file
            // appears only after UpdateSolution starts the service. If none appears, scs stays
            // null and File.ReadAllText throws, failing the task and then the test that waits on
            // it.
            string scs = null;
            for (int i = 0; i < 600 && scs == null; i++)
            {
                scs = Directory.GetFiles(projectDirectory, "scServer.scs", SearchOption.AllDirectories).FirstOrDefault();
                if (scs == null) Thread.Sleep(100);
            }
            // The file holds "port@host", so after the split the port is at index 0 and the host
            // at index 1; the service must be listening on the loopback address.
            string[] server = File.ReadAllText(scs).Trim().Split('@');
            Assert.Equal("127.0.0.1", server[1]);
            // The reader and writer share the client's stream. AutoFlush sends CONNECT and every
            // reply at once instead of leaving them in the buffer, and NewLine fixes line ends to
            // LF on every platform.
            using (var client = new TcpClient(server[1], int.Parse(server[0], CultureInfo.InvariantCulture)))
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
            {
                writer.WriteLine("CONNECT " + name);
                // The service must answer ACCEPT before any IN or GO line is read.
                Assert.Equal("ACCEPT", reader.ReadLine());
                // Stays 0 until the first IN line, so a GO before any IN is answered with
                // solve(0), e.g. a force of 1 from the fluid.
                double received = 0;
                // The loop ends on END or when the connection closes and ReadLine returns null.
                // Lines other than IN and GO are read and ignored.
                for (string line = reader.ReadLine(); line != null && line != "END"; line = reader.ReadLine())
                {
                    string[] parts = line.Split(' ');
                    // An IN line carries the value in its third field: "IN <variable> 0.5" sets
                    // received to 0.5.
                    if (parts[0] == "IN") received = double.Parse(parts[2], CultureInfo.InvariantCulture);
                    // The reply names the output variable as AddParticipant made it (name + "Out")
                    // and formats the value with "R" so it round-trips. The embedded "\n" puts
                    // DONE on a line of its own in the same write.
                    if (parts[0] == "GO") writer.WriteLine("OUT " + name + "Out " + solve(received).ToString("R", CultureInfo.InvariantCulture) + "\nDONE");
                }
                return received;
            }
        }

        [Fact]
        public void UpdateSolutionRunsTheCouplingServiceWhichStepsBothParticipantsToConvergence()
        {
            // The install directory is the test assembly's own folder, where the run looks for the
            // coupling service's executable.
            string directory = Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", directory);
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            Assert.True(runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setup",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution",
            }) == 0, output.ToString());
            SystemCouplingParticipant fluid = AddParticipant(runner, "Fluid", "Force", "Incremental Displacement");
            SystemCouplingParticipant solid = AddParticipant(runner, "Solid", "Incremental Displacement", "Force");
            // A transfer each way: the fluid's force to the solid and the solid's displacement
            // back to the fluid.
            CreateTransfer(runner, "Force Transfer", fluid, solid);
            CreateTransfer(runner, "Displacement Transfer", solid, fluid);
            Assert.True(runner.Run(new[] { "MultiphysicsCoupling.UpdateSetup Container=$setup" }) == 0, output.ToString());

            // The solver tasks search this folder, including subfolders, for the address file.
            string project = runner.Session.Project.FileManager.RootDirectory;
            // The fluid's force grows with the displacement it is given, the solid's displacement with the force:
            // force f = 1 + d/2 and d = f/2 meet at f = 4/3.
            Task<double> fluidSolver = Task.Run(() => PlaySolver(project, "Fluid", d => 1 + d / 2));
            // Both solvers run on pool threads started before UpdateSolution, since that call
            // returns only after the run ends.
            Task<double> solidSolver = Task.Run(() => PlaySolver(project, "Solid", f => f / 2));
            Assert.True(runner.Run(new[] { "MultiphysicsCoupling.UpdateSolution Container=$solution" }) == 0, output.ToString());

            // Solving f = 1 + d/2 with d = f/2 gives f = 1 + f/4, so f = 4/3 and d = 2/3. The
            // solid receives the force and the fluid the displacement, hence 4/3 and 2/3 within
            // 0.02. Alternating from d = 0, the force goes 1, 1.25, 1.3125, each gap a quarter of
            // the last.
            Assert.InRange(solidSolver.Result, 4.0 / 3 - 0.02, 4.0 / 3 + 0.02);
            Assert.InRange(fluidSolver.Result, 2.0 / 3 - 0.02, 2.0 / 3 + 0.02);
            // Single expects exactly one log file anywhere under the project folder.
            string log = File.ReadAllText(Directory.GetFiles(project, "scLog.scl*", SearchOption.AllDirectories).Single());
            Assert.Contains("Force Transfer  Convergence", log);
            // The pattern needs the displacement transfer's converged row to be followed only by
            // whitespace, a +===+ border and the normal shutdown line.
            Assert.Matches("Displacement Transfer  Convergence  \\S+  Converged\\s+\\+=+\\+\\s+\\| Shutdown: Normal", log);
            // The result file the charts read stays after the run.
            Assert.Contains("value\tForce Transfer:RMS Change\t", File.ReadAllText(Directory.GetFiles(project, "scResult.scr*", SearchOption.AllDirectories).Single()));
        }

        [Fact]
        public void ATransientCouplingSetUpFromAJournalStepsToItsEndTime()
        {
            // The variable is process-wide, so the finally block below clears it again for tests
            // that run after this one.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath));
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            try
            {
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setup",
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution",
                }) == 0, output.ToString());
                // Passing true builds transient participants for both sides.
                SystemCouplingParticipant fluid = AddParticipant(runner, "Fluid", "Force", "Incremental Displacement", true);
                SystemCouplingParticipant solid = AddParticipant(runner, "Solid", "Incremental Displacement", "Force", true);
                CreateTransfer(runner, "Force Transfer", fluid, solid);
                CreateTransfer(runner, "Displacement Transfer", solid, fluid);
                // The step size a number in its quantity's unit (s), the end time with its unit.
                Assert.True(runner.Run(new[]
                {
                    "MultiphysicsCoupling.GetAnalysisSettings Container=$setup -> analysis",
                    "SetEntityProperty Entity=$analysis PropertyName=AnalysisType Value=Transient",
                    "SetEntityProperty Entity=$analysis PropertyName=StepSize Value=0.25",
                    "SetEntityProperty Entity=$analysis PropertyName=DurationDefinedBy Value=EndTime",
                    "SetEntityProperty Entity=$analysis PropertyName=EndTime Value=\"1 [s]\"",
                    "MultiphysicsCoupling.UpdateSetup Container=$setup",
                }) == 0, output.ToString());

                string project = runner.Session.Project.FileManager.RootDirectory;
                Task<double> fluidSolver = Task.Run(() => PlaySolver(project, "Fluid", d => 1 + d / 2));
                Task<double> solidSolver = Task.Run(() => PlaySolver(project, "Solid", f => f / 2));
                // With the same two functions, the solid's last received force again lands near
                // 4/3.
                Assert.True(runner.Run(new[] { "MultiphysicsCoupling.UpdateSolution Container=$solution" }) == 0, output.ToString());
                Assert.InRange(solidSolver.Result, 4.0 / 3 - 0.02, 4.0 / 3 + 0.02);
                // Waiting on the fluid task ensures it has finished before the files are read, and
                // rethrows any failure it had.
                fluidSolver.Wait();
                // Four steps of 0.25 s to the end time of 1 s.
                string log = File.ReadAllText(Directory.GetFiles(project, "scLog.scl*", SearchOption.AllDirectories).Single());
                Assert.Contains("Analysis: Transient", log);
                Assert.Contains("COUPLING STEP 4", log);
                // A fifth step would start at 1 s, the end time, so the log stops at step 4: four
                // steps of 0.25 s.
                Assert.DoesNotContain("COUPLING STEP 5", log);
                // After the last step the service shut down normally. The result file's
                // CouplingStep entries carry each step's end time in their fourth tab-separated
                // field.
                Assert.Contains("Shutdown: Normal", log);
                // Each step's result at its end time.
                Assert.Equal(new[] { "0.25", "0.5", "0.75", "1" }, File.ReadAllLines(Directory.GetFiles(project, "scResult.scr*", SearchOption.AllDirectories).Single())
                    .Where(l => l.StartsWith("entry\tCouplingStep\t", StringComparison.Ordinal)).Select(l => l.Split('\t')[3]));
            }
            finally
            {
                // Cleared even when an assertion fails, so the setting does not leak into later
                // tests.
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
        }

        [Fact]
        public void TimesGivenInAnotherUnitAreWrittenToTheCouplingInputFileInSeconds()
        {
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath));
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            try
            {
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setup",
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution",
                }) == 0, output.ToString());
                // A data transfer each way, so the setup needs no attention and the coupled run goes.
                SystemCouplingParticipant fluid = AddParticipant(runner, "Fluid", "Force", "Incremental Displacement", true);
                SystemCouplingParticipant solid = AddParticipant(runner, "Solid", "Incremental Displacement", "Force", true);
                CreateTransfer(runner, "Force Transfer", fluid, solid);
                CreateTransfer(runner, "Displacement Transfer", solid, fluid);
                string project = runner.Session.Project.FileManager.RootDirectory;
                // Started before the Run whose last line is UpdateSolution. They wait for the
                // address file, which appears only once that line starts the service.
                Task<double> fluidSolver = Task.Run(() => PlaySolver(project, "Fluid", d => 1 + d / 2));
                Task<double> solidSolver = Task.Run(() => PlaySolver(project, "Solid", f => f / 2));
                Assert.True(runner.Run(new[]
                {
                    "MultiphysicsCoupling.GetAnalysisSettings Container=$setup -> analysis",
                    "SetEntityProperty Entity=$analysis PropertyName=AnalysisType Value=Transient",
                    "SetEntityProperty Entity=$analysis PropertyName=StepSize Value=\"250 [ms]\"",
                    "SetEntityProperty Entity=$analysis PropertyName=DurationDefinedBy Value=EndTime",
                    "SetEntityProperty Entity=$analysis PropertyName=EndTime Value=\"1500 [ms]\"",
                    "MultiphysicsCoupling.UpdateSetup Container=$setup",
                    "MultiphysicsCoupling.UpdateSolution Container=$solution",
                }) == 0, output.ToString());
                // Both tasks end with the run, and WaitAll surfaces any failure before the input
                // file is checked.
                Task.WaitAll(fluidSolver, solidSolver);
                // Single expects exactly one .sci file under the project; its Analysis element
                // holds the times.
                var analysis = System.Xml.Linq.XDocument.Load(Directory.GetFiles(project, "*.sci", SearchOption.AllDirectories).Single()).Root.Element("Analysis");
                // 1500 ms is written as 1.5 and 250 ms as 0.25, both in seconds.
                Assert.Equal("1.5", analysis.Element("Duration").Element("Time").Value);
                Assert.Equal("0.25", analysis.Element("Step").Element("Size").Value);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
            }
        }

        /// <summary>A coupling of two participants and their transfers, its setup updated (and its solution run, if asked),
        /// saved in a folder of its own; then a later start, Host.exe in a process of its own as the user starts it (this
        /// process's add-ins keep the earlier start's coupling components), opens it and runs its solution.</summary>
        private static void RunTheSolutionOfACouplingSavedByAnEarlierStart(bool runBeforeSave)
        {
            string directory = Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath);
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", directory);
            // A fresh folder named by a GUID in "N" form keeps each run's saved project apart.
            // Saving coupling.wbpj there puts its data under coupling_files, the folder the later
            // solvers search.
            string folder = Path.Combine(Path.GetTempPath(), "p059-" + Guid.NewGuid().ToString("N")), file = Path.Combine(folder, "coupling.wbpj");
            Directory.CreateDirectory(folder);
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            try
            {
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setup",
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution",
                }) == 0, output.ToString());
                SystemCouplingParticipant fluid = AddParticipant(runner, "Fluid", "Force", "Incremental Displacement");
                SystemCouplingParticipant solid = AddParticipant(runner, "Solid", "Incremental Displacement", "Force");
                CreateTransfer(runner, "Force Transfer", fluid, solid);
                CreateTransfer(runner, "Displacement Transfer", solid, fluid);
                Assert.True(runner.Run(new[] { "MultiphysicsCoupling.UpdateSetup Container=$setup" }) == 0, output.ToString());
                // With runBeforeSave, a full run happens first, so the saved project already holds
                // that run's address file and outputs.
                if (runBeforeSave)
                {
                    string project = runner.Session.Project.FileManager.RootDirectory;
                    Task.Run(() => PlaySolver(project, "Fluid", d => 1 + d / 2));
                    Task<double> solidSolver = Task.Run(() => PlaySolver(project, "Solid", f => f / 2));
                    Assert.True(runner.Run(new[] { "MultiphysicsCoupling.UpdateSolution Container=$solution" }) == 0, output.ToString());
                    // Waiting on the solid task ensures the first run's exchange has ended before
                    // the save.
                    solidSolver.Wait();
                }
                // Overwrite=true lets the save go ahead if the file already exists.
                Assert.True(runner.Run(new[] { "Project.Save FilePath=\"" + file + "\" Overwrite=true" }) == 0, output.ToString());
                // The later journal names the solution by its container's Name, because this
                // runner's journal variables do not carry over to another process.
                File.WriteAllLines(Path.Combine(folder, "later.journal"), new[]
                {
                    "Project.Open FilePath=\"" + file + "\"", "MultiphysicsCoupling.UpdateSolution Container=" + Cell(runner, "Solution").Name,
                });
                // The first start exits before the later one runs, so the two hosts never run at
                // the same time.
                runner.Exit();
                // The solvers look for the service's address in the opened project's files, where an earlier run left its own.
                string opened = Path.Combine(folder, "coupling_files");
                // Removing earlier address files makes the solvers wait for the one the later
                // start's service writes. Otherwise an address left by the first run would be
                // read. With runBeforeSave false there is none, and the loop does nothing.
                foreach (string earlier in Directory.GetFiles(opened, "scServer.scs", SearchOption.AllDirectories)) File.Delete(earlier);
                Task<double> laterSolid = Task.Run(() => PlaySolver(opened, "Solid", f => f / 2));
                Task.Run(() => PlaySolver(opened, "Fluid", d => 1 + d / 2));
                // Host.exe runs under mono with the journal path as its argument. Standard output
                // is redirected so it can be shown if the exit code is not 0.
                var start = new ProcessStartInfo("mono", "\"" + Path.Combine(directory, "Host.exe") + "\" \"" + Path.Combine(folder, "later.journal") + "\"")
                {
                    UseShellExecute = false, RedirectStandardOutput = true,
                };
                using (Process later = Process.Start(start))
                {
                    // Reading standard output to its end before WaitForExit keeps the child from
                    // blocking on a full pipe.
                    string printed = later.StandardOutput.ReadToEnd();
                    later.WaitForExit();
                    Assert.True(later.ExitCode == 0, printed);
                }
                // The later start's run reaches the same fixed point: about 4/3 for the force the
                // solid receives.
                Assert.InRange(laterSolid.Result, 4.0 / 3 - 0.02, 4.0 / 3 + 0.02);
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
                // A folder that cannot be removed is left in place, and the test's result is
                // unaffected.
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void ACouplingSavedAfterItsRunIsRunAgainByALaterStart()
        {
            // The project is saved after a full run, so the later start runs over an earlier run's
            // files.
            RunTheSolutionOfACouplingSavedByAnEarlierStart(true);
        }

        [Fact]
        public void ACouplingSavedBeforeItsFirstRunIsRunByALaterStart()
        {
            // The project is saved with its setup updated but never run, so the later start makes
            // the first run.
            RunTheSolutionOfACouplingSavedByAnEarlierStart(false);
        }

        [Fact]
        public void ASolutionIsNotUpdatedWhileItsSetupNeedsAttention()
        {
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            // A transient setup whose end time is left undefined needs attention. UpdateSolution run directly stops on the
            // solution's state (upstream unprocessed) without an error.
            Assert.Equal(1, runner.Run(new[]
            {
                "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setup",
                "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution",
                "MultiphysicsCoupling.GetAnalysisSettings Container=$setup -> analysis",
                "SetEntityProperty Entity=$analysis PropertyName=AnalysisType Value=Transient",
                "SetEntityProperty Entity=$analysis PropertyName=DurationDefinedBy Value=EndTime",
                "MultiphysicsCoupling.UpdateSetup Container=$setup",
                "MultiphysicsCoupling.UpdateSolution Container=$solution",
                "Schematic.GetComponent System=$sc Name=CouplingSolutionCellTemplate -> cell",
                "Schematic.UpdateComponent Component=$cell",
            }));
            // One failure is expected, and the output must carry this message, which gives the
            // setup's state as the reason the solution was not updated.
            Assert.Contains("Solution is not updated: Setup needs attention.", output.ToString());
        }

        [Fact]
        public void SolverSystemsLinkedToTheSetupByTheirCouplingDataAreUpdatedWithTheCouplingSolution()
        {
            // The service is started by this test's coupled update, so the install directory must
            // point at the assembly's folder.
            Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath));
            var output = new StringWriter();
            JournalRunner runner = HostRun.Start(output);
            try
            {
                // Each CreateTransferConnection links a solver setup to the coupling setup
                // component. The final query lists the solution cells whose updates join the
                // coupling solution's, here one from CFX and one from Static Structural.
                Assert.True(runner.Run(new[]
                {
                    "Schematic.CreateSystemFromTemplate Template=\"System Coupling\" -> sc",
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSolutionCellTemplate -> solution",
                    "Schematic.GetComponent System=$sc Name=CouplingSetupCellTemplate -> setup",
                    "Schematic.CreateSystemFromTemplate Template=CFX -> cfx",
                    "Schematic.GetComponent System=$cfx Name=CFXPhysicsTemplate -> cfxsetup",
                    "Schematic.CreateSystemFromTemplate Template=\"Static Structural\" -> structural",
                    "Schematic.GetComponent System=$structural Name=Setup -> structuralsetup",
                    "Schematic.CreateTransferConnection Source=$cfxsetup TransferName=SystemCouplingSetupData Target=$setup",
                    "Schematic.CreateTransferConnection Source=$structuralsetup TransferName=SystemCouplingSetupData Target=$setup",
                    "Schematic.GetCoupledClientContainers Container=$solution",
                }) == 0, output.ToString());
                // Each setup's coupling data (found under its data type) joined its system's solution to the coupling solution.
                Assert.Matches(@"Clients = \[Solution#\d+, Solution#\d+\]", output.ToString());

                // The setups' participants are written behind their solvers' licences: the test adds and plays them, with a
                // data transfer each way, so the setup is valid.
                SystemCouplingParticipant fluid = AddParticipant(runner, "Fluid", "Force", "Incremental Displacement");
                // With the fluid participant added above, a transfer each way leaves the setup
                // with nothing that needs attention.
                SystemCouplingParticipant solid = AddParticipant(runner, "Solid", "Incremental Displacement", "Force");
                CreateTransfer(runner, "Force Transfer", fluid, solid);
                CreateTransfer(runner, "Displacement Transfer", solid, fluid);
                string project = runner.Session.Project.FileManager.RootDirectory;
                Task<double> fluidSolver = Task.Run(() => PlaySolver(project, "Fluid", d => 1 + d / 2));
                // Both solvers wait for the address file, which appears only when the component
                // update below starts the service.
                Task<double> solidSolver = Task.Run(() => PlaySolver(project, "Solid", f => f / 2));

                // The coupled update runs the service, which steps the participants to convergence, and both solutions' coupled
                // updates; CFX writes no solver input without the pre-processor's licence, so the update ends in an error: that
                // client's, or the service's unexpected end if the service ends first (the start has no channel for its shutdown code).
                Assert.Equal(1, runner.Run(new[]
                {
                    "Schematic.GetContainer System=$sc ComponentName=CouplingSetupCellTemplate -> setupcontainer",
                    "MultiphysicsCoupling.UpdateSetup Container=$setupcontainer",
                    "Schematic.GetComponent System=$sc Name=CouplingSolutionCellTemplate -> cell",
                    "Schematic.UpdateComponent Component=$cell",
                }));
                // The solvers finish with the service whatever the update's outcome, so their own
                // failures surface here apart from the update's error.
                Task.WaitAll(fluidSolver, solidSolver);
                // The counted failure is the coupled update's error, reported under this exception
                // name.
                Assert.Contains("CoupledUpdateErroredException", output.ToString());
                // The service itself still converged and shut down normally; the error came from a
                // client update.
                Assert.Matches("Displacement Transfer  Convergence  \\S+  Converged\\s+\\+=+\\+\\s+\\| Shutdown: Normal",
                    File.ReadAllText(Directory.GetFiles(project, "scLog.scl*", SearchOption.AllDirectories).Single()));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_INSTALL_DIR", null);
                // The runner is exited in finally, so the host ends even when an assertion fails.
                runner.Exit();
            }
        }
    }
}
