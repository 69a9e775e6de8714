/*
 * Drives the spreadsheet add-in's menu operations and the Data view's outline through the field c.
 * Journal lines run as gui commands through c.Run, or the operation classes are invoked directly
 * with a GuiOperationContext. That context pairs a prepared view with the session's root command
 * context. Schematic and Data each clear a view's selection and select one object before returning
 * it, so an operation sees exactly that selection. The outline tests then read the Data view's
 * tree model back through several casts and set its checkbox cells as the view would.
 */
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.MSExcel.DataModel;
using Melmedex.MSExcel.GUI;
using Melmedex.ProjectSchematic.View;
using Melmedex.Tests.P056;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.UI.Workspaces;
using Xunit;

namespace Melmedex.Tests.P058
{
    /// <summary>The spreadsheet GUI add-in's menu operations and its outline's publish checkboxes.</summary>
    public class SpreadsheetGuiTests
    {
        private readonly SpreadsheetComponent c = new SpreadsheetComponent();

        /// <summary>
        /// Single throws unless the project holds exactly one Analysis container, so each test
        /// creates one before reading this. The lookup is repeated on every read.
        /// </summary>
        private DataContainerReference Container { get { return c.Project.GetContainersByType("Melmedex.MSExcel.Core.Addin:Analysis").Single(); } }

        /// <summary>
        /// The operation reads its selection from the given view and runs its commands in the
        /// session's root context.
        /// </summary>
        private GuiOperationContext Context(View view) { return new GuiOperationContext(view, c.Runner.Session.CommandManager.RootContext); }

        private View Schematic()
        {
            var view = UIManager.Instance.View;
            view.Selected.Clear();
            view.Selected.Add(Container);
            return view;
        }

        /// <summary>
        /// Reload File and Delete File take a file's DataReference from this view's selection
        /// rather than the container.
        /// </summary>
        private View Data(object selected)
        {
            View view = Workspace.Default.GetView("Data");
            view.Selected.Clear();
            view.Selected.Add(selected);
            return view;
        }

        [Fact]
        public void EditConfigurationShowsTheWorkpageAndTheFileMenusWaitForTheApplication()
        {
            // Add File is the only gui line given a file. The MSExcel.AddFile journal line
            // attaches the workbook anyway, so the later file operations and the final FileOf
            // check have a file to act on.
            int failed = c.Run(
                "MSExcel.CreateComponent Name=Analysis -> analysis",
                "gui \"Edit Configuration\" select=$analysis",
                "gui \"Add File\" select=$analysis file=\"" + c.Workbook + "\"",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\" -> file",
                "gui \"Reload File\" view=Data select=$file",
                "gui \"Open File in Excel\" select=$analysis",
                "gui \"Delete File\" view=Data select=$file");
            // Edit Configuration is the gui line expected to succeed: it switches the workspace
            // layout and opens a tab whose source is the container.
            Assert.Equal("MSExcellWorkpage", Workspace.Default.Layout);
            Assert.Equal(Container, Workspace.Default.CurrentTab.Source);
            // The platform has no spreadsheet application: the file operations are shown but not enabled.
            Assert.Equal(4, failed);
            // The four refused lines are Add File, Reload File, Open File in Excel and Delete
            // File, each reported once in the output, matching the four failures.
            Assert.Equal(4, c.Output.ToString().Split('\n').Count(l => l.Contains("is not available for this selection")));
            // Not null because the journal's MSExcel.AddFile attached the workbook and the refused
            // Delete File left it in place.
            Assert.NotNull(c.FileOf("Analysis"));
        }

        [Fact]
        public void TheFileOperationsAttachReloadAndDetachTheWorkbook()
        {
            Assert.Equal(0, c.Run("MSExcel.CreateComponent Name=Analysis"));
            // Behind the application check, as the menus would run them with the application installed.
            DialogAnswers.Clear();
            DialogAnswers.Add(c.Workbook);
            // AddFile takes the container from the schematic selection and the file path from the
            // queued answer.
            new AddFile().Invoke(Context(Schematic()));
            MSExcelFileDataObject file = c.FileOf("Analysis");
            Assert.Equal(c.Workbook, file.OriginalFilePath);

            DataReference fileRef = file.GetDataReference();
            // Reloading keeps the file attached; the Delete below then removes it, so FileOf
            // returns null.
            new ReloadFile().Invoke(Context(Data(fileRef)));
            Assert.NotNull(c.FileOf("Analysis"));

            new DeleteFile().Invoke(Context(Data(fileRef)));
            Assert.Null(c.FileOf("Analysis"));
        }

