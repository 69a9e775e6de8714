/*
 * Checks how the AUTODYN setup links to an upstream mesh cell. Two test data objects, registered
 * under the data-entity names SimulationGeneratedMesh and MeshTransferData, play the mesh and its
 * transfer data. The setup is expected to ask UpstreamMesh for a connection key, fetch the
 * transfer reference with that key and hand the key back when unlinked, and the mesh records each
 * key it grants and receives back. MakeMeshSystem writes a CAERep.xml and the files it names into
 * a temporary folder, registers the XML with the project and adds a mesh system to the schematic.
 * SourcesChanged invokes SetSetupSourcesChanged directly with a real SourceContainerDictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Host;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Tests.Host;
using Xunit;
using Addin = Melmedex.AUTODYN.Commands.Addin;
using CommandUtilities = Melmedex.AUTODYN.Commands.Utilities;

namespace Melmedex.Tests.P008
{
    /// <summary>A mesh cell upstream of the setup, as a meshing system hands its CAE representation on.</summary>
    [DataEntity("SimulationGeneratedMesh")]
    public class UpstreamMesh : DataObject
    {
        public UpstreamMesh(DataObjectContainer container) : base("Mesh", container) { }

        /// <summary>
        /// Holds the last key issued. It stays Guid.Empty until AcquireDataConnection runs, which
        /// the tests use to tell whether a connection was asked for.
        /// </summary>
        public Guid Granted;
        public DataReference Transfer;
        public readonly List<Guid> Released = new List<Guid>();

        public void AcquireDataConnection(string DataType, Output<Guid> ConnectionKey)
        {
            // Any other requested data type fails the call through the assertion.
            Assert.Equal("CAERepresentation", DataType);
            Granted = Guid.NewGuid();
            ConnectionKey.Set(Granted);
        }

        public void RetrieveData(Guid ConnectionKey, Output<DataReference> TransferData)
        {
            // Only the current key yields the transfer reference; any other key leaves the output
            // unset.
            if (ConnectionKey == Granted) TransferData.Set(Transfer);
        }

        /// <summary>
        /// Keys are recorded in the order they are handed back, duplicates included, so tests can
        /// require exactly one release.
        /// </summary>
        public void ReleaseDataConnection(Guid ConnectionKey) { Released.Add(ConnectionKey); }
    }

    [DataEntity("MeshTransferData")]
    public class MeshTransfer : DataObject
    {
        public MeshTransfer(DataObjectContainer container) : base("Transfer", container) { }

        [Spec]
        public DataReference TransferFile;
    }

    public class AutodynUpstreamTests : IDisposable
    {
        /// <summary>
        /// The constructor does not create this folder; MakeMeshSystem does. Dispose deletes it,
        /// which works here because both tests call MakeMeshSystem.
        /// </summary>
        private readonly string upstreamDirectory = Path.Combine(Path.GetTempPath(), "autodyn-mesh-" + Guid.NewGuid().ToString("N"));
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public AutodynUpstreamTests()
        {
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            runner.Exit();
            Directory.Delete(upstreamDirectory, true);
        }

        private void Run(params string[] lines)
        {
            int failed = runner.Run(lines);
            Assert.True(failed == 0, output.ToString());
        }

        private void SourcesChanged(DataContainerReference setup, SourceContainerDictionary sources)
        {
            // Wait() blocks until the command task finishes and rethrows any failure wrapped in an
            // AggregateException.
            runner.Session.CommandManager.RootContext.InvokeAsync("Autodyn.SetSetupSourcesChanged",
                new ArgumentDictionary { { "Container", setup }, { "SourceContainers", sources } }).Wait();
        }

        /// <summary>A mesh system whose cell offers a CAE representation (CAERep.xml and the files it names) to AUTODYN.</summary>
        private UpstreamMesh MakeMeshSystem(Project project, out DataContainerReference meshContainer)
        {
            Directory.CreateDirectory(upstreamDirectory);
            string caeRep = Path.Combine(upstreamDirectory, "CAERep.xml");
            // The XML names three files (a parts mesh, a material library and an assembly mesh).
            // Each is written below with its own name as its content, so every reference resolves.
            File.WriteAllText(caeRep, "<CAERep><GeometryRep><PartsAssembly>PartsMesh.bin</PartsAssembly></GeometryRep>"
                + "<MaterialLibraryRep>MatML.xml</MaterialLibraryRep><MeshRep><AssemblyMesh>AssemblyMesh.bin</AssemblyMesh></MeshRep></CAERep>");
            foreach (string file in new[] { "PartsMesh.bin", "MatML.xml", "AssemblyMesh.bin" }) File.WriteAllText(Path.Combine(upstreamDirectory, file), file);

            DataObjectContainer container = new DataObjectContainer("Mesh");
            meshContainer = project.AddContainer(container, "Mesh", "test");
            UpstreamMesh mesh = new UpstreamMesh(container);
            MeshTransfer transfer = new MeshTransfer(container);
            // Registering the XML gives the transfer object a project data reference to its
            // location in the upstream folder.
            transfer.TransferFile = project.FileManager.RegisterFile(caeRep, null);
            mesh.Transfer = transfer.GetDataReference();
            DataObjectContainer schematic = Schematic.StaticContainer(project);
            SystemEntity system = new SystemEntity("Mesh", "SYS-M", schematic);
            // The SolverType property names AUTODYN, and the system lists the mesh container as
            // one of its own.
            system.Properties["SolverType"] = new List<string> { "AUTODYN" };
            system.ContainsContainers.Add(meshContainer);
            return mesh;
        }

        [Fact]
        public void ALinkedSetupTakesTheMeshFromUpstreamOnRefreshAndPassesItToTheOpenProgram()
        {
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN",
                "Schematic.GetContainer System=Autodyn ComponentName=AUTODYN_Solution -> setup");
            Project project = runner.Session.Project;
            // setupContainer and meshContainer are declared together; meshContainer is filled by
            // the out argument of MakeMeshSystem.
            DataContainerReference setupContainer = project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution").Single(), meshContainer;
            AUTODYNSolutionDataObject setup = CommandUtilities.GetSolutionDataObjectFromContainerRef(project, setupContainer);
            UpstreamMesh mesh = MakeMeshSystem(project, out meshContainer);
            SourceContainerDictionary sources = new SourceContainerDictionary();
            sources["SimulationGeneratedMesh"] = new List<DataContainerReference> { meshContainer };
            // The schematic component's Sources are set to the same mesh as the dictionary passed
            // to SourcesChanged.
            Schematic.ComponentsOf(project, setupContainer).Single().Sources["SimulationGeneratedMesh"] = new List<DataContainerReference> { meshContainer };

            SourcesChanged(setupContainer, sources);
            Assert.True(setup.bLinked);
            Assert.NotEqual(Guid.Empty, mesh.Granted);

            // The mesh changes while the program is closed: the setup takes it and updates on the next start.
            project.SignalModified(meshContainer);
            Run("Autodyn.RefreshSetup Container=$setup");
            // The reference points at the upstream CAERep.xml itself, and bForceUpdate is set so
            // that the next start updates from it.
            Assert.Equal(Path.Combine(upstreamDirectory, "CAERep.xml"), project.GetProperty(setup.CAERepReference, "Location"));
            Assert.True(setup.bForceUpdate);

            // The program starts on the mesh, copied into the setup's working directory.
            Run("Autodyn.Edit Container=$setup");
            // "SYS" and "ATD" select the add-in directory that the setup works in. The mesh files
            // are expected to have been copied there.
            string workingDirectory = project.FileManager.GetActiveAddinDirectoryPath("SYS", "ATD");
            Assert.True(File.Exists(Path.Combine(workingDirectory, "AssemblyMesh.bin")));
            Assert.Equal(State.Ready, setup._solutionState.State);

            // The mesh changes while the program is open: it is sent the new mesh and reports back.
            setup._solutionState.State = State.Ready;
            project.SignalModified(meshContainer);
            Run("Autodyn.RefreshSetup Container=$setup");
            for (int wait = 0; wait < 100 && setup._solutionState.State != State.UpToDate; wait++) Thread.Sleep(50);
            Assert.Equal(State.UpToDate, setup._solutionState.State);
            Run("Autodyn.Exit SolutionDataContainer=$setup");

            // Unlinked: the connection is handed back and the mesh dropped.
            SourcesChanged(setupContainer, new SourceContainerDictionary());
            // Exactly one key, the one granted, is handed back.
            Assert.Equal(new[] { mesh.Granted }, mesh.Released);
            Assert.False(setup.bLinked);
            Assert.Null(setup.CAERepReference);
        }

        [Fact]
        public void ASetupKeepsItsConnectionToAnUpstreamMeshThatIsStillLinked()
        {
            Run("Schematic.CreateSystemFromTemplate Template=AUTODYN");
            Project project = runner.Session.Project;
            DataContainerReference setupContainer = project.GetContainersByType("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution").Single(), meshContainer;
            UpstreamMesh mesh = MakeMeshSystem(project, out meshContainer);
            SourceContainerDictionary sources = new SourceContainerDictionary();
            sources["SimulationGeneratedMesh"] = new List<DataContainerReference> { meshContainer };

            SourcesChanged(setupContainer, sources);
            Guid granted = mesh.Granted;
            // The second call passes the same dictionary, so the setup finds its source already
            // connected.
            SourcesChanged(setupContainer, sources);

            // The same source is found connected: no new connection is asked for, none handed back.
            Assert.Equal(granted, mesh.Granted);
            Assert.Empty(mesh.Released);
        }
    }
}
