/*
 * Provides the context-menu "Edit..." operation for an AQWA results container. It stops with an
 * error message when no resume file is defined for the container. Otherwise it resolves the
 * system's AqwaModel container and refreshes that container's first component when the system
 * needs a refresh that the user does not decline. It then opens the setup editor on the results
 * container. GuiItemCallBack shows the entry for results containers and takes enablement from the
 * same GUIAddin check as the analysis operation.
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
  [GuiOperationAttribute("Edit...", ImageName = "results")]
  public class ViewResults : IGuiOperation, IGuiOperationContainer
  {
    public void Invoke(GuiOperationContext context)
    {
        DataContainerReference resultsRef = GUIAddin.GetResultsDataContainer(context.View, context.Project);

        // Both nested tests check the resume file, so the error path runs exactly when the results
        // container has no resume file defined.
        if (!GUIAddin.IsResumeFileDefined(context.CommandContext, resultsRef))
        {
            Console.WriteLine("AQWA ADDIN: No geometry defined");

            if (!GUIAddin.IsResumeFileDefined(context.CommandContext, resultsRef))
            {
                Console.WriteLine("AQWA ADDIN: No imported model defined");
                String messageString = "Cannot edit system with undefined Geometry!";
                MessageType messageType = 0;
                messageType = MessageType.Error;

                StandardMessageEvent message = new StandardMessageEvent(messageType, "onMessage", "AQWA", "AQWA " + messageString, "AQWA");
                // The error event is awaited before the return, which skips the refresh and the
                // editor.
                EventManager.FrameworkInstance.PublishAndWait(message);

                return;
            }
        }               

        DataSourceHelper dsh = new DataSourceHelper(context.CommandContext);

        Melmedex.Core.DataModel.DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context.CommandContext, resultsRef);
        // The model container of the same system is looked up by type; it is the only container
        // this operation refreshes.
        Melmedex.Core.DataModel.ProjectSystem.DataContainerReference modelRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context.CommandContext, systemRef);
        Melmedex.Core.DataModel.ProjectSystem.DataContainerReference setupRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context.CommandContext, systemRef);

        Melmedex.Core.DataModel.DataReference modelDelegateRef = dsh.GetEntity(modelRef, "AqwaModel");

        bool updateRequired = false;        
        

        // A RefreshChanges value of 1 on the model delegate forces the update and suppresses the
        // prompt.
        int refreshChanges = DataModelHelper.GetProperty<int>(context.CommandContext, modelDelegateRef, "RefreshChanges");
        if (refreshChanges == 1)
        {
            updateRequired = true;
        }

        List<DataContainerReference> containerRefs = StateHelper.GetAllAqwaContainersInSystem(context.CommandContext, systemRef);                
        // Any stale container in the system requests an update. The user is asked only when
        // RefreshChanges is not 1 and the helper says a prompt is due. Example: RefreshChanges 0,
        // stale setup, user accepts → updateRequired stays true and the model container is
        // refreshed.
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
        // If we need to update, refresh the model container in this system.
        //
        if (updateRequired)
        {
            // Unlike the other branches, the model container's own refresh state is not checked
            // here; its first component is refreshed whenever an update is required and a
            // component exists.
            ReadOnlyCollection<DataReference> componentsForContainer = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, modelRef, false);
            if (componentsForContainer.Count > 0)
            {
                RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentsForContainer[0]);
            }
        }
        
        // The setup editor receives the results container reference and opens on every path that
        // passes the resume-file check.
        EditSetupInvoker.InvokeAndWait(context.CommandContext, resultsRef);
    }
    //************************************************************************
    // GuiItemCallBack will determine whether the ViewResults.Invoke command
    // is available depending upon the container type.  This works hand in hand
    // with the VisibilityAttribute.
    //************************************************************************
    public void GuiItemCallBack(GuiInformationContext guiInformation)
    {
        // Visibility follows the results container selection, while enablement comes from a
        // separate GUIAddin check.
        guiInformation.Visible = GUIAddin.IsAQWAResultsContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);
        guiInformation.Enabled = GUIAddin.IsHDorTHwithTransfer(guiInformation.View, guiInformation.QueryContext.Project, guiInformation.QueryContext);
    }
  }
}
