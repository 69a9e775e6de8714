/*
 * Default context-menu action for a VistaTF Solution container that shows the solver's text output
 * in a read-only window. Invoke follows the solution's ResultsFile data reference to its Location
 * path and swaps the extension for .scn. It reads that file as ASCII and shows it in an 800 by 800
 * window with a fixed-width text box that does not wrap. Each window is registered with
 * SolverOutputWindowCollector under the container, so closing the workspace or reverting the
 * project closes it. GuiItemCallBack uses the same visible and enabled rules as Continue
 * Calculation.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;
using Melmedex.Utilities;
using Microsoft.Win32.SafeHandles;
using System.IO;
using System.Text;

namespace Melmedex.VistaTF.Gui.Gui
{
    [GuiOperation("View Solver Output", ImageName = "vistatf", AllowNestedOperations = true, IsNestableOperation = true)]
    [Visibility(AttributeOptions.HiddenFromGui | AttributeOptions.HiddenFromMultiSelection | AttributeOptions.Default)]
    [ApplicableView(ApplicableViews.ProjectSchematic)]
    [ContextMenuEntry(Priority = 1.0f, IsDefault = true)]
    public class ViewSolverOutput : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext operationContext)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(operationContext.View,
                operationContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution");
            if (dataContainer == null)
            {
                return;
            }

            DataReference results = null;

            // This read lock covers only the lookup in the solution container; the results
            // reference is read further down under a lock on its own Container.
            using (operationContext.CommandContext.ContainerReadLock(dataContainer))
            {
                // First() assumes the container holds at least one VistaTFSolution data reference.
                var dataRef = operationContext.CommandContext.Project.GetDataReferencesByType(dataContainer, "VistaTFSolution").First();
                results = operationContext.CommandContext.Project.GetProperty(dataRef, "ResultsFile") as DataReference;
            }

            // One message serves all three failures (no results reference, no Location, no .scn
            // file), and each exception is tagged with the solution container.
            string outputUnavailableMsg = Message.Format("The solution output is unavailable.");
            if (results == null)
            {
                var exception = new UserReadableFailureException(outputUnavailableMsg);
                exception.SetDataContainerReference(dataContainer);
                throw exception;
            }

            string solverResultsPath = null;
            using (operationContext.CommandContext.ContainerReadLock(results.Container))
            {
                solverResultsPath = operationContext.CommandContext.Project.GetProperty(results, "Location") as string;
            }

            if (string.IsNullOrEmpty(solverResultsPath))
            {
                var exception = new UserReadableFailureException(outputUnavailableMsg);
                exception.SetDataContainerReference(dataContainer);
                throw exception;
            }

            // Example: a Location of run/case.res gives run/case.scn; a Location with no extension
            // simply gets .scn appended.
            string scriptFileResultsPath = Path.ChangeExtension(solverResultsPath, ".scn");
            if (!File.Exists(scriptFileResultsPath))
            {
                var exception = new UserReadableFailureException(outputUnavailableMsg);
                exception.SetDataContainerReference(dataContainer);
                throw exception;
            }
            StringBuilder solverMessage = new StringBuilder();

            // Lines are read one by one and a newline is added after each, so the text keeps its
            // line breaks; ASCII decoding turns any byte above 127 into '?'.
            using (StreamReader sr = new StreamReader(scriptFileResultsPath, System.Text.Encoding.ASCII))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    solverMessage.AppendLine(line);
                }
            }

            Window win = new Window();
            // The window is registered before it is shown, under a read lock on the solution
            // container taken from the current query context.
            using (CurrentContext.AsQueryContext.ContainerReadLock(dataContainer))
            {
                SolverOutputWindowCollector.instance.AddWindow(dataContainer, win);
            }

            win.Text = "Solver Output";
            // The window opens at the top-left corner of the main frame window.
            win.Top = operationContext.Workspace.FrameWindow.Window.Top;
            win.Left = operationContext.Workspace.FrameWindow.Window.Left;
            win.Height = 800;
            win.Width = 800;

            var rtb = new RichTextBox();
            rtb.ScrollBarPolicy = RichTextBoxScrollBars.HorizontalAndVertical;
            // With no wrapping and a fixed-width font, each line of solver output stays on one
            // line and its columns stay aligned.
            rtb.WordWrapEnabled = false;
            rtb.Font = new Font(@"Courier New", 10.0f);
            rtb.Text = solverMessage.ToString();
            rtb.IsReadOnly = true;

            win.Add(rtb);
            win.Show();
        }
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            var dataContainer = GuiAddin.GetSelectedContainerByEntityType(guiInformation.View,
                guiInformation.QueryContext.Project, "Melmedex.VistaTF.DataModel.DataModelAddin:VistaTF Solution");
            if (dataContainer == null)
            {
                guiInformation.Visible = false;
                return;
            }
            guiInformation.Visible = true;
            DataReference dataRef = null;
            // This is the same lookup Invoke makes first, so the entry is enabled only when Invoke
            // can get past its first check.
            using (guiInformation.QueryContext.ContainerReadLock(dataContainer))
            {
                var dataReferences = guiInformation.QueryContext.Project.GetDataReferencesByType(dataContainer, "VistaTFSolution");
                var dataReference = dataReferences.First();
                dataRef = guiInformation.QueryContext.Project.GetProperty(dataReference, "ResultsFile") as DataReference;
            }
            if (dataRef != null)
            {
                guiInformation.Enabled = true;
                return;
            }
            guiInformation.Enabled = false;
        }
    }
}
