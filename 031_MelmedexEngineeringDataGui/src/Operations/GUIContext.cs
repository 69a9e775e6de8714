/*
 * Offers a File menu command that imports materials from a file on disk into the engineering data
 * container that is currently open. ImportMaterials holds both the action and the state callback,
 * and ImportEngData only adds the menu and operation attributes. The callback sets visibility and
 * enablement from the editing session and the container type. Invoke then resolves the current
 * container, asks for a file and passes it to the ReadMaterials command.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Coordinate = Melmedex.UI.Views.TableModel.Coordinate;

namespace Melmedex.EngineeringData.Gui.Operations
{
    //
    // Steps for importing into EDB.
    //
    public class ImportMaterials : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container = Gui.Util.GetCurrentContainer(context);
            // A default reference means no container is current, so there is nothing to import
            // into.
            if (container == default(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference))
            {
                return;
            }

            string dialogTitle = string.Empty;
            String fileName = string.Empty;
            fileName = Util.SelectFile(context.CommandContext, false, out dialogTitle);

            // An empty name means no file was chosen, so no read is started.
            if (!string.IsNullOrEmpty(fileName))
            {
                // Blocks until the read command finishes.
                ReadMaterials.InvokeAndWait(context.CommandContext, container, fileName, "MELMEDEX", "Disk");
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Outside an engineering data editing session the item is both hidden and disabled.
            if (!Addin.HasInitialized || !EditEngineeringData.IsEditingED(context.Workspace))
            {
                context.Visible = context.Enabled = false;
                return;
            }

            context.Visible = true;

            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container = Gui.Models.OutlineModel.Instance(context.Workspace).Container;
            if (container == default(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference) || !container.IsAlive)
            {
                // No container so Read From File item should be disabled.
                context.Enabled = false;
                return;
            }

            string containerType = context.QueryContext.Project.GetContainerType(container);
            // A favorite library accepts imports only while its container is in edit mode;
            // otherwise control falls through to the final disable.
            if (containerType == "ignore:Engineering Data Favorite Library")
            {
                EDContainer ed = Commands.Util.GetEDContainer(context.QueryContext, container, false);
                if (ed.InEditeMode)
                {
                    context.Enabled = true;
                    return;
                }
            }
            else if (containerType == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
            {
                // An engineering data container accepts imports unless a slave cell is being
                // viewed.
                if (EditEngineeringData.IsViewingSlaveEDCell)
                {
                    context.Enabled = false;
                    return;
                }

                context.Enabled = true;
                return;
            }

            context.Enabled = false;
            return;
        }
    }

    /// <summary>
    /// Only this subclass carries the menu and operation attributes; all of its behaviour comes
    /// from ImportMaterials.
    /// </summary>
    [Visibility(AttributeOptions.FilterItem | AttributeOptions.ContextMenuItem | AttributeOptions.GroupedItem)]
    [MenuEntry("File", Priority = 10.6f)]
    [GuiOperation("Import Engineering Data ...", ImageName = "import")]
    public class ImportEngData : ImportMaterials
    {
    }
}
