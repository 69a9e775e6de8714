/*
 * Provides the context-menu "Edit..." operation for an AQWA setup container. It rejects a
 * container that has neither a geometry file nor a resume file, then resolves the system's
 * AqwaModel and AqwaSetup containers. It tracks the setup container's own refresh state separately
 * from that of the other containers in the system, and may ask the user before refreshing upstream
 * data. It refreshes the model container, then the setup container, as each requires, and then
 * opens the setup editor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.AQWA.GUI
{
  [ContextMenuEntry(Priority = 4.4f, IsDefault = true)]
  [VisibilityAttribute(AttributeOptions.Container)]
  [GuiOperationAttribute("Edit...", ImageName = "setup")]
  public class ViewSetup : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
        DataContainerReference setupRef = GUIAddin.GetSetupDataContainer(context.View, context.Project);

        // A defined resume file is accepted in place of a geometry file; the error appears only
        // when both are missing.
        if (!GUIAddin.IsGeometryFileDefined(context.CommandContext, setupRef))
        {
            Console.WriteLine("AQWA ADDIN: No geometry defined");

            if (!GUIAddin.IsResumeFileDefined(context.CommandContext, setupRef))
            {
                Console.WriteLine("AQWA ADDIN: No imported model defined");
                String messageString = "Cannot edit system with undefined Geometry!";
                MessageType messageType = 0;
                messageType = MessageType.Error;

                // The error is published and awaited, and the method returns before any refresh or
                // edit.
                StandardMessageEvent message = new StandardMessageEvent(messageType, "onMessage", "AQWA", "AQWA " + messageString, "AQWA");
                EventManager.FrameworkInstance.PublishAndWait(message);

                return;
            }
        }

        DataSourceHelper dsh = new DataSourceHelper(context.CommandContext);

        Melmedex.Core.DataModel.DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context.CommandContext, setupRef);
        Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context.CommandContext, systemRef);
        // resultsRef is resolved from the AqwaSetup container type of the same system. It is the
        // container refreshed when the selected setup container is itself stale.
        Melmedex.Core.DataModel.ProjectSystem.DataContainerReference resultsRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context.CommandContext, systemRef);

        Melmedex.Core.DataModel.DataReference modelDelegateRef = dsh.GetEntity(modelRef, "AqwaModel");
        Melmedex.Core.DataModel.DataReference setupDelegateRef = dsh.GetEntity(setupRef, "AqwaSetup");

        bool updateRequired = false;
        bool thisContainerRefreshRequired = false;
        // RefreshChanges does not set updateRequired here. Its only role is to suppress the prompt
        // when it equals 1.
        int refreshChanges = DataModelHelper.GetProperty<int>(context.CommandContext, modelDelegateRef, "RefreshChanges");        

        List<DataContainerReference> containerRefs = StateHelper.GetAllAqwaContainersInSystem(context.CommandContext, systemRef);
        // thisContainerRefreshRequired tracks the selected setup container, while updateRequired
        // covers the other containers, which are checked with setupRef excluded.
        if (StateHelper.IsThisContainerRefreshRequired(context.CommandContext, setupRef))
        {
            thisContainerRefreshRequired = true;
        }
        if (StateHelper.IsAnyOtherContainerRefreshRequired(context.CommandContext, containerRefs, setupRef))
        {
            updateRequired = true;
        }
        // The prompt can clear only updateRequired, so the setup container's own refresh still
        // runs after a decline. Example: setup stale, model stale, user declines → only the setup
        // is refreshed.
        if (updateRequired || thisContainerRefreshRequired)
        {
            if (refreshChanges != 1 && UIHelpers.ShouldPromptUserToRefreshContainers(context, null, containerRefs))
            {
                if (!UIHelpers.PromptToRefreshUpstreamData())
                {
                    updateRequired = false;
                }                
            }
        }

        //
        // If we need to update, do an update on all containers in this system.
        //
        if (updateRequired)
        {
            // The model container's first component is refreshed only when updateRequired survived
            // the prompt and the model container itself needs a refresh. This happens before the
            // setup refresh below.
            ReadOnlyCollection<DataReference> componentsForContainer = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, modelRef, false);
            if (componentsForContainer.Count > 0)
            {
                if (StateHelper.IsThisContainerRefreshRequired(context.CommandContext, modelRef))
                {
                    RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentsForContainer[0]);
                }
            }
        }
        
        if (thisContainerRefreshRequired)
        {
            // Only the first component is refreshed; a container with no components is skipped.
            ReadOnlyCollection<DataReference> componentsForContainer = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, resultsRef, false);
            if (componentsForContainer.Count > 0)
            {
                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentsForContainer[0]);
            }
        }

        // The setup editor opens on the selected setup container on every path that passes the
        // geometry check.
        EditSetupInvoker.InvokeAndWait(context.CommandContext, setupRef);
    }
    //************************************************************************
    // GuiItemCallBack will determine whether the ViewSetup.Invoke command
    // is available depending upon the container type.  This works hand in hand
    // with the VisibilityAttribute.
    //************************************************************************
    public void GuiItemCallBack(GuiInformationContext guiInformation)
    {
        // Visibility follows the setup container selection, while enablement uses the same
        // GUIAddin check as the analysis and results operations.
        guiInformation.Visible = GUIAddin.IsAQWASetupContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
        guiInformation.Enabled = GUIAddin.IsHDorTHwithTransfer(guiInformation.View, guiInformation.QueryContext.Project, guiInformation.QueryContext);
    }
  }
}
