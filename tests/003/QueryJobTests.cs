/*
 * Checks of the MELMEDEX setup commands, run by name through MapdlSession, with each test in a
 * fresh session and one new setup container. The setup state is read before and after an input
 * file is added, both with and without a default state. The setup's property entities and an input
 * file are looked up. A setup that holds an input file and a published parameter is duplicated
 * into a prepared system directory, and the copy's input file, parameter and file on disk are then
 * checked.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Xunit;

namespace Melmedex.Tests.P003
{
    /// <summary>The setup's queries and its duplication.</summary>
    public class QueryJobTests
    {
        [Fact]
        public void GetSetupStateAsksForARefreshUntilThereIsAnInputFile()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                // The default says UpToDate, yet an empty setup still reports RefreshRequired, so
                // the missing input file outweighs the default state.
                var defaultState = new Dictionary<string, object> { { "State", State.UpToDate } };

                // Read before any input file exists; both states are taken first and asserted
                // together at the end.
                ComponentState empty = session.Invoke<ComponentState>("MAPDL.GetSetupState", "State", "Container", container, "DefaultState", defaultState);
                session.Invoke("MAPDL.AddInputFile", "SetupContainer", container, "FilePath", session.WriteFile("a.inp", "A = 1\n"));
                ComponentState ready = session.Invoke<ComponentState>("MAPDL.GetSetupState", "State", "Container", container, "DefaultState", defaultState);

                Assert.Equal(State.RefreshRequired, empty.State);
                Assert.Equal(State.UpToDate, ready.State);
            }
        }

        [Fact]
        public void GetSetupStateWithoutADefaultStateAsksForARefreshOfAnEmptySetup()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();

                // With DefaultState left out, the command must still give a state, and for an
                // empty setup that state is RefreshRequired.
                ComponentState empty = session.Invoke<ComponentState>("MAPDL.GetSetupState", "State", "Container", container);

                Assert.Equal(State.RefreshRequired, empty.State);
            }
        }

        [Fact]
        public void GetSetupPropertiesAndGetMapdlInputFileFindTheEntities()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                // AddInputFile hands back the new entity through its FileReference output, which
                // the lookup below must find again.
                DataReference input = session.Invoke<DataReference>("MAPDL.AddInputFile", "FileReference", "SetupContainer", container, "FilePath", session.WriteFile("a.inp", "A = 1\n"));

                DataReferenceSet properties = session.Invoke<DataReferenceSet>("MAPDL.GetSetupProperties", "PropertiesEntities", "Container", container);
                // Looked up by the entity's Name; the test expects the very reference that
                // AddInputFile returned.
                DataReference found = session.Invoke<DataReference>("MAPDL.GetMapdlInputFile", "DataEntity", "Container", container, "Name", input.Name);

                // The four entity types are compared as an ordered array, so the order in which
                // the setup returns them is part of the check.
                Assert.Equal(new[] { "HiddenPollingComponentSolveSettings", "ExtendedComponentSettingsForRsmDpUpdate", "ExpertProperties", "MapdlSetup" }, properties.Select(p => p.Type).ToArray());
                Assert.Equal(input, found);
            }
        }

        [Fact]
        public void DuplicateSetupCopiesInputFilesParametersAndFiles()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                DataReference input = session.Invoke<DataReference>("MAPDL.AddInputFile", "FileReference", "SetupContainer", container, "FilePath", session.WriteFile("a.inp", "A = 1\n"));
                // Publishing A from the line "A = 1" gives the one parameter that the copy must
                // also carry at the end.
                session.Invoke("MAPDL.PublishMapdlParameter", "Entity", input, "Name", "A");
                // The duplicate takes its system directory from the UniqueSystemDirectoryName
                // property, so this folder under the MELMEDEX add-in path is created beforehand,
                // and the copied a.inp is looked for there.
                string copyDirectory = "copy";
                Directory.CreateDirectory(session.Project.FileManager.GetActiveAddinDirectoryPath(copyDirectory, "MELMEDEX"));
                var systemProperties = new SystemPropertyDictionary { { "UniqueSystemDirectoryName", new List<string> { copyDirectory } } };

                // The upstream map is empty because this setup has no upstream containers to
                // remap.
                DataContainerReference copy = session.Invoke<DataContainerReference>("MAPDL.DuplicateSetup", "CreatedContainer", "Name", "Copy",
                    "Container", container, "UpstreamContainerMap", new Dictionary<DataContainerReference, DataContainerReference>(), "AllSystemProperties", systemProperties);

                // Single fails unless the copy holds exactly one input file, and that reference
                // must belong to the copy, not to the original container.
                DataReference copiedInput = session.Setup(copy).InputFiles.Single();
                Assert.Equal(copy, copiedInput.Container);
                Assert.Equal("a.inp", session.Project.Bind<InputFileDataObject>(copiedInput).FileName);
                Assert.Single(Melmedex.ParameterManager.Queries.GetParametersForContainerQuery.InvokeAndWait(session.Context, copy));
                Assert.True(File.Exists(Path.Combine(session.Project.FileManager.GetActiveAddinDirectoryPath(copyDirectory, "MELMEDEX"), "a.inp")));
            }
        }
    }
}
