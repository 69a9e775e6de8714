/*
 * Drives the external data and external model add-in commands through a journal runner, then
 * checks the results in the project's data model, in the written output files and in the captured
 * console text. Each test instance gets its own temporary input folder and runner, and Dispose
 * exits the runner and deletes the folder. Journal lines bind results to variables such as $setup,
 * $file and $prop, and later Run calls on the same runner reuse them. So Property, Columns and
 * SetColumn only work after AddDelimitedFile or another run that created a load setup. Run fails
 * the test, showing the captured output, when any journal line fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalLoad.Core;
using Melmedex.ExternalLoad.Core.Commands;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Host;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P044
{
    /// <summary>The External Data and External Model jobs through the start, with the outside programs' stand-ins.</summary>
    public class ExternalLoadJobTests : IDisposable
    {
        /// <summary>
        /// Container type names of the two setups, used by Setup to find the one container of each
        /// kind.
        /// </summary>
        private const string LoadSetup = "Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup";
        private const string ModelSetup = "Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup";
        /// <summary>
        /// A unique folder per test instance, so input files of separate tests do not clash; Write
        /// places every input file here.
        /// </summary>
        private readonly string input = Path.Combine(Path.GetTempPath(), "extload-input-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Collects everything the runner prints; Run uses it as the failure message, and the
        /// error-path tests search it for messages.
        /// </summary>
        private readonly StringWriter output = new StringWriter();
        private readonly JournalRunner runner;

        public ExternalLoadJobTests()
        {
            Directory.CreateDirectory(input);
            // The runner starts only after the folder exists, and it writes to the same output
            // writer for its whole life.
            runner = HostRun.Start(output);
        }

        public void Dispose()
        {
            runner.Exit();
            // The recursive delete removes every input file written during the test along with the
            // folder.
            Directory.Delete(input, true);
        }

        private Project Project { get { return runner.Session.Project; } }

        /// <summary>
        /// The root command context used by every direct data-model read and write below and by the
        /// InvokeAndWait calls.
        /// </summary>
        private IFullContext Context { get { return runner.Session.CommandManager.RootContext; } }

        private void Run(params string[] lines)
        {
            // runner.Run returns the number of failed lines, which other tests compare with 0 and
            // 1, so any failure fails the test and shows all output gathered so far.
            Assert.True(runner.Run(lines) == 0, output.ToString());
        }

        private string Write(string name, string text)
        {
            // File.WriteAllText overwrites an earlier file of the same name; the full path is
            // returned for a journal FilePath= argument.
            string path = Path.Combine(input, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Single throws when there is no container of the type or more than one, so a test that
        /// makes two setups of one kind fails here.
        /// </summary>
        private DataContainerReference Setup(string type) { return Project.GetContainersByType(type).Single(); }

        /// <summary>
        /// Expects exactly one data reference of the type in the container and throws otherwise.
        /// </summary>
        private DataReference Single(DataContainerReference container, string type) { return Project.GetDataReferencesByType(container, type).Single(); }

        /// <summary>A setup $setup with a comma-delimited file $file (its property $prop) whose first line is a header.</summary>
        private void AddDelimitedFile(string text)
        {
            Run("ExternalLoad.CreateSetupContainer Name=ELD -> setup",
                "ExternalLoad.AddDataFile Container=$setup.CreatedContainer FilePath=" + Write("loads.csv", text) + " -> file",
                "ExternalLoad.GetExternalLoadFileDataProperty FileData=$file -> prop",
                "ExternalLoad.SetFormatType FileData=$file FileDataProperty=$prop Type=Delimited",
                "ExternalLoad.SetDelimiterType FileData=$file FileDataProperty=$prop Delimiter=Comma DelimiterString=\",\"",
                "ExternalLoad.SetStartImportAtLine FileData=$file FileDataProperty=$prop LineNumber=2");
        }

        /// <summary>The file data property of the setup's (first) data file.</summary>
        private DataReference Property()
        {
            // First picks the earliest listed file data when the setup holds several, while the
            // setup itself must be unique.
            DataReference file = Project.GetDataReferencesByType(Setup(LoadSetup), "ExternalLoadFileData").First();
            return DataModelHelper.GetProperty<DataReference>(Context, file, "FileDataProperty");
        }

        /// <summary>
        /// The column list is read fresh on each call; the tests index it by the file's column
        /// order.
        /// </summary>
        private List<DataReference> Columns() { return DataModelHelper.GetProperty<List<DataReference>>(Context, Property(), "ColumnsData"); }

        private void SetColumn(DataReference column, string dataType)
        {
            // Goes through the command rather than a plain property write, so an unknown type such
            // as Colour throws, as DataTypesMapToQuantities shows.
            SetColumnDataType.InvokeAndWait(Context, Property(), column, dataType);
        }

        /// <summary>
        /// Reads the Location property straight from the project as a string path, used to open the
        /// written output files.
        /// </summary>
        private string Location(DataReference file) { return (string)Project.GetProperty(file, "Location"); }

        private DataReference Get(DataReference data, string property) { return DataModelHelper.GetProperty<DataReference>(Context, data, property); }

        /// <summary>Refreshes the setup with the main files of all its entries and gives their outputs' Dirty flags.</summary>
        private IEnumerable<bool> RefreshAll(string setupType, string entryType, Action<DataContainerReference, ReadOnlyCollection<DataReference>> refresh)
        {
            // The entries are listed once and reused, so the refresh input and the Dirty flags
            // read afterwards follow the same order.
            List<DataReference> entries = Project.GetDataReferencesByType(Setup(setupType), entryType).ToList();
            // Each entry's File reference goes to the refresh delegate in a read-only list.
            refresh(Setup(setupType), entries.Select(e => Get(e, "File")).ToList().AsReadOnly());
            // The Select is lazy: Dirty is read when the caller enumerates the result, after the
            // refresh has returned, in entry order.
            return entries.Select(e => DataModelHelper.GetProperty<bool>(Context, Get(e, "Output"), "Dirty"));
        }

        /// <summary>
        /// Runs no journal lines; only the template table of the started host is read.
        /// </summary>
        [Fact]
        public void BothSetupTemplatesGetTheirTransfer()
        {
            var templates = runner.Session.TemplateRepository.ComponentTemplates;
            Assert.Equal("Data Mapping Data", templates["ExternalLoadSetupCellTemplate"].DefaultTransferName);
            Assert.Equal("Model Creation Data", templates["ExternalModelSetupCellTemplate"].DefaultTransferName);
        }

        [Fact]
        public void DescribedDataFileIsWrittenToExternalLoadDataOnUpdate()
        {
            // A header and two data rows give four columns: x, y, z and pressure.
            AddDelimitedFile("x,y,z,pressure\n0,0,0,101.3\n0.5,0,0,102.1\n");
            List<DataReference> columns = Columns();
            Assert.Equal(4, columns.Count);
            string[] types = { "X Coordinate", "Y Coordinate", "Z Coordinate", "Pressure" };
            // Sets the four columns in order to the three coordinates and pressure.
            for (int i = 0; i < 4; i++) SetColumn(columns[i], types[i]);
            // The length unit mm is set after the data types and before UpdateSetup writes the
            // transfer file.
            Run("ExternalLoad.SetLengthUnit FileDataProperty=$prop Unit=mm",
                "ExternalLoad.UpdateSetup Container=$setup.CreatedContainer");

            // The setup holds one ExternalDataOutput whose TransferFile is the written XML file.
            var transfer = Project.Bind<ExternalDataOutput>(Single(Setup(LoadSetup), "ExternalDataOutput")).TransferFile;
            // Expects exactly one FileDataProperty element in the transfer XML.
            XElement property = XDocument.Load(Location(transfer)).Descendants("FileDataProperty").Single();
            Assert.Equal("Delimited", (string)property.Attribute("FormatType"));
            Assert.Equal("2", (string)property.Attribute("StartImportAtLine"));
            // Each ColumnData is flattened to type:unit:identifier. The coordinates take mm and an
            // empty identifier, while pressure takes Pa and the numbered identifier Pressure1.
            Assert.Equal(new[] { "X Coordinate:mm:", "Y Coordinate:mm:", "Z Coordinate:mm:", "Pressure:Pa:Pressure1" },
                property.Descendants("ColumnData").Select(c => c.Attribute("DataType").Value + ":" + c.Attribute("Unit").Value + ":" + c.Attribute("Identifier").Value));
        }

        [Fact]
        public void EcadTraceFileIsConvertedByTheTranslatorOnUpdate()
        {
            // The .anf file holds two net lines and gets no format settings; UpdateSetup runs the
            // conversion.
            Run("ExternalLoad.CreateSetupContainer Name=ELD -> setup",
                "ExternalLoad.AddDataFile Container=$setup.CreatedContainer FilePath=" + Write("board.anf", "net VCC 0 0 10 0\nnet GND 0 1 10 1\n") + " -> board",
                "ExternalLoad.UpdateSetup Container=$setup.CreatedContainer");

            // bool_ is the converted file's reference, taken from the single
            // ExternalLoadFileDataOutput.
            DataReference bool_ = Project.Bind<Melmedex.ExternalLoad.Core.DataModel.DataObjects.ExternalLoadFileDataOutput>(
                Single(Setup(LoadSetup), "ExternalLoadFileDataOutput")).File;
            // The first output line is skipped; each following line is an input line prefixed with
            // a running trace number, 1 and then 2.
            Assert.Equal(new[] { "trace 1 net VCC 0 0 10 0", "trace 2 net GND 0 1 10 1" }, File.ReadAllLines(Location(bool_)).Skip(1));
            // A companion file with the same name and the extension .info records the trace count,
            // here 2.
            Assert.Contains("traces 2", File.ReadAllLines(Path.ChangeExtension(Location(bool_), "info")));
        }

        [Fact]
        public void TranslatorErrorsFailTheUpdate()
        {
            // The .anf input holds only a line break, so it has no traces.
            Run("ExternalLoad.CreateSetupContainer Name=ELD -> setup",
                "ExternalLoad.AddDataFile Container=$setup.CreatedContainer FilePath=" + Write("empty.anf", "\n") + " -> board");
            // Called on runner.Run directly, because one failed line is the expected result here.
            Assert.Equal(1, runner.Run(new[] { "ExternalLoad.UpdateSetup Container=$setup.CreatedContainer" }));
            // The message names the file and reaches the captured output.
            Assert.Contains("empty.anf holds no traces.", output.ToString());
        }

        [Fact]
        public void ModelFileTakesItsFormatFromTheParserConfiguration()
        {
            // Two files with different extensions are added and the setup is updated; each file's
            // source follows from its extension.
            Run("ExternalModel.CreateSetupContainer Name=EM -> model",
                "ExternalModel.AddDataFile Container=$model.CreatedContainer FilePath=" + Write("bracket.inp", "*NODE\n1, 0, 0, 0\n") + " -> inp",
                "ExternalModel.AddDataFile Container=$model.CreatedContainer FilePath=" + Write("bracket.bdf", "GRID,1,,0,0,0\n") + " -> bdf",
                "ExternalModel.UpdateSetup Container=$model.CreatedContainer");
            // An unknown extension fails the add with one failed line; the count of two sources
            // below shows that nothing was added.
            Assert.Equal(1, runner.Run(new[] { "ExternalModel.AddDataFile Container=$model.CreatedContainer FilePath=" + Write("bracket.xyz", "1 0 0 0\n") }));
            Assert.Contains("File format is not supported", output.ToString());

            DataContainerReference model = Setup("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup");
            var sources = Project.GetDataReferencesByType(model, "ExternalModelFileData")
                .Select(f => DataModelHelper.GetProperty<DataReference>(Context, f, "FileDataProperty"))
                .Select(p => DataModelHelper.GetProperty<string>(Context, p, "ApplicationSource"));
            // The sources follow the order in which the files were added, .inp first and then
            // .bdf.
            Assert.Equal(new[] { "Abaqus", "Nastran" }, sources);
        }

        [Fact]
        public void InsertedModelFileTakesTheRequestedPlace()
        {
            // The .inp file is added first, then the .bdf file is inserted at index 0, ahead of
            // it.
            Run("ExternalModel.CreateSetupContainer Name=EM -> model",
                "ExternalModel.AddDataFile Container=$model.CreatedContainer FilePath=" + Write("a.inp", "*NODE\n1, 0, 0, 0\n"),
                "ExternalModel.InsertDataFile Container=$model.CreatedContainer Index=0 FilePath=" + Write("b.bdf", "GRID,1,,0,0,0\n"));
            // The order is read from the FilesData list of the single ExternalModelData.
            var sources = DataModelHelper.GetProperty<List<DataReference>>(Context, Single(Setup(ModelSetup), "ExternalModelData"), "FilesData")
                .Select(f => DataModelHelper.GetProperty<DataReference>(Context, f, "FileDataProperty"))
                .Select(p => DataModelHelper.GetProperty<string>(Context, p, "ApplicationSource"));
            // The inserted file comes first.
            Assert.Equal(new[] { "Nastran", "Abaqus" }, sources);
        }

        [Fact]
        public void DataTypesMapToQuantities()
        {
            // A one-row file gives a file data property to query.
            AddDelimitedFile("r,theta,z\n1,0,0\n");
            DataReference prop = Property();
            // In the default coordinate system, Y Coordinate is a length.
            Assert.Equal("Length", SetColumnDataType.GetQuantityTypeForDataType(Context, prop, "Y Coordinate"));
            // Switched directly on the property; under cylindrical coordinates the same data type
            // maps to an angle.
            DataModelHelper.SetProperty(Context, prop, "CoordinateSystemType", CoordinateSystemType.Cylindrical);
            Assert.Equal("Angle", SetColumnDataType.GetQuantityTypeForDataType(Context, prop, "Y Coordinate"));
            Assert.Equal("Specific Weight", SetColumnDataType.GetQuantityTypeForDataType(Context, prop, "Body Force Density"));
            // Not Used gives an empty string, while an unknown type gives null further down; the
            // two cases differ.
            Assert.Equal(string.Empty, SetColumnDataType.GetQuantityTypeForDataType(Context, prop, "Not Used"));
            // A field variable of the engineering data toolbox takes its own quantity.
            Assert.Equal("Angle", SetColumnDataType.GetQuantityTypeForDataType(Context, prop, "Shear Angle"));
            Assert.Null(SetColumnDataType.GetQuantityTypeForDataType(Context, prop, "Colour"));
            // Any exception type is accepted, and ToString is searched so that the message may
            // also sit in an inner exception.
            Exception error = Assert.ThrowsAny<Exception>(() => SetColumn(Columns()[0], "Colour"));
            Assert.Contains("Data type Colour provided is invalid.", error.ToString());
        }

        [Fact]
        public void ColumnsOfOneTypeAreNumberedAndTakeTheUnitSystemsUnit()
        {
            // Two pressure columns and one temperature column.
            AddDelimitedFile("p1,p2,t\n1,2,3\n");
            List<DataReference> columns = Columns();
            SetColumn(columns[0], "Pressure");
            SetColumn(columns[1], "Pressure");
            SetColumn(columns[2], "Temperature");
            // Identifiers count per data type in column order: the second Pressure gets 2, while
            // Temperature starts again at 1.
            Assert.Equal(new[] { "Pressure1", "Pressure2", "Temperature1" }, columns.Select(c => DataModelHelper.GetProperty<string>(Context, c, "Identifier")));
            // Units come from the unit system in use: Pa for pressure and K for temperature.
            Assert.Equal(new[] { "Pa", "Pa", "K" }, columns.Select(c => DataModelHelper.GetProperty<string>(Context, c, "Unit")));
        }

        [Fact]
        public void AxdtColumnHeadersGiveQuantityAndUnit()
        {
            // The unit is the bracketed text at the end of the header.
            Assert.Equal("K", AXDTFormatHelper.ParseUnitType("Temperature", "Temperature (Temperature) [K]"));
            // Empty brackets give Unknown.
            Assert.Equal("Unknown", AXDTFormatHelper.ParseUnitType("Temperature", "Temperature (Temperature) []"));
            // An empty quantity type gives Unknown even when the header names a unit.
            Assert.Equal("Unknown", AXDTFormatHelper.ParseUnitType("", "Temperature [K]"));
            Assert.True(AXDTFormatHelper.IsUnitInQuantityType("Length", "foot"));
            // MM matches as well, so the unit match ignores case.
            Assert.True(AXDTFormatHelper.IsUnitInQuantityType("Length", "MM"));
            Assert.False(AXDTFormatHelper.IsUnitInQuantityType("Length", "Pa"));
        }

        [Fact]
        public void ScaleExpressionsAreCheckedAgainstTheDimensions()
        {
            // Three columns give X, Y and Z, which the scale expressions refer to by name.
            AddDelimitedFile("x,y,z\n0,0,0\n");
            DataReference prop = Property();
            // 2*x+z uses z, so it is invalid while only two dimensions are in use.
            DataModelHelper.SetProperty(Context, prop, "ScaleX", "2*x+z");
            // 1/(y-1) uses only y and stays valid in two dimensions.
            DataModelHelper.SetProperty(Context, prop, "ScaleY", "1/(y-1)");
            // Validity is checked again when the dimension type changes, after the expressions
            // were set.
            Run("ExternalLoad.SetDimensionType FileDataProperty=$prop Dimensions=Dimension2D");
            Assert.False(DataModelHelper.GetProperty<bool>(Context, prop, "ScaleXValid"));
            Assert.True(DataModelHelper.GetProperty<bool>(Context, prop, "ScaleYValid"));
            // Back in 3D, the same expression becomes valid.
            Run("ExternalLoad.SetDimensionType FileDataProperty=$prop Dimensions=Dimension3D");
            Assert.True(DataModelHelper.GetProperty<bool>(Context, prop, "ScaleXValid"));
        }

        [Fact]
        public void RefreshMarksEveryChangedFileDirty()
        {
            // Each setup gets two files; the load setup is updated and the model setup is not.
            Run("ExternalLoad.CreateSetupContainer Name=ELD -> setup",
                "ExternalLoad.AddDataFile Container=$setup.CreatedContainer FilePath=" + Write("a.anf", "net VCC 0 0 10 0\n"),
                "ExternalLoad.AddDataFile Container=$setup.CreatedContainer FilePath=" + Write("b.anf", "net GND 0 1 10 1\n"),
                "ExternalLoad.UpdateSetup Container=$setup.CreatedContainer",
                "ExternalModel.CreateSetupContainer Name=EM -> model",
                "ExternalModel.AddDataFile Container=$model.CreatedContainer FilePath=" + Write("a.inp", "*NODE\n1, 0, 0, 0\n"),
                "ExternalModel.AddDataFile Container=$model.CreatedContainer FilePath=" + Write("b.inp", "*NODE\n1, 0, 0, 0\n"));
            // Refreshing the updated load setup with its own files marks both outputs dirty.
            Assert.Equal(new[] { true, true }, RefreshAll(LoadSetup, "ExternalLoadFileData", (c, files) => RefreshSetup.InvokeAndWait(Context, c, null, files)));
            // The model outputs are first cleared to false, so the true values below can come only
            // from the refresh.
            foreach (DataReference entry in Project.GetDataReferencesByType(Setup(ModelSetup), "ExternalModelFileData"))
                DataModelHelper.SetProperty(Context, Get(entry, "Output"), "Dirty", false);
            // The model refresh uses its own RefreshSetup command from another namespace, called
            // the same way.
            Assert.Equal(new[] { true, true }, RefreshAll(ModelSetup, "ExternalModelFileData", (c, files) => Melmedex.ExternalModel.Core.Commands.RefreshSetup.InvokeAndWait(Context, c, null, files)));
        }

        [Fact]
        public void UpperCaseExtensionGivesItsFormatInATurkishCulture()
        {
            // The current culture is saved and restored in finally, so the rest of the thread
            // keeps it.
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
                Run("ExternalLoad.CreateSetupContainer Name=ELD -> setup",
                    "ExternalLoad.AddDataFile Container=$setup.CreatedContainer FilePath=" + Write("BOARD.SIP", "net VCC 0 0 10 0\n"));
            }
            finally { CultureInfo.CurrentCulture = culture; }
            // Read after the culture is restored; only the add ran under tr-TR.
            Assert.Equal(FormatType.Sip, DataModelHelper.GetProperty<FormatType>(Context, Property(), "FormatType"));
        }
    }
}
