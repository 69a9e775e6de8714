/*
 * Clears the update journal file registered on the selected Fluent TGrid container by calling
 * RegisterUpdateJournalFileCommand with an empty path. GuiItemCallBack uses the same checks as the
 * register operation but requires a journal file to be registered already. As a result, for a
 * given container at most one of the register and unregister items is visible.
 */
namespace Melmedex.Fluent.Gui
{
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Fluent.Commands;
    using Melmedex.ProjectSchematic;
    using Melmedex.UI;
    using Melmedex.UI.Attributes;
    using Melmedex.UI.Interfaces;

    [GuiOperation("Unregister Update Journal File...")]
    [ContextMenuEntry(Priority = 2.9F)]
    [Visibility(AttributeOptions.ExcludeFromCustomization)]
    public class UnregisterJournalFile : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Key of the journal file type
        /// </summary>
        private const string ImportableDataFileType = "Journal";

        /// <summary>
        /// Invoke
        /// </summary>
        /// <param name="context">Context</param>
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference selectedFluentSetup = context.View.GetSingleUISelection<DataContainerReference>();
            // The empty string stands for "no journal file"; there is no dialog and no recently
            // used entry.
            RegisterUpdateJournalFileCommand.InvokeAndWait(context.CommandContext, selectedFluentSetup, string.Empty);
        }

        /// <summary>
        /// Gui Item CallBack
        /// </summary>
        /// <param name="context">Context</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            var queryContext = context.QueryContext;
            // The item is hidden unless the schematic view shows a selected container that passes
            // the checks below.
            context.Visible = false;
            if (context.View.Name != Constants.ProjectSchematicViewName)
                return;

            DataContainerReference selectedComponent = context.View.GetSingleUISelection<DataContainerReference>();
            if (selectedComponent == null)
                return;

            context.Enabled = false;
            // Visibility needs an already registered journal file; the item is enabled only while
            // Fluent is not running for the container.
            if (Utilities.IsFluentTGridContainer(selectedComponent, queryContext) && Utilities.IsJOUFileRegistered(queryContext, selectedComponent))
            {
                context.Visible = true;

                if (!Utilities.IsFluentRunning(queryContext, selectedComponent))
                {
                    context.Enabled = true;
                }
            }
        }
    }
}
