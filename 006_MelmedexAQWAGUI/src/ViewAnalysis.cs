/*
 * Provides the context-menu "Edit..." operation for an AQWA analysis container. When neither a
 * geometry file nor a resume file is defined, it publishes an error and stops. Otherwise it finds
 * the AqwaModel and AqwaSetup containers of the same system and decides whether upstream data
 * needs a refresh, which can involve asking the user. It refreshes the containers that need it and
 * then opens the solution editor on the analysis container. GuiItemCallBack decides when the entry
 * is shown and enabled.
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
  [GuiOperationAttribute("Edit...", ImageName = "solution")]
  public class ViewAnalysis : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
        DataContainerReference analysisRef = GUIAddin.GetAnalysisDataContainer(context.View, context.Project);
        // A defined resume file is accepted in place of a geometry file, so the error path runs
        // only when both are missing.
        if (!GUIAddin.IsGeometryFileDefined(context.CommandContext, analysisRef))
        {
            Console.WriteLine("AQWA ADDIN: No geometry defined");

            if (!GUIAddin.IsResumeFileDefined(context.CommandContext, analysisRef))
            {
                Console.WriteLine("AQWA ADDIN: No imported model defined");
                String messageString = "Cannot edit system with undefined Geometry!";
                MessageType messageType = 0;
                messageType = MessageType.Error;

                // The error is published as a framework event and waited on, and the method then
                // returns without refreshing anything or opening the editor.
                StandardMessageEvent message = new StandardMessageEvent(messageType, "onMessage", "AQWA", "AQWA " + messageString, "AQWA");
                EventManager.FrameworkInstance.PublishAndWait(message);

                return;
            }
        }

        DataSourceHelper dsh = new DataSourceHelper(context.CommandContext);

        // The model and setup containers are looked up by container type inside the system that
        // owns the analysis container, so all three belong to the same system.
        Melmedex.Core.DataModel.DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context.CommandContext, analysisRef);
        Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context.CommandContext, systemRef);
        Melmedex.Core.DataModel.ProjectSystem.DataContainerReference setupRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context.CommandContext, systemRef);

        Melmedex.Core.DataModel.DataReference modelDelegateRef = dsh.GetEntity(modelRef, "AqwaModel");
        Melmedex.Core.DataModel.DataReference setupDelegateRef = dsh.GetEntity(setupRef, "AqwaSetup");

        bool updateRequired = false;


        // RefreshChanges is read from the model delegate entity. A value of 1 forces an update and
        // suppresses the prompt; any other value leaves the decision to the container-state check
        // below.
        int refreshChanges = DataModelHelper.GetProperty<int>(context.CommandContext, modelDelegateRef, "RefreshChanges");
        if (refreshChanges == 1)
        {
            updateRequired = true;
        }

        List<DataContainerReference> containerRefs = StateHelper.GetAllAqwaContainersInSystem(context.CommandContext, systemRef);
        // If any container in the system needs a refresh, an update is requested. The user is
        // asked only when RefreshChanges is not 1 and the helper says a prompt is due, and
        // declining cancels the update. Example: RefreshChanges 0, one stale container, user
        // declines → updateRequired false, and the editor opens without a refresh.
        if (StateHelper.IsAnyContainerRefreshRequired(context.CommandContext, containerRefs))
        {
            updateRequired = true;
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
            ReadOnlyCollection<DataReference> componentsForContainer;

            componentsForContainer = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, modelRef, false);
            // Only the first component of each container is refreshed, and only if that container
            // itself still needs it. The model container is handled before the setup container.
            if (componentsForContainer.Count > 0 && StateHelper.IsThisContainerRefreshRequired(context.CommandContext, modelRef))
            {
                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentsForContainer[0]);
            }

            componentsForContainer = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, setupRef, false);
            if (componentsForContainer.Count > 0 && StateHelper.IsThisContainerRefreshRequired(context.CommandContext, setupRef))
            {
                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentsForContainer[0]);
            }
        }

        // The solution editor opens on every path that passes the geometry check, whether or not a
        // refresh ran.
        EditSolutionInvoker.InvokeAndWait(context.CommandContext, analysisRef);
    }
    //************************************************************************
    // GuiItemCallBack will determine whether the ViewAnalysis.Invoke command
    // is available depending upon the container type.  This works hand in hand
    // with the VisibilityAttribute.
    //************************************************************************
    public void GuiItemCallBack(GuiInformationContext guiInformation)
    {
        // Visibility follows the selected container type, while enablement comes from a separate
        // GUIAddin check, so the entry can be shown yet disabled.
        guiInformation.Visible = GUIAddin.IsAQWAAnalysisContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
        guiInformation.Enabled = GUIAddin.IsHDorTHwithTransfer(guiInformation.View, guiInformation.QueryContext.Project, guiInformation.QueryContext);
    }
  }
}
