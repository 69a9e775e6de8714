/*
 * Drives the ICEM CFD add-in through a journal-running host session and checks the files,
 * parameters, data connections and cell events that result. xUnit builds a new instance for each
 * test, so each test gets its own session, temporary input directory and signal list. The
 * constructor sets ICEM_ACN to the test assembly's directory before the session starts, and
 * Dispose exits any open mesher without saving before closing the session. Most tests first call
 * Import, which writes a two-file legacy project and binds the new cell to the journal variable
 * $mesh. Later journal lines refer to $mesh, and the helpers find the cell's files and parameters
 * through the project and the root command context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Host;
using Melmedex.ICEMCFD;
using Melmedex.ParameterManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Tests.Host;
using Xunit;
using Constants = Melmedex.ICEMCFD.Constants;

namespace Melmedex.Tests.P049
{
    /// <summary>The ICEM CFD cell's jobs through the start, with the mesher's stand-in the add-in starts.</summary>
    public class IcemcfdJobTests : IDisposable
    {
        /// <summary>
        /// A unique temporary folder for each instance keeps legacy project files from different
        /// tests apart; Dispose deletes it recursively.
        /// </summary>
        private readonly string input = Path.Combine(Path.GetTempPath(), "icemcfd-input-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Everything the journal runner prints collects here; assertions search it, and Run shows
        /// it as the failure message.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;
        /// <summary>
        /// The order in which the cell's events fired, filled by the handlers that Import attaches;
        /// some tests compare the exact sequence, so each instance starts with an empty list.
        /// </summary>
        private readonly List<string> signals = new List<string>();

        public IcemcfdJobTests()
        {
            // The folder must exist before Write puts the legacy files into it.
            Directory.CreateDirectory(input);
            // The add-in starts ICEM_ACN/icemcfd.exe: the stand-in, built next to the start.
            Environment.SetEnvironmentVariable("ICEM_ACN", Path.GetDirectoryName(new Uri(typeof(JournalRunner).Assembly.CodeBase).LocalPath));
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            // Runs whether or not the test opened the mesher; the returned failure count is
            // ignored, so a cell with nothing to exit does not stop the cleanup.
            runner.Run(new[] { "ICEMCFD.Exit Container=$mesh Save=false" });
            runner.Exit();
            Directory.Delete(input, true);
        }

        private Project Project { get { return runner.Session.Project; } }

        private IFullContext Context { get { return runner.Session.CommandManager.RootContext; } }

        /// <summary>
        /// Runs all lines as one journal and fails the test on any nonzero failure count; tests
        /// that expect a failure call runner.Run themselves and check the count.
        /// </summary>
        private void Run(params string[] lines)
        {
            Assert.True(runner.Run(lines) == 0, output.ToString());
        }

        /// <summary>
        /// Overwrites any earlier file of that name and returns the full path, ready to be put into
        /// a journal argument.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(input, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>A legacy project of three rectangles (area 29) becomes the cell $mesh; its signals are recorded.</summary>
        private DataContainerReference Import()
        {
            // Each line's two numbers multiply to the surface's area: 2*1 + 10*2.5 + 2*1 = 29, the
            // result the batch area command prints.
            Write("duct.tin", "surface inlet 2 1\nsurface wall 10 2.5\nsurface outlet 2 1\n");
            // "-> mesh" binds the created container to $mesh, which every later journal line uses;
            // both files share the base name duct, which becomes the project name.
            Run("ICEMCFD.ImportLegacyProject FilePath=" + Write("duct.prj", "dimension 3\nscale 1\n") + " -> mesh");
            // Single() fails the test unless the import created exactly one container of the ICEM
            // CFD type.
            DataContainerReference mesh = Project.GetContainersByType(Constants.ContainerType).Single();
            // The handlers go on after the import, so the import's own events are not recorded.
            var cell = Cell(mesh);
            cell.Modified += (s, e) => signals.Add("modified");
            cell.Refreshed += (s, e) => signals.Add("refreshed");
            cell.Updated += (s, e) => signals.Add("updated");
            return mesh;
        }

        private DataObjectContainer Cell(DataContainerReference mesh) { return (DataObjectContainer)Project.GetContainerObject(mesh, "test"); }

        /// <summary>
        /// The container is looked up again and must be the only ICEM CFD container.
        /// </summary>
        private string ProjectFile(string extension) { return new IC().File(Context, Project.GetContainersByType(Constants.ContainerType).Single(), extension); }

        /// <summary>
        /// Connection calls and the PID lookup use this data reference as their entity.
        /// </summary>
        private DataReference MeshEntity(DataContainerReference mesh) { return Project.GetDataReferencesByType(mesh, Constants.MeshingTransferType).First(); }

        private string Parameter(DataContainerReference mesh, string name)
        {
            // In Read mode the command returns the parameter's value as a string, for example
            // "0.5".
            return RetrieveParameterCommand.InvokeAndWait(Context, mesh, name, ParameterCommandMode.Read);
        }

        [Fact]
        public void ImportingALegacyProjectMakesASystemWithTheProjectFiles()
        {
            DataContainerReference mesh = Import();

            SystemEntity system = Schematic.SystemOf(Project, mesh);
            // The notes quote the imported project's file name.
            Assert.Equal("Imported from legacy project \"duct.prj\".", system.Notes);
            Assert.Equal("duct", new IC().ProjectName(Context, mesh));
            Assert.Equal("surface inlet 2 1", File.ReadAllLines(ProjectFile("tin"))[0]);
            // File names are sorted so the comparison does not depend on the order of
            // registration.
            Assert.Equal(new[] { "duct.prj", "duct.tin" }, Project.FileManager.CurrentFiles.Select(f => ((FileReference)Project.GetDataObject(f)).FileName).OrderBy(n => n));
            // The cell holds the mesh, the mesh assembly and the transfer data.
            Assert.Equal(new[] { "MeshingAssemblyTransferType", "SimulationGeneratedMesh", "TransferData" }, Project.GetAllDataReferences(mesh).Select(r => r.Type).OrderBy(t => t));
        }

        [Fact]
        public void WithoutAnOpenMesherACommandRunsInBatch()
        {
            Import();
            // No Open runs before this, so the command runs in batch; its printed return value is
            // the total surface area 2 + 25 + 2 = 29.
            Run("ICEMCFD.SendCommand Container=$mesh Command=ic_geo_srf_area");
            Assert.Contains("ret = 29", output.ToString());
        }

        [Fact]
        public void OpenSetsAParameterUpdatesTheMeshAndExitSavesIt()
        {
            DataContainerReference mesh = Import();

            // Open must come first so the parameter command goes to the running mesher, which then
            // reports mesh_size 0.5 as a parameter.
            Run("ICEMCFD.Open Container=$mesh", "ICEMCFD.SendCommand Container=$mesh Command=\"ic_wb2_set_parameter in mesh_size 0.5\"");
            Assert.NotNull(Addin.GetConnectionByContainer(Context, mesh));
            Assert.Equal("0.5", Parameter(mesh, "mesh_size"));
            // Single() also checks that the command created just one parameter, and it is an
            // input.
            Assert.False(Project.Bind<ParameterEntity>(Project.GetDataReferencesByType(ParameterEntity.Parameters(Project).ContainerReference, "Parameter").Single()).IsOutput);

            Run("ICEMCFD.Update Container=$mesh");
            // Quadrilaterals of edge 0.5: 4*2 + 20*5 + 4*2; the count comes back as an output parameter.
            Assert.Equal("elements 116", File.ReadAllLines(ProjectFile("uns")).Last());
            // The element count written to the uns file comes back as the output parameter
            // elements.
            Assert.Equal("116", Parameter(mesh, "elements"));
            Assert.Contains("updated", signals);

            // The process is fetched before Exit, so the test can still wait for it after the
            // connection is gone.
            var process = System.Diagnostics.Process.GetProcessById((int)Project.GetProperty(MeshEntity(mesh), "PID"));
            Run("ICEMCFD.Exit Container=$mesh");
            Assert.Contains("ret = 3", output.ToString());
            // Exit without Save=false saves the project and the mesher process has to end within
            // 10 seconds.
            Assert.True(process.WaitForExit(10000));
            Assert.Null(Addin.GetConnectionByContainer(Context, mesh));
            // The saved par file lists mesh_size as an input with the value set in the open
            // mesher.
            Assert.Contains("input mesh_size 0.5", File.ReadAllLines(ProjectFile("par")));
        }

        [Fact]
        public void ACommandSentWithoutWaitingIsNotGivenAnEarlierAnswer()
        {
            DataContainerReference mesh = Import();
            // The area comes back to no one; the waited command after it makes sure it has come.
            Run("ICEMCFD.Open Container=$mesh", "ICEMCFD.SendCommand Container=$mesh Command=ic_geo_srf_area Wait=false",
                "ICEMCFD.SendCommand Container=$mesh Command=ic_wb2_cur_dir");
            // A later waited call must get its own empty reply and not the area answer of the
            // command sent with Wait=false.
            Assert.Equal("", InvokeCommand.InvokeAndWait(Context, mesh, "ic_mess done", false));
        }

        [Fact]
        public void TheCellsMenuOpensTheMesher()
        {
            DataContainerReference mesh = Import();
            // The menu command acts on the selection given as select=$mesh.
            Run("gui EditMesh select=$mesh");
            Assert.NotNull(Addin.GetConnectionByContainer(Context, mesh));
            // Opening through the menu signals only refreshed, and no updated.
            Assert.Equal(new[] { "refreshed" }, signals);
        }

        [Fact]
        public void UpdateWithoutAnOpenMesherMeshesInBatchAndSignalsTheExitCode()
        {
            Import();
            // With no mesher open the update runs in batch.
            Run("ICEMCFD.Update Container=$mesh");
            // Quadrilaterals of edge 1: 2 + 10*3 + 2.
            Assert.Equal("elements 34", File.ReadAllLines(ProjectFile("uns")).Last());
            // A batch update signals refreshed and then updated, in that order.
            Assert.Equal(new[] { "refreshed", "updated" }, signals);
        }

        [Fact]
        public void ADownstreamConnectionGetsTheSolversMeshAndReleasesIt()
        {
            DataContainerReference mesh = Import();
            DataReference entity = MeshEntity(mesh);

            // Output<Guid> receives the connection key that AcquireDataConnection assigns.
            var key = new Output<Guid>();
            Context.InvokeMethodAndWait(entity, "AcquireDataConnection", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key }, { "DataType", "CMDBMesh" } });
            // TransferData's _guids dictionary maps each connection key to a file kind; the
            // CMDBMesh data type maps to FluentMeshFile.
            Assert.Equal("FluentMeshFile", ((Dictionary<Guid, string>)Project.GetProperty(Project.GetDataReferencesByType(mesh, "TransferData").Single(), "_guids"))[key.Get()]);

            // The update meshes for the connected solver; the mesh then goes downstream.
            Run("ICEMCFD.Update Container=$mesh");
            var data = new Output<DataReference>();
            // The key from the acquire selects which mesh the retrieve returns.
            Context.InvokeMethodAndWait(entity, "RetrieveData", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() }, { "Data", data } });
            // The data handed downstream is the mesh entity itself, and its TransferFile property
            // names the written file.
            Assert.Equal(entity, data.Get());
            var transfer = (FileReference)Project.GetDataObject((DataReference)Project.GetProperty(entity, "TransferFile"));
            Assert.Equal("duct.msh", transfer.FileName);
            // The transfer file is named after the project with .msh and starts with "solver
            // fluent".
            Assert.StartsWith("solver fluent", File.ReadAllText(transfer.Location));

            Context.InvokeMethodAndWait(entity, "ReleaseDataConnection", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() } });
            // The release removes the key from _guids, so the dictionary is empty again.
            Assert.Empty((Dictionary<Guid, string>)Project.GetProperty(Project.GetDataReferencesByType(mesh, "TransferData").Single(), "_guids"));
            // An unknown connection gets no data.
            Context.InvokeMethodAndWait(entity, "RetrieveData", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key.Get() }, { "Data", data } });
            Assert.Null(data.Get());
        }

        [Fact]
        public void AnUnlistedMeshDataTypeGetsNoConnection()
        {
            DataContainerReference mesh = Import();
            DataReference entity = MeshEntity(mesh);
            var key = new Output<Guid>();
            Context.InvokeMethodAndWait(entity, "AcquireDataConnection", new ArgumentDictionary { { "Entity", entity }, { "ConnectionKey", key }, { "DataType", "Geometry" } });
            // No key is set for an unlisted data type such as Geometry.
            Assert.False(key.IsSet);
        }

        [Fact]
        public void CleanEmptiesTheMeshReplayQueuesAScriptAndDeleteRemovesTheCellsFilesAndParameters()
        {
            DataContainerReference mesh = Import();
            // The update and the parameter give Clean and Delete a mesh and a parameter to remove.
            Run("ICEMCFD.Update Container=$mesh", "ICEMCFD.CreateParameter Container=$mesh Name=mesh_size Value=2");

            Run("ICEMCFD.Clean Container=$mesh");
            // Clean leaves an uns file whose only content is a zero element count.
            Assert.Equal("elements 0", File.ReadAllText(ProjectFile("uns")).Trim());
            // The last signal after Clean is modified.
            Assert.Equal("modified", signals.Last());

            string replay = Write("refine.rpl", "ic_wb2_set_parameter in mesh_size 0.25");
            // The replay file is copied into the project's rpl file.
            Run("ICEMCFD.Replay Container=$mesh File=" + replay);
            Assert.Equal(File.ReadAllText(replay), File.ReadAllText(ProjectFile("rpl")));
            // A replay file left from before stops the next replay.
            Assert.Equal(1, runner.Run(new[] { "ICEMCFD.Replay Container=$mesh File=" + replay }));

            // The project directory is taken while the cell still exists, because ProjectFile
            // looks the container up.
            string directory = Path.GetDirectoryName(ProjectFile("prj"));
            Run("ICEMCFD.Delete Container=$mesh");
            Assert.False(File.Exists(Path.Combine(directory, "duct.prj")));
            Assert.False(File.Exists(Path.Combine(directory, "duct.uns")));
            // Delete unregisters all the cell's files and removes its parameter adapters and the
            // parameters themselves.
            Assert.Empty(Project.FileManager.CurrentFiles);
            Assert.Empty(Project.GetDataReferencesByType(mesh, "ParameterAdapter"));
            Assert.Empty(ParameterEntity.Parameters(Project).GetDataObjectsByType<ParameterEntity>());
        }

        [Fact]
        public void DuplicatingTheCellCopiesItsProjectUnderTheNewSystemsName()
        {
            DataContainerReference mesh = Import();
            Run("ICEMCFD.Update Container=$mesh", "ICEMCFD.CreateParameter Container=$mesh Name=mesh_size Value=2");
            // The command is built by hand: the map is empty because the cell has no upstream
            // cells, and UniqueSystemDirectoryName gives SYS-1 as the new system's directory and
            // project name.
            var duplicate = new DuplicateMeshCommand
            {
                Container = mesh, Name = "Copy", UpstreamContainerMap = new Dictionary<DataContainerReference, DataContainerReference>(),
                AllSystemProperties = new SystemPropertyDictionary { { "UniqueSystemDirectoryName", new List<string> { "SYS-1" } } },
                CreatedContainer = new Output<DataContainerReference>()
            };
            // Blocks until the duplicate command finishes, so CreatedContainer is set before it is
            // read.
            Context.InvokeAsync(duplicate).Wait();

            DataContainerReference copy = duplicate.CreatedContainer.Get();
            Assert.Equal(Constants.ContainerType, Project.GetContainerType(copy));
            Assert.Equal("SYS-1", new IC().ProjectName(Context, copy));
            // The files go to the new system's directory, renamed after it, and are registered with the copy.
            string directory = Project.FileManager.GetActiveAddinDirectoryPath("SYS-1", "ICEMCFD");
            // Assert.Subset lets the directory hold more files, but all four must be there under
            // the new name.
            Assert.Subset(new HashSet<string>(Directory.GetFiles(directory).Select(Path.GetFileName)), new HashSet<string> { "SYS-1.par", "SYS-1.prj", "SYS-1.tin", "SYS-1.uns" });
            // The copy holds the same data objects, its parameter adapters with their values, and has parameters of its own.
            Assert.Equal(Project.GetAllDataReferences(mesh).Select(r => r.Name), Project.GetAllDataReferences(copy).Select(r => r.Name));
            // ReadAll returns "{name} {value}" pairs in sequence; elements is 34 from the batch
            // update at edge 1 and mesh_size is 2.
            Assert.Equal("{elements} {34} {mesh_size} {2}", RetrieveParameterCommand.InvokeAndWait(Context, copy, "", ParameterCommandMode.ReadAll));
            // Two parameters are bound to the copy's container, apart from those of the original.
            Assert.Equal(2, ParameterEntity.Parameters(Project).GetDataObjectsByType<ParameterEntity>().Count(p => p.Entity != null && p.Entity.Container.Equals(copy)));
        }

        [Fact]
        public void TheCellsStateFollowsItsProjectFileAndDownstreamMeshes()
        {
            DataContainerReference mesh = Import();
            // With the project file present and no connections, the query reports the default
            // state it is given.
            Run("ICEMCFD.MeshContainerStatus Container=$mesh DefaultState={State: State.SolverInputChanged}");
            Assert.Contains("State = SolverInputChanged (wb2qh_icemuptodate)", output.ToString());

            // A downstream solver whose mesh is not written yet leaves the cell limited.
            Context.InvokeMethodAndWait(MeshEntity(mesh), "AcquireDataConnection", new ArgumentDictionary { { "Entity", MeshEntity(mesh) }, { "ConnectionKey", new Output<Guid>() }, { "DataType", "PolyflowMesh" } });
            Run("ICEMCFD.MeshContainerStatus Container=$mesh DefaultState={State: State.SolverInputChanged}");
            Assert.Contains("State = Limited (wb2qh_iceminc)", output.ToString());

            // Without its project file the cell needs an update, unless it waits for input.
            File.Delete(ProjectFile("prj"));
            // The two queries differ only in the default: the default UpToDate becomes
            // NeedsUpdate, and the default WaitingForInput is kept.
            Run("ICEMCFD.MeshContainerStatus Container=$mesh DefaultState={State: State.UpToDate}",
                "ICEMCFD.MeshContainerStatus Container=$mesh DefaultState={State: State.WaitingForInput}");
            Assert.Contains("State = NeedsUpdate (wb2qh_icemer)", output.ToString());
            Assert.Contains("State = WaitingForInput (wb2qh_icemofd)", output.ToString());
        }

        [Fact]
        public void ParametersAreCreatedOnceReadAllTogetherAndAnUnknownTaskFails()
        {
            DataContainerReference mesh = Import();
            // The second create with the same name changes the value to 3 and adds no adapter;
            // isOutput=true marks elements as an output.
            Run("ICEMCFD.CreateParameter Container=$mesh Name=mesh_size Value=2",
                "ICEMCFD.CreateParameter Container=$mesh Name=mesh_size Value=3",
                "ICEMCFD.CreateParameter Container=$mesh Name=elements Value=7 isOutput=true");

            // Two adapters for three creates proves that a name is created only once.
            Assert.Equal(2, Project.GetDataReferencesByType(mesh, "ParameterAdapter").Count);
            // ReadAll lists parameters in the order they were first created.
            Assert.Equal("{mesh_size} {3} {elements} {7}", RetrieveParameterCommand.InvokeAndWait(Context, mesh, "", ParameterCommandMode.ReadAll));
            Assert.True(ParameterEntity.Parameters(Project).GetDataObjectsByType<ParameterEntity>().Single(p => p.Description == "elements").IsOutput);

            // Task=5 is not a defined task, so the journal reports one failed line and prints the
            // message checked next.
            Assert.Equal(1, runner.Run(new[] { "ICEMCFD.RetrieveParameter Container=$mesh Name=mesh_size Task=5" }));
            Assert.Contains("This parameter task is not defined.", output.ToString());

            RetrieveParameterCommand.InvokeAndWait(Context, mesh, "mesh_size", ParameterCommandMode.Delete);
            // After Delete only elements is left.
            Assert.Equal("{elements} {7}", RetrieveParameterCommand.InvokeAndWait(Context, mesh, "", ParameterCommandMode.ReadAll));
        }
    }
}
