/*
 * Drives parameter publishing, batch updates and interactive solver sessions for a setup through a
 * MapdlSession. AddModel copies a three-parameter model into a fresh setup and returns its
 * input-file reference, whose Parameters list is in file order: LENGTH, WIDTH, AREA. Publishing
 * ties a project parameter to an input-file variable, found again through the parameter manager's
 * queries. UpdateSetup_ runs the solver over the input files and writes output values back into
 * the same parameter objects. Edit and SendCommand start a solver session that IsMelmedexRunning
 * reports, and while one is open an update is refused until Exit closes it.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.ParameterManager.Queries;
using Xunit;

namespace Melmedex.Tests.P003
{
    /// <summary>Parameters, the batch solve and the interactive solver session.</summary>
    public class SolveJobTests
    {
        /// <summary>
        /// Unlike the setup tests' model, this one has no hidden name and no comment, so exactly
        /// three parameters are parsed.
        /// </summary>
        private const string Model = "/PREP7\nLENGTH = 10\nWIDTH = 2\nAREA = LENGTH*WIDTH\n";

        /// <summary>
        /// Returns the input-file reference that PublishMapdlParameter takes as its Entity.
        /// </summary>
        private static DataReference AddModel(MapdlSession session, DataContainerReference container)
        {
            return session.Invoke<DataReference>("MAPDL.AddInputFile", "FileReference",
                "SetupContainer", container, "FilePath", session.WriteFile("beam.inp", Model));
        }

        [Fact]
        public void PublishAndUnpublishBindAProjectParameterToTheInputFileVariable()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                DataReference input = AddModel(session, container);
                DataReference length = session.Project.Bind<InputFileDataObject>(input).Parameters[0];

                // Publishing is by variable name on the input file. The project parameter it
                // creates is bound to the Value property of that variable's parameter object,
                // which is what the query looks for.
                session.Invoke("MAPDL.PublishMapdlParameter", "Entity", input, "Name", "LENGTH");
                Assert.Single(GetParametersForEntityPropertyQuery.InvokeAndWait(session.Context, length, "Value"));

                // Unpublishing by the same name removes that binding, leaving none on the
                // property.
                session.Invoke("MAPDL.UnpublishMapdlParameter", "Entity", input, "Name", "LENGTH");
                Assert.Empty(GetParametersForEntityPropertyQuery.InvokeAndWait(session.Context, length, "Value"));
            }
        }

        [Fact]
        public void PublishingANameTheInputFileLacksNamesItInTheError()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                DataReference input = AddModel(session, container);

                // The file's variable is LENGTH; the name must match it exactly.
                var error = Assert.ThrowsAny<System.Exception>(() => session.Invoke("MAPDL.PublishMapdlParameter", "Entity", input, "Name", "Length"));

                Assert.Contains("'Length'", error.Message);
                // The failed publish must leave no project parameter anywhere in the container.
                Assert.Empty(GetParametersForContainerQuery.InvokeAndWait(session.Context, container));
            }
        }

        [Fact]
        public void UpdateRunsTheSolverInBatchAndReadsOutputParametersBack()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                DataReference input = AddModel(session, container);
                var parameters = session.Project.Bind<InputFileDataObject>(input).Parameters;
                session.Invoke("MAPDL.PublishMapdlParameter", "Entity", input, "Name", "LENGTH");
                // IsDirectOutput is set only for AREA, the value read back after the solve.
                session.Invoke("MAPDL.PublishMapdlParameter", "Entity", input, "Name", "AREA", "IsDirectOutput", true);
                // Single requires exactly one project parameter bound to LENGTH's Value after
                // publishing.
                DataReference lengthParameter = GetParametersForEntityPropertyQuery.InvokeAndWait(session.Context, parameters[0], "Value").Single();
                session.Project.SetProperty(lengthParameter, "Value", new Quantity(20));

                // The trailing underscore is part of the command's name, and the UpdateState
                // output reports how the run ended.
                var state = session.Invoke<Melmedex.ProjectSchematic.UpdateState>("MAPDL.UpdateSetup_", "UpdateState", "Container", container);

                Assert.Equal(Melmedex.ProjectSchematic.UpdateState.StateCode.Succeeded, state.State);
                // The driver's LENGTH (20) holds over the file's own value (10): AREA = 20 * 2.
                Assert.Equal(40.0, session.Project.Bind<APDLParameterDataObject>(parameters[2]).Value.Value);
                // workbench_main.out, named after the main input file, must be in the working
                // directory after the run.
                Assert.True(File.Exists(Path.Combine(session.WorkingDirectory(container), "workbench_main.out")));
            }
        }

        [Fact]
        public void UpdateFailsWhenTheSolverStopsWithAnError()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                // bad.inp never defines LENGTH, so AREA cannot be evaluated, and the update is
                // expected to throw.
                session.Invoke("MAPDL.AddInputFile", "SetupContainer", container, "FilePath", session.WriteFile("bad.inp", "AREA = LENGTH*2\n"));

                Assert.ThrowsAny<System.Exception>(() => session.Invoke("MAPDL.UpdateSetup_", "Container", container));
            }
        }

        [Fact]
        public void SendCommandStartsASolverSessionWhichRunsTheCommand()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();

                // The command text holds two lines separated by \n, and both must show up in the
                // log file read once the command returns.
                session.Invoke("MAPDL.SendCommand", "Container", container, "Command", "/PREP7\nK,1,0,0,0");

                string log = File.ReadAllText(Path.Combine(session.WorkingDirectory(container), "file.log"));
                Assert.Contains("/PREP7", log);
                Assert.Contains("K,1,0,0,0", log);
                // The session started for the command is closed again afterwards, unlike one
                // opened by Edit.
                Assert.False(session.Invoke<bool>("MAPDL.IsMelmedexRunning", "IsRunning", "Container", container));
            }
        }

        [Fact]
        public void EditOpensASessionWithTheInputFilesAndExitClosesIt()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                AddModel(session, container);

                // Interactive is false, and LoadInputFiles true makes the session read the setup's
                // input files, which is why the log later holds LENGTH = 10.
                session.Invoke("MAPDL.Edit", "Container", container, "Interactive", false, "LoadInputFiles", true);
                Assert.True(session.Invoke<bool>("MAPDL.IsMelmedexRunning", "IsRunning", "Container", container));
                // While the session is open, an update fails with a CommandFailedException
                // wrapping an ApplicationBusyException.
                Assert.IsType<Melmedex.Core.Commands.ApplicationBusyException>(Assert.Throws<Melmedex.Core.Commands.CommandFailedException>(() => session.Invoke("MAPDL.UpdateSetup_", "Container", container)).InnerException);

                // The connection id is read before Exit because the wait below looks the
                // connection up by it.
                System.Guid connection = session.Setup(container).ConnectionGuid;
                session.Invoke("MAPDL.Exit", "Container", container);

                Assert.False(session.Invoke<bool>("MAPDL.IsMelmedexRunning", "IsRunning", "Container", container));
                // The exit handler drops the connection on its own thread: waited for, so that unloading the add-in does not read the connections meanwhile.
                for (int wait = 0; wait < 200 && Melmedex.MELMEDEX.Commands.Connection.GetConnection(connection) != null; wait++) System.Threading.Thread.Sleep(50);
                // The log is read after up to 200 waits of 50 ms, about ten seconds, for the
                // connection to go.
                Assert.Contains("LENGTH = 10", File.ReadAllText(Path.Combine(session.WorkingDirectory(container), "file.log")));
            }
        }

        [Fact]
        public void SwitchToBackgroundModeNeedsARunningUpdate()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                // With no update running there is nothing to move to the background, so the
                // command throws.
                Assert.ThrowsAny<System.Exception>(() => session.Invoke("MAPDL.SwitchToBackgroundMode", "Container", container));
            }
        }
    }
}
