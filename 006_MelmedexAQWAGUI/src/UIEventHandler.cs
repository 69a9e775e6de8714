/*
 * Connects the add-in to framework UI and system events. The constructor attaches four handlers
 * and Detach removes the same four, so an instance left undetached keeps its handlers attached.
 * View refreshes and coordinate-map changes update geometry and coordinate data through GUIAddin.
 * System deletion removes parameters and updates the model remove list for AqwaModel and AqwaSetup
 * containers. On application exit, ExitCommand is run for each model whose editor is open; a busy
 * editor or the license check can throw from the delete and exit handlers.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Remoting;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;

namespace Melmedex.AQWA.GUI
{
    /// <summary>
    /// Attaches to the framework events in its constructor; Detach detaches them.
    /// </summary>
    internal class UIEventHandler
    {
        internal UIEventHandler()
        {
            FrameworkEvents fe = FrameworkEvents.Instance;
            fe.UIEvents.ApplicationAboutToExit += frameworkEvents_ApplicationAboutToExit;
            fe.UIEvents.ViewRefreshed += frameworkEvents_ViewRefreshed;
            fe.UIEvents.ViewCoordinateMapChanged += frameworkEvents_ViewCoordinateMapChanged;
            FrameworkEvents.Instance.SystemAboutToDelete += Instance_SystemAboutToDelete;
             
        }

        internal void Detach()
        {
            FrameworkEvents fe = FrameworkEvents.Instance;
            fe.UIEvents.ApplicationAboutToExit -= frameworkEvents_ApplicationAboutToExit;
            fe.UIEvents.ViewRefreshed -= frameworkEvents_ViewRefreshed;
            fe.UIEvents.ViewCoordinateMapChanged -= frameworkEvents_ViewCoordinateMapChanged;
            FrameworkEvents.Instance.SystemAboutToDelete -= Instance_SystemAboutToDelete;
        }

        /// <summary>
        /// Geometry properties are updated before cell coordinates, with force 0 so no asynchronous
        /// coordinate pass is queued. A view that is not a ProjectSchematicView becomes null, and
        /// both GUIAddin methods then return at once.
        /// </summary>
        private void frameworkEvents_ViewRefreshed(object sender, FrameworkEventArgs e)
        {
            ViewRefreshedEvent viewRefreshedEvent = e.EventInformation as ViewRefreshedEvent;
            if (viewRefreshedEvent != null)
            {
                GUIAddin.UpdateGeomProperties(CurrentContext.AsCommandContext, viewRefreshedEvent.View as ProjectSchematicView);
                GUIAddin.UpdateCellIdProperties(CurrentContext.AsCommandContext, viewRefreshedEvent.View as ProjectSchematicView,0);
            }
        }

        /// <summary>
        /// The coordinate update with force 1 is not run here. It is wrapped in a delegate and
        /// handed to RemotingEventHelper.FrameworkAsynchronousEvent, and the delegate captures the
        /// event object, so the view is read when the delegate runs.
        /// </summary>
        private void frameworkEvents_ViewCoordinateMapChanged(object sender, FrameworkEventArgs e)
        {
            ViewCoordinateMapChangedEvent viewCoordMapChangedEvent = e.EventInformation as ViewCoordinateMapChangedEvent;
            if (viewCoordMapChangedEvent != null)
            {
                FrameworkEventHandler obj = null;
                if (obj == null)
                {
                    obj = delegate                    {
                                                        GUIAddin.UpdateCellIdProperties(CurrentContext.AsCommandContext, viewCoordMapChangedEvent.View as ProjectSchematicView, 1);
                                                      };
                }
                RemotingEventHelper.FrameworkAsynchronousEvent(obj);
            }
        }

        /// <summary>
        /// Static, since it uses only the event data. With no container list or no
        /// IProtectedContext in the event it does nothing. Parameters for AqwaModel containers are
        /// removed in a first pass over the list; AqwaSetup containers are handled in a second
        /// pass.
        /// </summary>
        private static void Instance_SystemAboutToDelete(object sender, FrameworkEventArgs e)
        {
            ReadOnlyCollection<DataContainerReference> containers = e.EventInformation.GetData("DataContainers") as ReadOnlyCollection<DataContainerReference>;

            if (containers != null)
            {
                IProtectedContext context = e.EventInformation.GetData("CommandContext") as IProtectedContext;
                if (context == null)
                {
                    return;
                }
                DataSourceHelper helper = new DataSourceHelper(context as IQueryContext);
                foreach (DataContainerReference containerAboutToBeDeleted in containers)
                {
                    if (e.Context.Project.GetContainerType(containerAboutToBeDeleted) == "Melmedex.AQWA.CoreAddin:AqwaModel")
                    {
                        Melmedex.Core.DataModel.DataReference modelReference = helper.GetEntity(containerAboutToBeDeleted, "AqwaModel");
                       
                        ParameterHelper.RemoveParametersForContainer(e.Context, containerAboutToBeDeleted, modelReference);
                    }
                }
                foreach (DataContainerReference containerAboutToBeDeleted in containers)
                {
                    // For each setup, the parameters tied to its model entity are removed first.
                    // Then the setup's StableHash and the model's ModelHash are read, and the
                    // editor state of the model's container is queried.
                    if (e.Context.Project.GetContainerType(containerAboutToBeDeleted) == "Melmedex.AQWA.CoreAddin:AqwaSetup")
                    {
                        Output<bool> open = new Output<bool>();
                        Output<bool> busy = new Output<bool>();
                        Output<bool> showLicenseError = new Output<bool>();
                        Melmedex.Core.DataModel.DataReference modelReference = helper.GetEntity(containerAboutToBeDeleted, "AqwaModel");
                        Melmedex.Core.DataModel.DataReference setupReference = helper.GetEntity(containerAboutToBeDeleted, "AqwaSetup");
                       
                        ParameterHelper.RemoveParametersForContainer(e.Context, containerAboutToBeDeleted, modelReference);
                        
                        string setupHash = DataModelHelper.GetProperty<string>(context as IQueryContext, setupReference, "StableHash");
                                            
                        string modelHash = DataModelHelper.GetProperty<string>(context as IQueryContext, modelReference, "ModelHash");

                        // The three Output objects are filled by the query and read with Get
                        // afterwards.
                        EditorStatusQuery.InvokeAndWait(context as IQueryContext, modelReference.Container, open, busy, showLicenseError);

                        // With the editor open, a false showLicenseError output leads to
                        // CoreAddin.ThrowLicenseException. A busy editor throws
                        // ApplicationBusyException, which ends this handler. Otherwise the setup
                        // hash is added to the model's remove list and the list is processed at
                        // once.
                        if (open.Get())
                        {
                            if (!showLicenseError.Get())
                            {
                                CoreAddin.ThrowLicenseException(context as IProtectedContext, modelReference.Container);                                
                            }
                            if (busy.Get())
                            {
                                throw new ApplicationBusyException("Close the AQWA editor to continue.");
                            }
                            
                            AddtoAQWAModelRemoveList.InvokeAndWait(context as IProtectedContext, modelReference.Container, setupHash);
                            ProcessAQWAModelRemoveList.InvokeAndWait(context as IProtectedContext, modelReference.Container);
                            // Next come the setup's system reference, its AqwaSolution container
                            // and any upstream transfer container. ExitCommand runs for the model
                            // container only when there is no upstream transfer and
                            // GetDownstreamReferencingAQWAContainers returns exactly one
                            // container.
                            DataReference hdReference = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context as IProtectedContext, containerAboutToBeDeleted);
                            DataContainerReference solverContainerRef = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context as IProtectedContext, hdReference);
                            DataContainerReference upstreamContainerReference = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetUpstreamTransferContainer(context as IProtectedContext, containerAboutToBeDeleted, solverContainerRef);
                            if (upstreamContainerReference == null)
                            {
                                List<DataContainerReference> downstreamContainers = Melmedex.AQWA.Commands.HelperClasses.ContainerHelper.GetDownstreamReferencingAQWAContainers(context as IProtectedContext, modelReference.Container, containerAboutToBeDeleted);
                                if (downstreamContainers.Count == 1)
                                {
                                    ExitCommand.InvokeAndWait(context as IProtectedContext, modelReference.Container);
                                }
                            }
                           

                        }
                        else
                        {
                            //If AQWA app is closed when we do this, then it will get remove the file for editing next time AQWA opens.
                            Melmedex.Core.DataModel.DataReference aqwaFileReference = DataModelHelper.GetProperty<DataReference>(context as IQueryContext, modelReference, "FileReference");
                            // With the editor closed, the hash is only queued, and only when the
                            // model has a FileReference with a non-empty Location;
                            // ProcessAQWAModelRemoveList is not run on this path.
                            if (aqwaFileReference != null)
                            {
                                string file = DataModelHelper.GetProperty<string>(context as IQueryContext, aqwaFileReference, "Location");
                                if (!string.IsNullOrEmpty(file))
                                {
                                    //this code is saying that the file exists
                                    AddtoAQWAModelRemoveList.InvokeAndWait(context as IProtectedContext, modelReference.Container, setupHash);
                                }                                
                            }
                        }
                    }
                }
            }
        }
         
        
        /// <summary>
        /// Does nothing when GUIAddin.Context is null. Otherwise it checks every AqwaModel
        /// container in the project, not just the selected ones. An exception from the license
        /// check or a busy editor stops the loop, so later models are not checked. Each open editor
        /// that passes both checks gets ExitCommand on its model entity's container.
        /// </summary>
        private void frameworkEvents_ApplicationAboutToExit(object sender, FrameworkEventArgs e)
        {
            if (GUIAddin.Context != null)
            {
                foreach (DataContainerReference container in Melmedex.AQWA.GUI.GUIAddin.Context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
                {
                    // A new DataSourceHelper is built per container; it is used only to find the
                    // model entity whose container is passed to ExitCommand.
                    DataSourceHelper helper = new DataSourceHelper(GUIAddin.Context as IQueryContext);
                    Melmedex.Core.DataModel.DataReference modelReference = helper.GetEntity(container, "AqwaModel");
        

                    Output<bool> open = new Output<bool>();
                    Output<bool> busy = new Output<bool>();
                    Output<bool> showLicenseError = new Output<bool>();
                    EditorStatusQuery.InvokeAndWait(GUIAddin.Context as IQueryContext, container, open, busy, showLicenseError);

                    if (open.Get())
                    {
                        if (!showLicenseError.Get())
                        {
                            CoreAddin.ThrowLicenseException(GUIAddin.Context as IProtectedContext, container);
                        }
                        if (busy.Get())
                        {
                            throw new ApplicationBusyException(Message.Format("Workbench cannot exit because the AQWA editor is busy."));
                        }

                        ExitCommand.InvokeAndWait(GUIAddin.Context as IProtectedContext, modelReference.Container);

                    }
                }
            }
        }
    }
            
        
        
    
}
