/*
 * Starts a host with HostRun.Start for each test, giving it its own temporary input folder and
 * project directory, and feeds it journal lines through the runner. Each test builds a Vista TF
 * system from the template and may import a geometry file. It then updates the setup and solution
 * cells and checks the solver files under the project's dp0/SYS/VTF folder, the data objects'
 * properties and the text the host printed. Run asserts a zero result and shows the collected
 * output on failure; Fail asserts a result of 1 and returns only the text printed for that line.
 * Journal variables such as $setup and $solution, bound in CreateSystem, stay usable in later Run
 * calls on the same runner.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Melmedex.VistaTF.DataModel.Data;
using Xunit;

namespace Melmedex.Tests.P073
{
    /// <summary>The Vista TF cells' jobs through the start: the setup writes the solver's files, the solution runs the solver's stand-in.</summary>
    public class VistaTFJobTests : IDisposable
    {
        /// <summary>A small centrifugal compressor: inlet duct, two impeller QOs (type 3), diffuser QOs (type 1) and an outlet duct, in mm.</summary>
        private const string Geometry =
            "test compressor\nn_qo  scale\n8  0.001\nqo  r_hub  r_shroud  x_hub  x_shroud  n_blades  exit_angle  type  blockage  spare\n" +
            "1 10 40 0 0 0 0 0 0 0\n2 10 40 10 10 0 0 0 0 0\n3 18 42 30 24 14 45 3 0.02 0\n4 44 45 50 44 14 30 3 0.02 0\n" +
            "5 52 53 50 44 0 50 1 0 0\n6 62 63 50 44 14 40 1 0.03 0\n7 75 76 50 44 0 40 0 0 0\n8 80 81 50 44 0 40 0 0 0\n";

        /// <summary>
        /// Each instance gets a fresh folder, and the Guid in N form keeps tests from sharing
        /// files.
        /// </summary>
        private readonly string input = Path.Combine(Path.GetTempPath(), "vistatf-input-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects everything the host prints for every line run, which lets Fail slice it by
        /// length.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public VistaTFJobTests()
        {
            Directory.CreateDirectory(input);
            // A project directory of the test's own.
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", Path.Combine(input, "project"));
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            // The host is stopped before its project directory is deleted, and the process-wide
            // variable is cleared so it does not outlive the test.
            runner.Exit();
            Environment.SetEnvironmentVariable("MELMEDEX_PROJECT_DIR", null);
            Directory.Delete(input, true);
        }

        private Project Project { get { return runner.Session.Project; } }

        private void Run(params string[] lines)
        {
            // The whole output so far becomes the assertion message, so a failing line shows what
            // the host printed.
            Assert.True(runner.Run(lines) == 0, output.ToString());
        }

        /// <summary>Runs the line, which must fail; returns what the start printed for it.</summary>
        private string Fail(string line)
        {
            // Only the text past this length belongs to the failing line.
            int before = output.ToString().Length;
            Assert.Equal(1, runner.Run(new[] { line }));
            return output.ToString().Substring(before);
        }

        /// <summary>A Vista TF system ($setup, $solution), the solution taking the setup's data, the setup the geometry given.</summary>
        private void CreateSystem(string geometry)
        {
            // Binds the system and its two cells to $sys, $setup and $solution, then points the
            // solution at the cells the schematic gives as its sources.
            Run("Schematic.CreateSystemFromTemplate Template=\"Vista TF No Results\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=VistaTFSetupCellTemplate -> setup",
                "Schematic.GetContainer System=$sys ComponentName=VistaTFSolutionCellTemplate -> solution",
                "Schematic.GetSourcesForContainer Container=$solution -> sources",
                "Turbo.UpdateSolutionDataSources Container=$solution SourceContainers=$sources");
            // Null leaves the setup without geometry, which is the state the refusal test needs.
            if (geometry == null) return;
            string path = Path.Combine(input, "impeller.geo");
            File.WriteAllText(path, geometry);
            Run("Turbo.ImportThroughflowGeometry Container=$setup FilePath=" + path);
        }

        private T Data<T>(string type) where T : DataObject
        {
            // Single throws unless the project holds exactly one container of the type and that
            // container holds exactly one object of T, so each call expects exactly one Vista TF
            // system.
            DataContainerReference container = Project.GetContainersByType("Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF " + type).Single();
            return ((DataObjectContainer)Project.GetContainerObject(container, "test")).GetDataObjectsByType<T>().Single();
        }

        private string Location(DataReference file) { return (string)Project.GetProperty(file, "Location"); }

        /// <summary>
        /// This is the folder where the setup's SYS files and the solver's SYS.scn log are found.
        /// </summary>
        private string SolverFile(string name) { return Path.Combine(Project.FileManager.RootDirectory, "dp0", "SYS", "VTF", name); }

        [Fact]
        public void UpdatingTheSetupWritesTheSolverInputFromItsSettingsAndTheGeometry()
        {
            CreateSystem(Geometry);
            Run("Turbo.UpdateThroughflowSetup Container=$setup");

            // The geometry file reaches the solver unchanged.
            Assert.Equal(Geometry, File.ReadAllText(SolverFile("SYS.geo")));
            string aero = File.ReadAllText(SolverFile("SYS.aer"));
            // Speed, mass flow and the reference diameter found from the last impeller QO (44 + 45 mm).
            Assert.Contains("90000  0.6  0.089", aero);
            Assert.Contains("101325  288.15  0", aero);
            Assert.Contains("9  1000  0", File.ReadAllText(SolverFile("SYS.con")));
        }

        [Fact]
        public void UpdatingTheSolutionRunsTheSolverRegistersItsResultsAndContinuesFromTheRestart()
        {
            CreateSystem(Geometry);
            Run("Turbo.UpdateThroughflowSetup Container=$setup", "Turbo.UpdateThroughflowSolution Container=$solution");

            Solution solution = Data<Solution>("Solution");
            string[] results = File.ReadAllLines(Location(solution.ResultsFile));
            // 73 lines: one plus nine for each of the geometry's eight QOs.
            Assert.Equal(1 + 8 * 9, results.Length);
            Assert.True(File.Exists(Location(solution.RestartFile)));
            Assert.Contains("Solution converged", File.ReadAllText(SolverFile("SYS.scn")));

            // A second update finds the restart file left by the first, as the log then shows.
            Run("Turbo.UpdateThroughflowSolution Container=$solution");
            Assert.Contains("Restarting from SYS.rst", File.ReadAllText(SolverFile("SYS.scn")));
        }

        [Fact]
        public void AChokedGeometryGivesInvalidNumbersAndNoRestart()
        {
            // The diffuser's flow angle of 80 degrees leaves no static state at QO 5.
            CreateSystem(Geometry.Replace("5 52 53 50 44 0 50 1", "5 52 53 50 44 0 80 1"));
            Run("Turbo.UpdateThroughflowSetup Container=$setup");

            Assert.Contains("The solution contains invalid numbers", Fail("Turbo.UpdateThroughflowSolution Container=$solution"));
            // A failed run leaves no restart file and does not leave the cell marked as solving.
            Assert.Null(Data<Solution>("Solution").RestartFile);
            Assert.False(Data<Solution>("Solution").Solving);
        }

        [Fact]
        public void AGeometryWhoseLastQOEndsTheRotatingRowGivesTheReferenceDiameter()
        {
            // Five QOs: the first diffuser QO, which ends the impeller, is the last one.
            CreateSystem(Geometry.Replace("8  0.001", "5  0.001"));
            Run("Turbo.UpdateThroughflowSetup Container=$setup");

            // The value is still 0.089: with five QOs, QO 4's radii (44 + 45 mm) give the
            // diameter, not QO 5's 52 + 53 mm.
            Assert.Contains("90000  0.6  0.089", File.ReadAllText(SolverFile("SYS.aer")));
        }

        [Fact]
        public void ASolutionUpdatedBeforeItsSetupFailsAndRunsOnceTheSetupIsUpdated()
        {
            CreateSystem(Geometry);
            // Only the failing result is checked here, not its message.
            Fail("Turbo.UpdateThroughflowSolution Container=$solution");
            Assert.False(Data<Solution>("Solution").Solving);

            Run("Turbo.UpdateThroughflowSetup Container=$setup", "Turbo.UpdateThroughflowSolution Container=$solution");
            Assert.Contains("Solution converged", File.ReadAllText(SolverFile("SYS.scn")));
        }

        [Fact]
        public void ASetupWithoutGeometryIsRefused()
        {
            CreateSystem(null);

            Assert.Contains("No through flow geometry filename specified", Fail("Turbo.UpdateThroughflowSetup Container=$setup"));
        }

        [Fact]
        public void ResettingTheCellsRemovesTheSolverFilesResultsAndGeometry()
        {
            CreateSystem(Geometry);
            Run("Turbo.UpdateThroughflowSetup Container=$setup", "Turbo.UpdateThroughflowSolution Container=$solution");
            // Taken before the reset, which clears ResultsFile.
            string results = Location(Data<Solution>("Solution").ResultsFile);

            Run("VistaTF.ResetContainer Container=$solution", "VistaTF.ResetContainer Container=$setup");

            Assert.Null(Data<Solution>("Solution").ResultsFile);
            Assert.False(File.Exists(results));
            Assert.False(File.Exists(SolverFile("SYS.aer")));
            Assert.Null(Data<Setup>("Setup").ImportFilename);
            // After the reset the setup has no geometry again, so it is refused like a new one.
            Assert.Contains("No through flow geometry filename specified", Fail("Turbo.UpdateThroughflowSetup Container=$setup"));
        }

        [Fact]
        public void AnImportedAeroTemplateIsTheOneTheSetupWrites()
        {
            CreateSystem(Geometry);
            string template = Path.Combine(input, "mine.aert");
            // The template has numbered placeholders {0} to {10}, with {3} placed last under
            // flow_value.
            File.WriteAllText(template, "version 4.0\nmy template\nspeed_rpm  mass_flow  ref_diameter\n{0}  {1}  {2}\n" +
                "viscosity  cp_cw  gamma_rho\n{4}  {5}  {6}\ninlet_pt  inlet_tt  inlet_swirl  wall_blockage\n{7}  {8}  {9}  {10}\nflow_value\n{3}\n");

            Run("Turbo.ImportThroughflowAeroTemplate Container=$setup FilePath=" + template, "Turbo.UpdateThroughflowSetup Container=$setup");

            // The written file starts with the template's second line, so its version line is not
            // copied; AeroFilename gives the name it was written under.
            Assert.StartsWith("my template", File.ReadAllText(SolverFile(Data<Setup>("Setup").AeroFilename)));
        }

        [Fact]
        public void ADownstreamCellReadsTheRestartThroughItsConnectionUntilItReleasesIt()
        {
            CreateSystem(Geometry);
            Run("Turbo.UpdateThroughflowSetup Container=$setup", "Turbo.UpdateThroughflowSolution Container=$solution");
            IFullContext context = runner.Session.CommandManager.RootContext;
            DataReference solution = Data<Solution>("Solution").GetDataReference();

            // The call fills the Output, and Get reads the key afterwards.
            Output<Guid> key = new Output<Guid>();
            context.InvokeMethodAndWait(solution, "AcquireDataConnection", new ArgumentDictionary { { "ConnectionKey", key } });
            Output<DataReference> data = new Output<DataReference>();
            context.InvokeMethodAndWait(solution, "RetrieveData", new ArgumentDictionary { { "ConnectionKey", key.Get() }, { "Data", data } });
            // The retrieved data carries the same restart file reference that the solution holds.
            Assert.Equal(Data<Solution>("Solution").RestartFile, (DataReference)Project.GetProperty(data.Get(), "RestartFile"));

            context.InvokeMethodAndWait(solution, "ReleaseDataConnection", new ArgumentDictionary { { "ConnectionKey", key.Get() } });
            // Once released, the key retrieves nothing more, and any exception type satisfies the
            // check.
            Assert.ThrowsAny<Exception>(() => context.InvokeMethodAndWait(solution, "RetrieveData", new ArgumentDictionary { { "ConnectionKey", key.Get() }, { "Data", new Output<DataReference>() } }));
        }

        [Fact]
        public void DeletingTheSetupCellKeepsTheUsersGeometryFile()
        {
            CreateSystem(Geometry);

            Run("CFX.DeleteContainer Container=$setup");

            // Removing the cell does not delete the file it imported from the test's folder.
            Assert.True(File.Exists(Path.Combine(input, "impeller.geo")));
        }

        [Fact]
        public void AnImportedCustomRealGasIsTheGasTheSolverRunsWith()
        {
            CreateSystem(Geometry);
            DataReference setup = Data<Setup>("Setup").GetDataReference();
            Project.SetProperty(setup, "FluidOption", Setup.FluidType.RealGas);
            Project.SetProperty(setup, "RealGasOption", Setup.RealGas.Custom);
            // The installed air file with another gas constant.
            string gas = Path.Combine(input, "mine.rgp");
            // The Replace needs the installed file's exact tab-separated text; without a match the
            // copy keeps the air values and the check on Custom.rgp fails.
            File.WriteAllText(gas, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(Setup).Assembly.Location), "Addins", "VistaTF", "RealGas", "Air.rgp")).Replace("28.965\t\t287.058", "44.010\t\t188.920"));

            Run("Turbo.ImportCustomRealGas Container=$setup FilePath=" + gas, "Turbo.UpdateThroughflowSetup Container=$setup", "Turbo.UpdateThroughflowSolution Container=$solution");

            // The custom gas is written into the solver folder as Custom.rgp.
            Assert.Contains("188.920", File.ReadAllText(SolverFile("Custom.rgp")));
            Assert.Contains("Solution converged", File.ReadAllText(SolverFile("SYS.scn")));
        }
    }
}