        [Fact]
        public void ThePublishCheckboxesPublishAndUnpublishARange()
        {
            int failed = c.Run(
                "Schematic.CreateSystemFromTemplate Template=\"Microsoft Office Excel\" -> sys",
                "Schematic.GetContainer System=$sys ComponentName=MSExcelComponentTemplate -> analysis",
                "MSExcel.GetExcelSetup Container=$analysis -> setup",
                "MSExcel.AddFile Setup=$setup FilePath=\"" + c.Workbook + "\"");
            // The output is the failure message, so a failing journal line shows its error.
            Assert.True(failed == 0, c.Output.ToString());
            var component = (DataObjectContainer)c.Project.GetContainerObject(Container, "test");
            MSExcelFileDataObject file = component.GetDataObjectsByType<MSExcelFileDataObject>().Single();
            // The named range the application would have read from the workbook.
            var range = new MSExcelRangeDataObject("Length", component) { CellRange = "Sheet1!$B$1", ExcelFile = file.GetDataReference(), Value = new Quantity(2) };
            range.ValueQuantityName = "Dimensionless";

            // Selecting the cell in the schematic shows its outline in the Data view.
            UIManager.Instance.EventManager.Publish(new UISelectionEvent(Schematic(), UISelectionChange.Replace));
            var tree = (ExcelTreeModel)((TreeTableAdapter)((DataView)Workspace.Default.GetView("Data")).TableModel).TreeModel;
            // The outline nests setup, then file, then range, and each Single expects exactly one
            // node at its level.
            TreeNodeInfo setupNode = tree.GetRoots(Container).Single();
            TreeNodeInfo fileNode = tree.GetChildren(setupNode).Single();
            TreeNodeInfo rangeNode = tree.GetChildren(fileNode).Single();
            Assert.Equal("Length", rangeNode.DisplayText);
            // Cells 0 and 1 are the Input and Output boxes, both unticked for a range not yet
            // published.
            Assert.Equal(new object[] { false, false }, rangeNode.Cells.Select(cell => cell.Value));

            // Ticking Input publishes the range as an input parameter; ticking Output moves it.
            tree.SetCellValue(rangeNode, 0, "True");
            Assert.True(range.IsPublished);
            Assert.False(range.IsOutput);
            tree.SetCellValue(rangeNode, 1, "True");
            Assert.True(range.IsPublished);
            Assert.True(range.IsOutput);
            // The node is fetched again so the checks read the outline as it stands after the
            // change, not the node taken before it.
            rangeNode = tree.GetChildren(fileNode).Single();
            // Ticking Output cleared Input, so only one box is ticked, and the node's image
            // switched to the output parameter icon.
            Assert.Equal(new object[] { false, true }, rangeNode.Cells.Select(cell => cell.Value));
            Assert.Equal("outputparameter", (string)rangeNode.Image);

            // Clearing the box unpublishes it.
            tree.SetCellValue(rangeNode, 1, "False");
            Assert.False(range.IsPublished);
            // "yes" is not a Boolean string, so SetCellValue throws FormatException.
            Assert.Throws<System.FormatException>(() => tree.SetCellValue(rangeNode, 0, "yes"));

            // Selecting nothing takes the outline off the Data view.
            View schematic = Schematic();
            schematic.Selected.Clear();
            // A Clear event with an empty selection leaves the Data view without a table model.
            UIManager.Instance.EventManager.Publish(new UISelectionEvent(schematic, UISelectionChange.Clear));
            Assert.Null(((DataView)Workspace.Default.GetView("Data")).TableModel);
        }
    }
}
