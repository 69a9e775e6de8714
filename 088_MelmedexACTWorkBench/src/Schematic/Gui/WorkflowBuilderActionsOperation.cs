/*
 * Provides the Workflow Actions toolbar dropdown and the Publish Workflow and Reset Workflow
 * entries, which attach to it through MenuLocationString, plus the dialog that asks for the
 * published name. Each of the three operations is shown and enabled only while the view's
 * workspace uses the ACTBuilderLayout layout. Publishing asks for a name and sends the workflow
 * blocks of the ACTWorkflowBuilder view to PublishWorkflowCommand. On success it closes the
 * current tab; on failure it reports an error and keeps the tab open. Resetting hands off to
 * DefineNewWorkflowOperation.
 */
using System;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Attributes;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Toolkit.Drawing;

using Melmedex.ACT.WorkBench.Schematic.UI;

namespace Melmedex.ACT.WorkBench.Schematic.Gui
{
    /// <summary>
    /// Workflow Builder Actions Operation
    /// </summary>
    [GuiOperation("Workflow Actions")]
    [ToolbarDropDownButton("", Location = ToolbarItemBaseAttribute.ToolBarLocation.Right, ShowText = true, ToolTipText = "Actions related to workflow construction.")]
    [Visibility(AttributeOptions.Default | AttributeOptions.ContextMenuEntry | AttributeOptions.ToolbarEntry)]
    public class WorkflowBuilderActionsOperation : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
        }

        /// <summary>
        /// Gui item callback
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The dropdown's Invoke does nothing; the dropdown hosts the two entries below and
            // starts hidden and disabled until the layout check passes.
            context.Enabled = false;
            context.Visible = false;

            // The null check on View comes first so Workspace is never read from a missing view;
            // the layout name must match exactly.
            if (context.View != null && context.View.Workspace.Layout == "ACTBuilderLayout")
            {
                context.Enabled = true;
                context.Visible = true;
            }
        }
    }

    /// <summary>
    /// Publish Workflow Operation
    /// </summary>
    [GuiOperation("Publish Workflow", ImageName = "export", IsNestableOperation = false)]
    [ToolbarButtonMenuEntry("", MenuLocationString = "Workflow Actions", Location = ToolbarItemBaseAttribute.ToolBarLocation.Right, ShowText = true, ToolTipText = "Publishes the workflow preview into Workbench.")]
    [Visibility(AttributeOptions.Default | AttributeOptions.ContextMenuEntry | AttributeOptions.ToolbarEntry)]
    public class PublishWorkflowOperation : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // A new dialog per invocation means WorkflowName starts null each time, so a name from
            // an earlier publish cannot carry into this one.
            PublishWorkflowDialog publishDialog = new PublishWorkflowDialog();
            // The main window is unwrapped to a toolkit Window, which is both the dialog's owner
            // and the source of the bounds used for centring.
            Melmedex.UI.Toolkit.Window mainWindow = (Melmedex.UI.Toolkit.Window)(Melmedex.UI.Toolkit.Control)((FrameWindow)UIManager.Instance.MainWindow).Window;
            Melmedex.UI.Toolkit.Drawing.Rectangle mwr = mainWindow.Bounds;
            Melmedex.UI.Toolkit.Drawing.Rectangle pdr = publishDialog.Bounds;
            // Manual start location lets the Location computed below take effect.
            publishDialog.StartLocation = Dialog.DialogStartLocation.Manual;
            // Centres the dialog over the main window, offset by the window's Left/Top.
            // For example, a 1000x800 window at (0, 0) and a 320x200 dialog give (340, 300);
            // the location is screen-relative and includes the window's position.
            publishDialog.Location = new Melmedex.UI.Toolkit.Drawing.Point(mwr.Left + (mwr.Right - mwr.Left) / 2 - (pdr.Right - pdr.Left) / 2,
                                                                  mwr.Top + (mwr.Bottom - mwr.Top) / 2 - (pdr.Bottom - pdr.Top) / 2);
            // Publishing runs only if the Publish button was pressed. WorkflowName is null
            // otherwise.
            publishDialog.ShowDialog(mainWindow);
            if (publishDialog.WorkflowName == null)
            {
                return;
            }

            // An empty name box yields an empty string, not null, so publishing still proceeds
            // with it.
            string name = publishDialog.WorkflowName;

            // The tab is captured before publishing, so the tab closed afterwards is the one that
            // was current when the operation started.
            Melmedex.UI.Toolkit.Tab2 tab = context.Workspace.CurrentTab.Tab;
            Melmedex.UI.Toolkit.TabControlTabClosedEventArgs close = new Melmedex.UI.Toolkit.TabControlTabClosedEventArgs(tab);

            // If the view is not a WorkflowBuilderView, the as-cast gives null and
            // GetWorkflowBlocks throws inside the try, which lands in the error branch.
            WorkflowBuilderView workflowBuilderView = context.Workspace.GetView("ACTWorkflowBuilder", true) as WorkflowBuilderView;
            
            bool doClose = true;
            try
            {
                // InvokeAndWait blocks until the command ends, so doClose reflects its outcome
                // before the tab is touched.
                ACT.WorkBench.Schematic.Commands.PublishWorkflowCommand.InvokeAndWait(name, workflowBuilderView.GetWorkflowBlocks());
            }
            catch (Exception ex)
            {
                doClose = false;
                // On failure the message is posted to the session and the tab stays open with its
                // blocks.
                Melmedex.Core.Messaging.Session.PublishError(null, "Puiblishing Workflow", "Workflow Builder", "An error occured while publishing workflow", ex.Message);
            }

            if (doClose)
            {
                // Reflection calls the tab control's non-public instance method ProcessTabClosed
                // with the prepared close arguments, closing the builder tab through the control's
                // own close path.
                tab.ParentTabControl.GetType().GetMethod("ProcessTabClosed", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(tab.ParentTabControl, new object[] { close });
            }
        }

        /// <summary>
        /// Gui item callback
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Enabled = false;
            context.Visible = false;

            if (context.View != null && context.View.Workspace.Layout == "ACTBuilderLayout")
            {
                context.Enabled = true;
                context.Visible = true;
            }
        }
    }

    /// <summary>
    /// Reset Worflow Operation
    /// </summary>
    [GuiOperation("Reset Workflow", ImageName = "clear", IsNestableOperation = false, AllowNestedOperations = true)]
    [ToolbarButtonMenuEntry("", MenuLocationString = "Workflow Actions", Location = ToolbarItemBaseAttribute.ToolBarLocation.Right, ShowText = true, ToolTipText = "Resets the workflow preview.")]
    [Visibility(AttributeOptions.Default | AttributeOptions.ContextMenuEntry | AttributeOptions.ToolbarEntry)]
    public class ResetWorkflowOperation : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // Reset has no logic of its own; it runs DefineNewWorkflowOperation through the UI
            // manager.
            UIManager.Instance.InvokeOperation(typeof(DefineNewWorkflowOperation));
        }

        /// <summary>
        /// Gui item callback
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Same layout gate as the other two operations.
            context.Enabled = false;
            context.Visible = false;

            if (context.View != null && context.View.Workspace.Layout == "ACTBuilderLayout")
            {
                context.Enabled = true;
                context.Visible = true;
            }
        }
    }

    /// <summary>
    /// PublishWorkflowDialog
    /// </summary>
    public class PublishWorkflowDialog : Dialog
    {
        #region Fields

        private TableLayoutPanel _mainPanel;
        private TextBox _nameBox;

        #endregion // Fields

        /// <summary>
        /// Constructor
        /// </summary>
        public PublishWorkflowDialog()
        {
            Initialize();

            Text = "Publish Workflow...";
            // Fixed 320 by 200 size; rows 1 and 3 stay empty as spacing between the title, the
            // name row and the Publish button.
            MinimumSize = MaximumSize = new Size(320, 200);
        }

        /// <summary>
        /// Initializes the dialog controls
        /// </summary>
        private void Initialize()
        {
            _mainPanel = new TableLayoutPanel();
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);
            _mainPanel.Rows.Add(TableLayoutSizeType.Absolute, 30);

            _mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 100);
            _mainPanel.Columns.Add(TableLayoutSizeType.Absolute, 200);

            Label title = new Label("Publishing Settings");
            title.Font = new Font(title.Font.FamilyName, 14, FontStyle.Bold);
            _mainPanel.Controls.Add(title, 0, 0, 1, 2);

            Label nameBoxLabel = new Label("Workflow Name:");
            _mainPanel.Controls.Add(nameBoxLabel, 2, 0, 1, 1);
            _nameBox = new TextBox();
            _mainPanel.Controls.Add(_nameBox, 2, 1, 1, 1);

            Button addButton = new Button("Publish");
            addButton.Click += PublishButton_Click;
            _mainPanel.Controls.Add(addButton, 4, 0, 1, 2);

            SetControl(_mainPanel);
        }

        private void PublishButton_Click(object sender, Melmedex.UI.Toolkit.EventArgs args)
        {            
            // WorkflowName is set only here, so closing the dialog any other way leaves it null,
            // which the caller treats as a cancel.
            WorkflowName = _nameBox.Text;
            Close();
        }

        #region Properties

        public string WorkflowName { get; private set; }

        #endregion // Properties
    }
}
