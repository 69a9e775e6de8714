namespace Melmedex.EngineeringData.Gui.Operations
{
    using Melmedex.Core.Commands;
    using Melmedex.EngineeringData.Commands;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.Gui.Models;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;
    using Melmedex.UI.Views;

    /// <summary>
    /// Toolbar toggle that flips the solver/analysis filter preference through a command. The check
    /// mark mirrors that preference.
    /// </summary>
    [ApplicableView(TabSourceType = Addin.EngineeringDataBackEndId)]
    [ToolbarButton(Priority = 30.5F, ToolTipText = "Filter Engineering Data for Physics, Analysis and Solver")]
    [GuiOperation("Filter Engineering Data", ImageName = "filter")]
    [Preferences("FilterEngineeringData", AttributePreferences.PinAdjustable)]
    [Visibility(AttributeOptions.Hide | AttributeOptions.ShowChecked | AttributeOptions.ShowMultipleSelected)]
    public class FilterButton : IGuiOperation, IGuiOperationContainer
    {
        #region define Operation

        public void Invoke(GuiOperationContext context)
        {
            // Sends the negation of the current preference, so each click toggles the filter. The
            // preference is global, not per workspace.
            EnableFilterForSolver.InvokeAndWait(context.CommandContext, !Preference.Instance.EnableFilterForAnalysisSystem);
        }

        /// <summary>
        /// Visibility rules match EngDataSourcesButton: there must be an active edit, the
        /// engineering data workpage layout, and a Data view bound to the OutlineModel.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            //this should be done by ToggleVisibilityContainerType attribute,
            //but currently it doesn't work for a workspace, so do it manually
            if (!EditEngineeringData.IsEditingED(context.Workspace))
            {
                context.Visible = context.Enabled = false;
                return;
            }

            // Only when launching Edit from the ED is active;
            // has to be done manually, because otherwise the button will appear in ALL contexts menus
            // (i.e. also Textbox, Combobox...) which obviously leads to a mess.
            if (context.View.Workspace.Layout != "EngineeringDataWorkpage")
            {
                context.Visible = context.Enabled = false;
                return;
            }

            TableView dataView = context.View.Workspace.GetView("Data") as TableView;
            if ((dataView != null) && object.ReferenceEquals(dataView.TableModel, OutlineModel.Instance(context.Workspace)))
            {
                context.Visible = context.Enabled = true;
            }
            else
            {
                context.Visible = context.Enabled = false;
            }

            //set the current state of the button
            context.Checked = Preference.Instance.EnableFilterForAnalysisSystem;
        }

        /// <summary>
        /// Formats the button label through the locale message table, passing a single empty
        /// argument.
        /// </summary>
        internal static string CaptureDictionaryStrings()
        {
            object[] args = { "" };
            string strLabel = string.Empty;
            strLabel = Melmedex.Core.Locale.Message.Format("Filter Engineering Data", args);
            return strLabel;
        }


        #endregion
    }
}
