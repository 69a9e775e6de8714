/*
 * Provides the context-menu "Edit..." operation for an AQWA model container. It tracks the
 * selected container's own refresh state separately from that of the other containers in the
 * system. It rejects a container that has neither a geometry file nor a resume file, then resolves
 * the system's AqwaModel and AqwaSetup containers. It decides which refreshes to run, possibly
 * after asking the user, and then opens the model editor. GuiItemCallBack shows the entry for
 * model containers and disables it when the selected cell is shared.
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
  [ContextMenuEntry(Priority = 4.2f,
    IsDefault = true)]
  [VisibilityAttribute(AttributeOptions.Container)]
  [GuiOperationAttribute("Edit...",
    ImageName = "model")]
    public class ViewModel : IGuiOperation, IGuiOperationContainer
  {
      //
      // The Invoke operation will determine if the model container or a linked one has been modified.  If it has,
      // the user will be asked if they want to handle the update or defer it for later.  
      //
      public void Invoke(GuiOperationContext context)
    {
            DataContainerReference modelRef = GUIAddin.GetModelDataContainer(context.View, context.Project);

            // A defined resume file stands in for missing geometry; the error is raised only when
            // both are undefined.
            if (!GUIAddin.IsGeometryFileDefined(context.CommandContext, modelRef))
            {
                Console.WriteLine("AQWA ADDIN: No geometry defined");

                if (!GUIAddin.IsResumeFileDefined(context.CommandContext, modelRef))
                {
                    Console.WriteLine("AQWA ADDIN: No imported model defined");
                    String messageString = "Cannot edit system with undefined Geometry!";
                    MessageType messageType = 0;
                    messageType = MessageType.Error;

                    // The error event is published synchronously, and the early return skips every
                    // refresh as well as the editor.
                    StandardMessageEvent message = new StandardMessageEvent(messageType, "onMessage", "AQWA", "AQWA " + messageString, "AQWA");
                    EventManager.FrameworkInstance.PublishAndWait(message);

                    return;
                }
            }

            Melmedex.AQWA.Commands.DataSourceHelper dsh = new DataSourceHelper(context.CommandContext);

            Melmedex.Core.DataModel.DataReference systemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context.CommandContext, modelRef);
            // resultsRef is resolved from the AqwaModel container type of the same system. It is
            // the container refreshed in the thisContainerRefreshRequired branch and the one
            // handed to the model editor.
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference resultsRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context.CommandContext, systemRef);
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference setupRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context.CommandContext, systemRef);

            Melmedex.Core.DataModel.DataReference modelDelegateRef = dsh.GetEntity(resultsRef, "AqwaModel");
            Melmedex.Core.DataModel.DataReference setupDelegateRef = dsh.GetEntity(setupRef, "AqwaSetup");

            bool updateRequired = false;
            bool thisContainerRefreshRequired = false;


            // A RefreshChanges value of 1 forces updateRequired and later suppresses the prompt;
            // other values rely on the container states.
            int refreshChanges = DataModelHelper.GetProperty<int>(context.CommandContext, modelDelegateRef, "RefreshChanges");
            if (refreshChanges == 1)
            {
                updateRequired = true;
            }

            List<DataContainerReference> containerRefs = StateHelper.GetAllAqwaContainersInSystem(context.CommandContext, systemRef);
            // Two flags are kept: thisContainerRefreshRequired for the selected model container,
            // and updateRequired for the other containers, which are checked with resultsRef
            // excluded.
            if (StateHelper.IsThisContainerRefreshRequired(context.CommandContext, modelRef))
            {
                thisContainerRefreshRequired = true;
            }
            if (StateHelper.IsAnyOtherContainerRefreshRequired(context.CommandContext, containerRefs, resultsRef))
            {
                updateRequired = true;
            }            

            // The prompt can clear only updateRequired. A declined prompt leaves
            // thisContainerRefreshRequired set, so the model container is still refreshed.
            // Example: model stale, setup stale, user declines → the model is refreshed and the
            // setup is not.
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

            if (thisContainerRefreshRequired)
            {
                // Only the first component of the container is refreshed; if the container has no
                // components, the refresh is skipped without any message.
                ReadOnlyCollection<DataReference> componentsForContainer = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, resultsRef, false);
                if (componentsForContainer.Count > 0)
                {
                    RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentsForContainer[0]);
                }
            }

            if (updateRequired)
            {
                // The setup container is refreshed only when updateRequired survived the prompt
                // and the setup container is itself marked as needing a refresh.
                ReadOnlyCollection<DataReference> componentsForContainer = GetComponentsForContainerQuery.InvokeAndWait(context.CommandContext, setupRef, false);
                if (componentsForContainer.Count > 0)
                {
                    if (StateHelper.IsThisContainerRefreshRequired(context.CommandContext, setupRef))
                    {
                        RefreshComponentCommand.InvokeAndWait(context.CommandContext, componentsForContainer[0]);
                    }
                }
            }
            

        // The model editor opens on every path that passes the geometry check, after any refreshes
        // have finished, because each refresh call waits.
        EditModelInvoker.InvokeAndWait(context.CommandContext, resultsRef);
    }
    //************************************************************************
    // GuiItemCallBack will determine whether the ViewModel.Invoke command
    // is available depending upon the container type.  This works hand in hand
    // with the VisibilityAttribute.
    //************************************************************************
    public void GuiItemCallBack(GuiInformationContext guiInformation)
    {
        // Visibility depends only on whether an AQWA model container is selected.
        guiInformation.Visible = GUIAddin.IsAQWAModelContainerSelected(guiInformation.View, guiInformation.QueryContext.Project);

        // Enabled is only ever set to false here. When the selection is not a shared Cell, Enabled
        // is not assigned and keeps whatever value it already had.
        DataReference selection = guiInformation.View.GetSingleUISelection<DataReference>();
        if (selection != null && selection.Type.Equals("Cell") && IsComponentSharedQuery.InvokeAndWait(guiInformation.QueryContext, selection))
        {
            guiInformation.Enabled = false;
        }
    }
  }
}
