/*
 * Tests the coupling wrappers against files written into a temporary folder that belongs to each
 * test instance. SCResultFile reads a small tab-separated result file and charts its quantities by
 * level, and MapperInterface turns an external-data XML description into a participant. Each test
 * builds its input with Write, which needs the folder the constructor creates, and Dispose removes
 * the folder and everything in it. The result-file tests follow the order the wrapper needs:
 * choose a quantity and a level with SetChartInfo or SetChartInfoForRefinement, then read the
 * values into an array sized by the caller. A failing native call is expected to arrive as an
 * IOException that carries the native description.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Core.Framework;
using Melmedex.MultiphysicsCoupling.Wrappers;
using Xunit;

namespace Melmedex.Tests.P061
{
    public class CouplingWrapTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID in the name keeps test instances apart, since xUnit makes a new class
        /// instance for each test and each instance gets its own folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sc061-" + Guid.NewGuid().ToString("N"));

        public CouplingWrapTests() { Directory.CreateDirectory(_folder); }

        /// <summary>
        /// The delete is recursive because the written files (run.scr, next.scr, ext.xml) are still
        /// inside the folder, and a non-recursive delete throws on a folder that is not empty.
        /// </summary>
        public void Dispose() { Directory.Delete(_folder, true); }

        /// <summary>
        /// Writes the text under name in the test folder and returns the full path. Writing the
        /// same name again overwrites the earlier file, for example when ResultFile is called twice
        /// in one test.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        // A transient run's two coupling steps (times 0.5, 1) of two and one iterations; the chartable is recorded per iteration.
        private string ResultFile(string quantity)
        {
            return Write("run.scr", string.Join("\n",
                "mode\ttransient",
                "level\tStep\tNULL\tTime",
                "level\tIteration\tStep\tNumber",
                "chart\t" + quantity + "\tIteration",
                "entry\tStep\t-1\t0.5", "entry\tIteration\t0\t1", "value\t" + quantity + "\t0.8", "entry\tIteration\t0\t2", "value\t" + quantity + "\t0.1",
                "entry\tStep\t-1\t1", "entry\tIteration\t1\t3", "value\t" + quantity + "\t0.02"));
        }

        [Fact]
        public void ChartsConvergenceDataPerStepAndPerIteration()
        {
            // Setting Path is enough to read data: the assertions below run with no OpenResultFile
            // call. The using block disposes the wrapper when the test ends.
            using (var resultFile = new SCResultFile { Path = ResultFile("RMS") })
            {
                Assert.Equal(new[] { "RMS" }, resultFile.GetChartableDataNames());
                Assert.Equal(new[] { "Iteration", "Step" }, resultFile.GetLevelNamesByChartableData("RMS"));
                Assert.Equal(new[] { "Step" }, resultFile.Parents("Iteration"));
                Assert.Equal(new[] { "Iteration" }, resultFile.Children("Step"));

                // SetChartInfo takes an inclusive index range. Here it returns 2 points for
                // 0..steps-1, so steps must be 2 and steps - 1 = 1 is the last Step index.
                uint steps = resultFile.GetEndIndexByLevel("Step");
                Assert.Equal(2u, resultFile.SetChartInfo("RMS", "Step", 0, steps - 1));
                var values = new double[2];
                // Each per-step value is that step's last iteration. Step 0 has 0.8 and then 0.1,
                // so 0.1 is reported; step 1 has only 0.02.
                resultFile.GetChartableData(values);
                Assert.Equal(new[] { 0.1, 0.02 }, values);
                var times = new double[2];
                // Time is read over Step indexes 0 to 1, which gives the two step entries' times,
                // 0.5 and 1.
                resultFile.GetLevelData("Time", "Step", times, 0, 1);
                Assert.Equal(new[] { 0.5, 1.0 }, times);

                // Refinement charts the Iteration children of Step index 0, that is its two
                // iterations 0.8 and 0.1. The same two-element array is reused.
                Assert.Equal(2u, resultFile.SetChartInfoForRefinement("RMS", "Step", 0, "Iteration"));
                resultFile.GetChartableData(values);
                Assert.Equal(new[] { 0.8, 0.1 }, values);
                // Step and time are compared as one tuple, so a failure message shows both values
                // together.
                Assert.Equal((2, 1.0), (resultFile.GetResultStep(), resultFile.GetResultTime()));

                // A file deleted from disk is still closed, so the next file opened is read, not the deleted one.
                File.Delete(resultFile.Path);
                // The new file declares only a Step level and a Force chart. Seeing Force instead
                // of RMS shows that the open replaced the earlier data.
                resultFile.OpenResultFile(Write("next.scr", "mode\ttransient\nlevel\tStep\tNULL\tTime\nchart\tForce\tStep"));
                Assert.Equal(new[] { "Force" }, resultFile.GetChartableDataNames());
            }
        }

        [Fact]
        public void NamesLongerThanOneNativeChunkArriveWhole()
        {
            // The name is 153 characters long. The trailing "end" shows that the tail of the name
            // is not cut off.
            string quantity = new string('q', 150) + "end";
            using (var resultFile = new SCResultFile { Path = ResultFile(quantity) })
            {
                Assert.Equal(new[] { quantity }, resultFile.GetChartableDataNames());
                // Deleting the only chartable quantity leaves the list of names empty.
                resultFile.DeleteChartableData(quantity);
                Assert.Empty(resultFile.GetChartableDataNames());
            }
        }

        [Fact]
        public void NativeErrorsBecomeIOExceptionsWithTheirDescription()
        {
            // No Path is set, so nothing is opened until OpenResultFile is called.
            var resultFile = new SCResultFile();
            var error = Assert.Throws<IOException>(() => resultFile.OpenResultFile(Path.Combine(_folder, "missing.scr")));
            Assert.Contains("missing.scr", error.Message);

            resultFile.OpenResultFile(ResultFile("RMS"));
            // Step has only indexes 0 and 1, so an end index of 5 fails, and the exception message
            // carries the native "out of range" text.
            error = Assert.Throws<IOException>(() => resultFile.SetChartInfo("RMS", "Step", 0, 5));
            Assert.Contains("out of range", error.Message);
            resultFile.Dispose();
        }

        /// <summary>
        /// {0} sets the first file's FormatType, so the same document serves both the AXDT test and
        /// the CSV test. The first file has four columns, including a "Not Used" column and a
        /// Length column; the second file has a single Heat Rate column.
        /// </summary>
        private const string Axdt =
            "<ExternalLoadData><FilesData Count=\"2\">" +
            "<FileData><FileDataProperty FileIdentifier=\"f.csv:Plate\" FormatType=\"{0}\"><ColumnsData>" +
            "<ColumnData Identifier=\"X\" DataType=\"Not Used\" /><ColumnData Identifier=\"T\" DataType=\"temperature\" />" +
            "<ColumnData Identifier=\"L\" DataType=\"Length\" /><ColumnData Identifier=\"H\" DataType=\"Heat Transfer Coefficient\" />" +
            "</ColumnsData></FileDataProperty></FileData>" +
            "<FileData><FileDataProperty FileIdentifier=\"g.csv:Fin\" FormatType=\"AXDT\"><ColumnsData>" +
            "<ColumnData Identifier=\"Q\" DataType=\"Heat Rate\" /></ColumnsData></FileDataProperty></FileData>" +
            "</FilesData></ExternalLoadData>";

        /// <summary>
        /// Adds a new ExternalDataSetup container to the current session's project and returns a
        /// data reference to the file inside it. That container's name becomes part of the internal
        /// region and variable names asserted below.
        /// </summary>
        private static DataReference Upstream(string path)
        {
            var upstream = new DataObjectContainer("ExternalDataSetup");
            Session.Current.Project.AddContainer(upstream, "Setup", "test");
            return new FileReference(path, upstream).GetDataReference();
        }

        [Fact]
        public void BuildsExternalDataParticipantFromAxdtFile()
        {
            var file = Upstream(Write("ext.xml", string.Format(Axdt, "AXDT")));
            var participant = new MapperInterface(file).BuildExtDataParticipant(file);

            string u = file.Container.Name;
            // The display text is the part after the colon in FileIdentifier: "f.csv:Plate" gives
            // Plate.
            Assert.Equal(new[] { ("ExtDataReg_" + u + "_0", "Plate"), ("ExtDataReg_" + u + "_1", "Fin") },
                participant.Regions.Select(r => (r.InternalName, r.DisplayText)));
            Assert.Equal(new[] { "ExtDataVar_" + u + "_0_0", "ExtDataVar_" + u + "_0_1" }, participant.Regions[0].OutputVariableNames);
            // Regions and their variables sorted by identifier; "Not Used" and unknown types (Length without the alpha features) are left out.
            Assert.Equal(new[] { ("f.csv:Plate:H", "Heat Transfer Coefficient"), ("f.csv:Plate:T", "Temperature"), ("g.csv:Fin:Q", "Heat Rate") },
                participant.Variables.Select(v => (v.DisplayText, v.PhysicalType)));
        }

        [Fact]
        public void NonAxdtFileGivesNoParticipantAndLeavesNoTemporaryContainer()
        {
            var file = Upstream(Write("ext.xml", string.Format(Axdt, "CSV")));
            // Comparing the count before and after holds even if earlier tests in the session left
            // temporary containers behind.
            int before = Session.Current.Project.GetContainersByType("ignore:TempExtDataCDIContainer").Count;
            // With FormatType CSV, BuildExtDataParticipant returns null and no participant is
            // built.
            Assert.Null(new MapperInterface(file).BuildExtDataParticipant(file));
            Assert.Equal(before, Session.Current.Project.GetContainersByType("ignore:TempExtDataCDIContainer").Count);
        }
    }
}
