/*
 * Exercises the setup container's commands end to end through a MapdlSession. Each test creates a
 * setup with CreateSetup and invokes commands by name with alternating argument-name/value pairs.
 * It then checks the project data through Bind and Setup, and the files in the container's working
 * directory. Input files and reference files are kept in two separate lists on the setup. The main
 * input workbench_main.inp holds one /inp line per input file, in that list's order. Each test
 * uses its own session, disposed at the end, and the tests share only the Model text.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.MELMEDEX.DataModel;
using Xunit;

namespace Melmedex.Tests.P003
{
    /// <summary>Creating and managing the setup, and its input and reference files.</summary>
    public class SetupJobTests
    {
        /// <summary>
        /// Five assignments after /PREP7: two constants, an expression built from them, and TMP_,
        /// whose trailing underscore keeps it out of the parsed parameters. The text after '!' must
        /// be dropped for LENGTH to read as 10.
        /// </summary>
        private const string Model = "/PREP7\nLENGTH = 10   ! beam length\nWIDTH = 2\nAREA = LENGTH*WIDTH\nTMP_ = 5\n";

        [Fact]
        public void CreateSetupContainerMakesSetupFromPreferences()
        {
            using (var session = new MapdlSession())
            {
                // CreateSetup makes the container from the default preferences, and the checks
                // below pin those defaults: job name "file", two processors and no input files.
                DataContainerReference container = session.CreateSetup();

                // The container type is the add-in's type name and the setup type joined by a
                // colon, the same form other tests use to look containers up.
                Assert.Equal("Melmedex.MELMEDEX.Core.Addin:MELMEDEXSetup", session.Project.GetContainerType(container));
                SetupDataObject setup = session.Setup(container);
                Assert.Equal("file", setup.JobName);
                Assert.Equal(2, setup.Processors);
                Assert.Empty(setup.InputFiles);
            }
        }

        [Fact]
        public void AddInputFileCopiesFileParsesParametersAndWritesMainInput()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                // The generic Invoke names the output argument ("FileReference") whose value it
                // returns. The remaining values are argument-name/value pairs.
                DataReference input = session.Invoke<DataReference>("MAPDL.AddInputFile", "FileReference",
                    "SetupContainer", container, "FilePath", session.WriteFile("beam.inp", Model));

                string workingDirectory = session.WorkingDirectory(container);
                // The file is now also present in the container's working directory, not only
                // where WriteFile put it.
                Assert.True(File.Exists(Path.Combine(workingDirectory, "beam.inp")));
                var parameters = session.Project.Bind<InputFileDataObject>(input).Parameters;
                // Constants keep their value, expressions start at 0, hidden (trailing underscore) names are left out.
                Assert.Equal(new[] { "LENGTH", "WIDTH", "AREA" }, parameters.Select(p => p.BaseName).ToArray());
                // By the order asserted above, parameters[0] is LENGTH and parameters[2] is AREA.
                // Value is a quantity whose own Value holds the number.
                Assert.Equal(10.0, session.Project.Bind<APDLParameterDataObject>(parameters[0]).Value.Value);
                Assert.Equal(0.0, session.Project.Bind<APDLParameterDataObject>(parameters[2]).Value.Value);
                // Contains compares whole lines here, so the line must match exactly, including
                // the quotes and the lower-case /inp.
                Assert.Contains("/inp,'beam.inp'", File.ReadAllLines(Path.Combine(workingDirectory, "workbench_main.inp")));
            }
        }

        [Fact]
        public void AddInputFileRejectsMissingFile()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                // ThrowsAny accepts any exception type, and only the message is checked, for the
                // file's name.
                var error = Assert.ThrowsAny<System.Exception>(() => session.Invoke("MAPDL.AddInputFile",
                    "SetupContainer", container, "FilePath", Path.Combine(session.Directory, "missing.inp")));
                Assert.Contains("missing.inp", error.Message);
                // A failed add must leave the setup's input list unchanged.
                Assert.Empty(session.Setup(container).InputFiles);
            }
        }

        [Fact]
        public void SwitchInputOrderSwapsTheFilesTheSolverReads()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                DataReference first = session.Invoke<DataReference>("MAPDL.AddInputFile", "FileReference", "SetupContainer", container, "FilePath", session.WriteFile("a.inp", "A = 1\n"));
                DataReference second = session.Invoke<DataReference>("MAPDL.AddInputFile", "FileReference", "SetupContainer", container, "FilePath", session.WriteFile("b.inp", "B = 2\n"));

                // SwitchInputOrder swaps the two entries' positions. The main input file is read
                // only after RefreshSetup has run.
                session.Invoke("MAPDL.SwitchInputOrder", "InputFile", first, "OtherInputFile", second);
                session.Invoke("MAPDL.RefreshSetup", "Container", container);

                Assert.Equal(new[] { second, first }, session.Setup(container).InputFiles.ToArray());
                string[] lines = File.ReadAllLines(Path.Combine(session.WorkingDirectory(container), "workbench_main.inp"));
                // a.inp was added first and b.inp second, so after the swap b.inp's /inp line must
                // come earlier in the main input.
                Assert.True(System.Array.IndexOf(lines, "/inp,'b.inp'") < System.Array.IndexOf(lines, "/inp,'a.inp'"));
            }
        }

        [Fact]
        public void AddFileAndDeleteFileKeepTheReferenceFileList()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                // AddFile fills the reference-file list rather than the input list, and also
                // places the file in the working directory.
                DataReference reference = session.Invoke<DataReference>("MAPDL.AddFile", "FileReference",
                    "SetupContainer", container, "FilePath", session.WriteFile("mesh.cdb", "cdb"));
                Assert.Equal(new[] { reference }, session.Setup(container).ReferenceFiles.ToArray());
                Assert.True(File.Exists(Path.Combine(session.WorkingDirectory(container), "mesh.cdb")));

                // DeleteFile takes only the file reference; the setup it belongs to is not passed.
                session.Invoke("MAPDL.DeleteFile", "File", reference);

                Assert.Empty(session.Setup(container).ReferenceFiles);
            }
        }

        [Fact]
        public void DataSourcesChangedTurnsAnUpstreamSolutionIntoAReferenceFile()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference upstream = session.CreateSetup();
                DataContainerReference downstream = session.Invoke<DataContainerReference>("MAPDL.CreateSetupContainer", "CreatedContainer", "Name", "Downstream");
                // The dictionary maps a transfer type to the list of its source containers; here
                // "MAPDLSolution" comes from the upstream setup.
                var sources = new Melmedex.ProjectSchematic.SourceContainerDictionary
                {
                    { "MAPDLSolution", new System.Collections.Generic.List<DataContainerReference> { upstream } }
                };

                session.Invoke("MAPDL.DataSourcesChanged", "Container", downstream, "SourceContainers", sources);

                // Single requires exactly one reference file on the downstream setup after the
                // sources change.
                var transfer = session.Project.Bind<Melmedex.MELMEDEX.Core.DataTransfer.DataTransferDataObject>(session.Setup(downstream).ReferenceFiles.Single());
                Assert.Equal("MAPDLSolution", transfer.TransferType);
                Assert.Equal(upstream, transfer.UpstreamContainer);
                // A non-empty Guid key shows the transfer entry was given an identity of its own.
                Assert.NotEqual(System.Guid.Empty, transfer.Key);
            }
        }

        [Fact]
        public void CleanSetupRemovesRunFilesAndKeepsInputs()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                session.Invoke("MAPDL.AddInputFile", "SetupContainer", container, "FilePath", session.WriteFile("beam.inp", Model));
                string workingDirectory = session.WorkingDirectory(container);
                // file.rst carries the job name "file" checked in the first test, and is written
                // straight into the working directory.
                File.WriteAllText(Path.Combine(workingDirectory, "file.rst"), "results");

                // CleanSetup must delete the result file while keeping the copied input file.
                session.Invoke("MAPDL.CleanSetup", "Container", container);

                Assert.False(File.Exists(Path.Combine(workingDirectory, "file.rst")));
                Assert.True(File.Exists(Path.Combine(workingDirectory, "beam.inp")));
            }
        }

        [Fact]
        public void ResetSetupStartsOverWithANewSetup()
        {
            using (var session = new MapdlSession())
            {
                DataContainerReference container = session.CreateSetup();
                session.Invoke("MAPDL.AddInputFile", "SetupContainer", container, "FilePath", session.WriteFile("beam.inp", Model));

                // ResetSetup empties the input list and removes every .inp file from the working
                // directory, including the generated workbench_main.inp.
                session.Invoke("MAPDL.ResetSetup", "Container", container);

                Assert.Empty(session.Setup(container).InputFiles);
                Assert.Empty(Directory.GetFiles(session.WorkingDirectory(container), "*.inp"));
            }
        }
    }
}
