/*
 * Adds a GUI operation that runs DeveloperStatusQuery on the selected CFX container and prints the
 * returned report to the console between begin and end markers. GuiItemCallBack controls whether
 * the item is visible, and Invoke checks the selection again on its own.
 */
using System;
using System.CodeDom.Compiler;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Commands;

namespace Melmedex.CFX.CFXCore.Commands
{
    [GuiOperation("Status Report", ImageName = "CFX")]
    [ContextMenuEntry(IsDefault = true)]
    [Visibility(AttributeOptions.ContextMenu | AttributeOptions.Toolbar | AttributeOptions.Menu)]
    public class DeveloperStatusQueryGui : IGuiOperation
    {
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference container = FoundationAddin.GetSelectedCFXContainer(context.View, context.Project);
            // A null container means no CFX container is selected, and the operation then does
            // nothing.
            if (container != null)
            {
                // Blocks until the query completes, so the report is complete before printing.
                string report = DeveloperStatusQuery.InvokeAndWait(context.CommandContext, container);
                System.Console.WriteLine("Developer status report begins:");
                System.Console.Write(report);
                System.Console.WriteLine("Developer status report ends.");
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Because && short-circuits, the selection lookup is skipped when developer tools are
            // disabled.
            guiInformation.Visible =
                FoundationAddin.DevToolsEnabled &&
                FoundationAddin.GetSelectedCFXContainer(guiInformation.View, guiInformation.QueryContext.Project) != null;
        }
    }
}
