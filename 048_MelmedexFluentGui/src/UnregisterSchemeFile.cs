/*
 * Clears the startup scheme file registered on the selected Fluent setup container by calling
 * RegisterSchemeFileCommand with an empty path. GuiItemCallBack matches the register operation's
 * checks except that a scheme file must already be registered. As a result, only one of the
 * register and unregister items shows for a given setup container.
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

    [GuiOperation("Unregister Startup Scheme File...")]
    [ContextMenuEntry(Priority = 2.9F)]
    [Visibility(AttributeOptions.ExcludeFromCustomization)]
    public class UnregisterSchemeFile : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Key of the scheme file type
        /// </summary>
        private const string ImportableDataFileType = "Scheme";

        /// <summary>
        /// Invoke
        /// </summary>
        /// <param name="context">Context</param>
        public void Invoke(GuiOperationContext context)
        {
            var setup = context.View.GetSingleUISelection<DataContainerReference>();
            // Passing an empty path to the register command removes the registration; no file
            // dialog or recently used list is involved.
            RegisterSchemeFileCommand.InvokeAndWait(context.CommandContext, setup, string.Empty);
        }

        /// <summary>
        /// Gui Item CallBack
        /// </summary>
        /// <param name="context">Context</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            var queryContext = context.QueryContext;
            // Hidden by default; any early return below keeps the item out of the menu.
            context.Visible = false;
            if (context.View.Name != Constants.ProjectSchematicViewName)
                return;

            DataContainerReference selectedComponent = context.View.GetSingleUISelection<DataContainerReference>();
            if (selectedComponent == null)
                return;

            context.Enabled = false;
            // The item shows only for a setup container that already has a scheme file, and is
            // enabled only while Fluent is not running there.
            if (Utilities.IsFluentSetupContainer(selectedComponent, queryContext) && Utilities.IsSchemeFileRegistered(queryContext, selectedComponent))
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
