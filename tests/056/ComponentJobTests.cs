/*
 * Drives the spreadsheet add-in's component commands as journal lines, each test on a fresh
 * SpreadsheetComponent with its own host, project directory and workbook file. A test creates a
 * component named Analysis and binds it and its setup to journal variables. It then checks the
 * failure count Run returns, the setup and file data objects, and the workbook copy the add-in
 * keeps under the project's global folder. No spreadsheet application is present, so tests check
 * how the add-in reports that instead of reading ranges. Reset is also checked in a second host
 * that opens the saved project.
 */
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Host;
using Melmedex.MSExcel.DataModel;
using Melmedex.Tests.Host;
using Xunit;

namespace Melmedex.Tests.P056
{
    public class ComponentJobTests
    {
        [Fact]
        public void CreatesTheComponentWithItsSetupAndReportsTheApplicationMissing()
        {
            var c = new SpreadsheetComponent();
            // Set after the host started, yet read when these lines create the setup; finally
            // clears it so later tests do not see it.
            Environment.SetEnvironmentVariable("MELMEDEX_PREF_MSExcel_Setup_NamedRangesFilter", "P_");
            try
            {
                Assert.Equal(0, c.Run(
                    "MSExcel.CreateComponent Name=Analysis -> analysis",
                    "MSExcel.GetExcelSetup Container=$analysis",
                    "MSExcel.GetComponentStatus Container=$analysis"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_PREF_MSExcel_Setup_NamedRangesFilter", null);
            }
            MSExcelSetupDataObject setup = c.Component("Analysis").GetDataObjectsByType<MSExcelSetupDataObject>().Single();
            // The named range filter comes from the user's preference.
            Assert.Equal("P_", setup.NamedRangeKey);
            // Lines without a -> binding print their result as name = value into the output.
            Assert.Contains("ExcelSetup = MSExcelSetup:Analysis#1/Setup", c.Output.ToString());
            // The platform has no spreadsheet application, so the add-in reports it as not installed.
            Assert.Contains("State = NotInstalled", c.Output.ToString());
        }

        [Fact]
        public void AttachesACopyOfTheWorkbookToTheProject()
        {
            var c = new SpreadsheetComponent();
            Assert.Equal(0, c.Run(
                "MSExcel.CreateComponent Name=Analysis -> analysis",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\" -> file",
                "MSExcel.GetFile Setup=$setup",
                "MSExcel.GetRanges File=$file"));

            MSExcelFileDataObject file = c.FileOf("Analysis");
            Assert.Equal(c.Workbook, file.OriginalFilePath);
            // The data object holds only a reference; the project resolves it to the FileReference
            // of the copy.
            FileReference copy = (FileReference)c.Project.GetDataObject(file.FileReference);
            Assert.NotEqual(c.Workbook, copy.Location);
            // The add-in copies the workbook into the project's global folder and keeps the
            // original path only as OriginalFilePath.
            Assert.StartsWith(Path.Combine(c.Directory, "project", "global"), copy.Location);
            Assert.Equal(File.ReadAllText(c.Workbook), File.ReadAllText(copy.Location));
            Assert.Contains("File = MSExcelFile:Analysis#1/File", c.Output.ToString());
            // Without the application no named range can be read, which the command reports.
            Assert.Contains("does not contain any named range", c.Output.ToString());
            Assert.Contains("Ranges = []", c.Output.ToString());
        }

        [Fact]
        public void ASetupTakesOneWorkbookThatExists()
        {
            var c = new SpreadsheetComponent();
            Assert.Equal(2, c.Run(
                "MSExcel.CreateComponent Name=Analysis -> analysis",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + Path.Combine(c.Directory, "missing.xlsx") + "\"",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\"",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\""));

            Assert.Contains("error at line 3", c.Output.ToString());
            Assert.Contains("does not exist", c.Output.ToString());
            Assert.Contains("error at line 5", c.Output.ToString());
            Assert.Contains("A file has already been added", c.Output.ToString());
            Assert.NotNull(c.FileOf("Analysis"));
        }

        [Fact]
        public void DeletesTheWorkbookAndItsCopy()
        {
            var c = new SpreadsheetComponent();
            Assert.Equal(0, c.Run(
                "MSExcel.CreateComponent Name=Analysis -> analysis",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\" -> file"));
            // Read before deleting, since FileOf returns null afterwards.
            string copy = ((FileReference)c.Project.GetDataObject(c.FileOf("Analysis").FileReference)).Location;

            // $setup and $file from the earlier Run are still bound: journal variables last as
            // long as the runner.
            Assert.Equal(0, c.Run("MSExcel.DeleteFile Setup=$setup File=$file"));

            Assert.Null(c.FileOf("Analysis"));
            Assert.False(File.Exists(copy));
            Assert.Empty(c.Project.FileManager.CurrentFiles);
            // Only the copy and its registration go; the user's original workbook stays.
            Assert.True(File.Exists(c.Workbook));
        }

        [Fact]
        public void DuplicatesTheComponentWithACopyOfItsWorkbook()
        {
            var c = new SpreadsheetComponent();
            Assert.Equal(0, c.Run(
                "MSExcel.CreateComponent Name=Analysis -> analysis",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\""));
            DataContainerReference original = c.Project.GetContainersByType("Melmedex.MSExcel.Core.Addin:Analysis").Single();

            // The schematic invokes it with the new system's properties, which a journal line cannot write.
            var arguments = new ArgumentDictionary
            {
                { "Name", "Copy" },
                { "Container", original },
                { "AllSystemProperties", new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> { { "UniqueSystemDirectoryName", new System.Collections.Generic.List<string> { "XLS-1" } } } },
                { "UpstreamContainerMap", new System.Collections.Generic.Dictionary<DataContainerReference, DataContainerReference>() },
            };
            // UniqueSystemDirectoryName XLS-1 becomes the folder under global that holds the new
            // copy; the empty map gives the duplicate no upstream containers.
            c.Runner.Session.CommandManager.RootContext.InvokeAsync("MSExcel.DuplicateComponent", arguments).Wait();

            Assert.Single(c.Component("Copy").GetDataObjectsByType<MSExcelSetupDataObject>());
            FileReference copied = (FileReference)c.Project.GetDataObject(c.FileOf("Copy").FileReference);
            Assert.Equal(Path.Combine(c.Directory, "project", "global", "XLS-1", "calc.xlsx"), copied.Location);
            Assert.True(File.Exists(copied.Location));
            // The duplicate refers to a copy of its own, not to the original's file.
            Assert.NotEqual(c.FileOf("Analysis").FileReference, c.FileOf("Copy").FileReference);
        }

        [Fact]
        public void ResetDropsTheWorkbookAndStartsANewSetup()
        {
            var c = new SpreadsheetComponent();
            Assert.Equal(0, c.Run(
                "MSExcel.CreateComponent Name=Analysis -> analysis",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\"",
                "MSExcel.ResetComponent Container=$analysis",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\""));

            // Every registered file still belongs to a container, so the reset left no orphaned
            // copy of the first workbook.
            Assert.DoesNotContain(c.Project.FileManager.CurrentFiles, f => !((FileReference)c.Project.GetDataObject(f)).Containers.Any());
            Assert.Single(c.Component("Analysis").GetDataObjectsByType<MSExcelSetupDataObject>());
            // After the reset the setup takes a workbook again.
            Assert.NotNull(c.FileOf("Analysis"));
        }

        [Fact]
        public void ResetInALaterStartDropsTheOpenedProjectsWorkbook()
        {
            var c = new SpreadsheetComponent();
            string file = Path.Combine(c.Directory, "calc.wbpj");
            Assert.Equal(0, c.Run(
                "MSExcel.CreateComponent Name=Analysis -> analysis",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\"",
                "Project.Save FilePath=\"" + file + "\" Overwrite=true"));
            // The first host stops before the second starts; both share one output writer, so
            // their messages land in one place.
            c.Runner.Exit();

            // A later start opens the project: its registered files are the opened project's, and the reset drops the workbook.
            JournalRunner later = HostRun.Start(c.Output);
            Assert.Equal(0, later.Run(new[] { "Project.Open FilePath=\"" + file + "\"" }));
            // The first runner's journal variables do not exist in the new host, so the container
            // is found again and passed by name.
            DataContainerReference analysis = later.Session.Project.GetContainersByType("Melmedex.MSExcel.Core.Addin:Analysis").Single();
            MSExcelFileDataObject opened = ((DataObjectContainer)later.Session.Project.GetContainerObject(analysis, "test")).GetDataObjectsByType<MSExcelFileDataObject>().Single();
            string copy = ((FileReference)later.Session.Project.GetDataObject(opened.FileReference)).Location;
            Assert.True(File.Exists(copy));
            Assert.Equal(0, later.Run(new[] { "MSExcel.ResetComponent Container=" + analysis.Name }));
            // The reset deletes the copy the opened project registered, not only copies made in
            // the same session.
            Assert.False(File.Exists(copy), c.Output.ToString());
        }

        [Fact]
        public void UpdatingWithoutParametersSignalsTheOutputs()
        {
            var c = new SpreadsheetComponent();
            Assert.Equal(0, c.Run("MSExcel.CreateComponent Name=Analysis -> analysis"));
            bool generated = false;
            // Attached before the update, on a component that has no workbook.
            c.Component("Analysis").OutputsGenerated += (sender, e) => generated = true;

            Assert.Equal(0, c.Run("MSExcel.UpdateComponent Container=$analysis"));

            Assert.True(generated);
        }

        [Fact]
        public void DeletingTheComponentDeletesItsWorkbookCopy()
        {
            var c = new SpreadsheetComponent();
            Assert.Equal(0, c.Run(
                "MSExcel.CreateComponent Name=Analysis -> analysis",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\""));
            // Read before the delete, since the component and its file object are gone afterwards.
            string copy = ((FileReference)c.Project.GetDataObject(c.FileOf("Analysis").FileReference)).Location;

            Assert.Equal(0, c.Run("MSExcel.DeleteComponent Container=$analysis"));

            Assert.False(File.Exists(copy));
            // Deleting the component also clears the file manager's registrations.
            Assert.Empty(c.Project.FileManager.CurrentFiles);
        }
    }
}
