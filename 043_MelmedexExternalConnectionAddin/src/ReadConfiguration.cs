/*
 * Offers a context-menu operation for a single selected ExternalConnection container that reads a
 * configuration file and then the container's "input" parameter values. GuiItemCallBack shows the
 * item only for such a container and enables it only while the container's first
 * ExternalConnection data object has no ConfigFile recorded. GetStartLocation chooses a starting
 * folder from that recorded file, or from a project preference when none is set.
 */
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Attributes;

using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Standard;


namespace Melmedex.ExternalConnectionAddin
{
    [GuiOperation("Read Configuration")]
    [ContextMenu(Priority = 1.5f)]
    [RecentlyUsedFilesAttribute("ExternalConnectionConfiguration", FileFilter = "ExternalConnectionConfiguration (*.xml)|*.xml| All Files(*)|*") ]
    public class ReadConfiguration : RecentlyUsedFilesOperation
    {
        public override void Invoke(GuiOperationContext context)
        {
            // The selection is passed on unchecked; GuiItemCallBack is what limits this to one
            // ExternalConnection container.
            DataContainerReference selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();
            // Each InvokeAndWait blocks, so the configuration read finishes before the parameter
            // values are read.
            ReadProcessConfigurationCommand.InvokeAndWait(context.CommandContext, selectedContainer, GetPath());
            ReadParameterValuesCommand.InvokeAndWait(context.CommandContext, selectedContainer, "input");
        }

        public override void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Start hidden and disabled, so any other selection leaves the item off.
            guiInformation.Visible = false;
            guiInformation.Enabled = false;


            DataContainerReference selectedContainer = guiInformation.View.GetSingleUISelection<DataContainerReference>();
            if (selectedContainer != null &&
                guiInformation.QueryContext.Project.GetContainerType(selectedContainer) == "Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer")
            {
                guiInformation.Visible = true;

                // The container's read lock is held while its first ExternalConnection reference
                // is looked up and bound.
                using (guiInformation.QueryContext.ContainerReadLock(selectedContainer))
                {
                    DataReference externalConnectionConfigRef = ListOperations.First(guiInformation
                        .QueryContext.Project.GetDataReferencesByType(
                        selectedContainer,
                        Constants.ExternalConnectionRefType));
                    ExternalConnectionDataObject dataObject = guiInformation.QueryContext.Project.Bind<ExternalConnectionDataObject>(
                        externalConnectionConfigRef);

                    // Once a config file is recorded, the item stays visible but disabled.
                    if (string.IsNullOrEmpty(dataObject.ConfigFile))
                    {
                        guiInformation.Enabled = true;
                    }
                }
            }
        }

        string GetStartLocation(GuiOperationContext context)
        {
            string startingPath = "";

            DataContainerReference selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();
            using (context.CommandContext.ContainerReadLock(selectedContainer))
            {
                DataReference externalConnectionConfigRef = ListOperations.First(context
                    .Project.GetDataReferencesByType(
                    selectedContainer,
                    Constants.ExternalConnectionRefType));

                startingPath = context.Project.GetProperty(
                    externalConnectionConfigRef, "ConfigFile") as string;
            }

            // For example, a ConfigFile of "cfg/a.xml" starts in "cfg"; a null or empty value
            // falls back to the ProjectPermanentFilesFolder preference.
            if (!string.IsNullOrEmpty(startingPath))
                return System.IO.Path.GetDirectoryName(startingPath);

            return Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(
                (IQueryContext)context.CommandContext,
                "ProjectPermanentFilesFolder") as string;
        }
    }
}
