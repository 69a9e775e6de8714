/*
 * Loads and unloads the GUI side of the add-in and supplies static helpers that operations and
 * event handlers use to find containers and decide menu state. Load sets up translations and
 * subscribes a CoreAddinEventHandler to the framework event manager. It also creates a
 * UIEventHandler, but only in interactive sessions. Unload undoes both. The lookup helpers match
 * containers by type string, either in the current view selection or across the whole project, and
 * return the first match or null. UpdateGeomProperties and UpdateCellIdProperties push geometry
 * data and schematic coordinates into model, setup and solution containers through commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.AQWA.Commands;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.AQWA.Core;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;

namespace Melmedex.AQWA.GUI
{
    /// <summary>
    /// The framework calls it through AddinBase for add-in loading and unloading, and through
    /// IDefineGui to register GUI items and images.
    /// </summary>
    public class GUIAddin : AddinBase, IDefineGui
    {
        /// <summary>
        /// Created in Load only for interactive sessions and null otherwise, which is why Unload
        /// checks it before detaching.
        /// </summary>
        private UIEventHandler m_UIEventHandler = null;
        
        /// <summary>
        /// Forwards to CoreAddin.Context; the application-exit handler in UIEventHandler skips all
        /// of its work when this is null.
        /// </summary>
        public static IFullContext Context
        {
            get { return CoreAddin.Context; }
        }

        /// <summary>
        /// Empty. A call made through IDefineGui reaches the explicit IDefineGui.Load below
        /// instead, because an explicit interface implementation is what interface calls bind to.
        /// </summary>
        public void Load(GuiDefineContext context)
        {
        }

        /// <summary>
        /// Does Addin level loading
        /// </summary>
        /// <param name="context">Load context</param>
        public override void Load(AddinLoadContext context)
        {
            Console.WriteLine("AQWA: Melmedex.AQWA.GUI: Load Started");
            TranslationFile.LoadTranslation("Addins/AQWA");

            // UIEventHandler attaches to UI events in its constructor. It is therefore created
            // only when running interactively with a non-null UIManager.Instance and EventManager;
            // in non-interactive runs m_UIEventHandler stays null.
            if (UIManager.IsRunningInteractively)
            {
                if(UIManager.Instance!=null)
                if (UIManager.Instance.EventManager != null)
                {
                    m_UIEventHandler = new UIEventHandler();
                }
            }
            // Unlike the UI handler, the core event handler is created and subscribed in every
            // session.
            _coreAddinEvtHandler = new CoreAddinEventHandler();
            Melmedex.Core.Events.EventManager.FrameworkInstance.Subscribe((IEventObserver)_coreAddinEvtHandler);
           
        }

        /// <summary>
        /// Static, so one handler is shared by all instances of this class; Unload clears it after
        /// unsubscribing.
        /// </summary>
        private static CoreAddinEventHandler _coreAddinEvtHandler;

        /// <summary>
        /// Does Addin level unloading
        /// </summary>
        /// <param name="context">Unload context</param>
        public override void Unload(AddinUnloadContext context)
        {
            Console.WriteLine("AQWA: Melmedex.AQWA.GUI: Unload Started");
            if (m_UIEventHandler != null)
            {
                // The handlers it attached to the framework events are detached with it.
                m_UIEventHandler.Detach();
                // Setting null makes a second Unload skip this block.
                m_UIEventHandler=null;
            }

            if (_coreAddinEvtHandler != null)
            {
                // The same instance that Load subscribed must be passed here for the observer to
                // be removed.
                Melmedex.Core.Events.EventManager.FrameworkInstance.Unsubscribe((IEventObserver)_coreAddinEvtHandler);
                _coreAddinEvtHandler = null;
            }

            Console.WriteLine("AQWA: Melmedex.AQWA.GUI: Unload Finished");
        }
        
        void IDefineGui.Load(Melmedex.UI.GuiDefineContext context)
        {
            // Register all interfaces from current assembly.
            context.RegisterAllFromExecutingAssembly();
            
            // Goes three folders above the assembly's folder: an assembly in X/a/b/c gives
            // X/a/b/c/../../../Images, which resolves to X/Images.
            string imagePath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "/../../../Images";
            context.RegisterImageDirectory(imagePath);
        }

        /// <summary>
        /// Searches the whole project rather than the selection, and view is not used. Returns the
        /// first container whose type string is the AqwaModel type, or null when the project has
        /// none.
        /// </summary>
        internal static DataContainerReference GetAnyModelDataContainer(View view, IReadDataModel  project)
        {
            foreach (DataContainerReference container in  project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {                        
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaModel")
                {
                    return container;
                    
                }
            }
            return null;
        }

        /// <summary>
        /// Looks only at the current view selection. Returns the first selected container of the
        /// AqwaModel type, or null if none is selected; ActivateSetupFileLoading shows its item
        /// only for a non-null result.
        /// </summary>
        internal static DataContainerReference GetModelDataContainer(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in view.GetSelection<DataContainerReference>().Items)
            {                        
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaModel")
                {
                    return container;
                    
                }
            }
            return null;
        }

        /// <summary>
        /// Same selection scan as GetModelDataContainer, but for the AqwaSetup type.
        /// </summary>
        internal static DataContainerReference GetSetupDataContainer(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in view.GetSelection<DataContainerReference>().Items)
            {
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSetup")
                {                        
                    return container;
                    
                }
            }
            return null;
        }

        /// <summary>
        /// Project-wide search for the first AqwaSolution container; view is not used.
        /// </summary>
        internal static DataContainerReference GetAnyAnalysisDataContainer(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaSolution"))
            {
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                {
                    return container;
                    
                }
            }
            return null;
        }

        /// <summary>
        /// Selection scan for the first AqwaSolution container, or null.
        /// </summary>
        internal static DataContainerReference GetAnalysisDataContainer(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in view.GetSelection<DataContainerReference>().Items)
            {
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                {
                    return container;
                    
                }
            }
            return null;
        }

        /// <summary>
        /// Selection scan for the first AqwaResults container, or null.
        /// </summary>
        internal static DataContainerReference GetResultsDataContainer(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in view.GetSelection<DataContainerReference>().Items)
            {
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaResults")
                {
                    return container;
                    
                }
            }
            return null;
        }

        /// <summary>
        /// If dcr has a Geometry entity, returns whether
        /// CoreAddin.GetLatestGeometryFromDesignModeler gives a non-empty file name. Otherwise it
        /// walks the schematic sources of dcr and recurses into the first source container of the
        /// AqwaSolution type. With no such source the result is false.
        /// </summary>
        internal static bool IsGeometryFileDefined( IProtectedContext context, DataContainerReference dcr)
        {
            DataSourceHelper dsh = new DataSourceHelper(context as IQueryContext);
            Melmedex.Core.DataModel.DataReference entity = dsh.GetEntity(dcr, "Geometry");
            if (entity == null)
            {
                var sources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context as IQueryContext, dcr);
                foreach (KeyValuePair<string, List<DataContainerReference>> entry in sources)
                {
                    foreach (DataContainerReference container in entry.Value)
                    {
                        if (context.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                        {
                            // Returns on the first matching source, so later sources are not
                            // checked even when this recursive call gives false.
                            return IsGeometryFileDefined(context, container);
                        }
                    }
                }
                
            }
            else
            {
                string fileReference = null;
                string file = null;
                file =CoreAddin.GetLatestGeometryFromDesignModeler(context, entity, out fileReference);
                return !string.IsNullOrEmpty(file);
            }
            return false;
        }

        /// <summary>
        /// Same structure as IsGeometryFileDefined, but it looks for an AqwaModel entity and
        /// recurses through AqwaSolution sources when that entity is missing.
        /// </summary>
        internal static bool IsResumeFileDefined(IProtectedContext context, DataContainerReference dcr)
        {
            DataSourceHelper dsh = new DataSourceHelper(context as IQueryContext);
            var entity = dsh.GetEntity(dcr, "AqwaModel");
            if (entity == null)
            {
                foreach (KeyValuePair<string, List<DataContainerReference>> entry in Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context as IQueryContext, dcr))
                {
                    foreach (DataContainerReference container in entry.Value)
                    {
                        if (context.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                        {
                            return IsResumeFileDefined(context, container);
                        }
                    }
                }
            }
            else
            {
                // Reads FileReference from the model entity, then Location from that reference.
                // With no FileReference, file stays empty, so a missing reference and an empty
                // location both give false.
                var aqwaFileReference = Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Melmedex.Core.DataModel.DataReference>(context as IQueryContext, entity, "FileReference");
                string file = string.Empty;
                if (aqwaFileReference != null)
                {
                    file = Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(context as IQueryContext, aqwaFileReference, "Location");
                }
                if (string.IsNullOrEmpty(file))
                {
                    return false;
                }
               
                return true;;

            }
            return false;
            
        }
        /// <summary>
        /// True as soon as any selected container has the AqwaModel type; false for an empty
        /// selection.
        /// </summary>
        internal static bool IsAQWAModelContainerSelected(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in view.GetSelection<DataContainerReference>().Items)
            {
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaModel")
                {
                    return true;
                    
                }
            }
            return false;
        }
        
        /// <summary>
        /// Uses only the first selected container. Returns true when nothing is selected or that
        /// item is null. Returns false when the item has no system reference. Otherwise it finds
        /// the AqwaSetup container of that system and returns whether CoreAddin reports an upstream
        /// HD transfer object connected to it.
        /// </summary>
        internal static bool IsHDorTHwithTransfer(View view, IReadDataModel project,IQueryContext context)
        {
            if (view.GetSelection<DataContainerReference>().Count > 0)
            {
                DataContainerReference container = view.GetSelection<DataContainerReference>().Items[0];
                if (container != null)
                {
                    // if the we were able to get the wb_panel(<<A container from the transfer system)
                    // get its HD component.

                    DataReference hydrodynamicDataComponent = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context as IProtectedContext, container);

                    if (hydrodynamicDataComponent != null)
                    {
                        // create a list for possible upstream setup containers.
                        DataContainerReference setup = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context as IProtectedContext, hydrodynamicDataComponent);
                        //Find THT connected to hd data
                        return CoreAddin.IsUpstreamHDTransferObjectConnected(context, setup);
                    }
                    return false;

                }
                
            }
            return true;
        }
        /// <summary>
        /// True if any selected container has the AqwaSetup type.
        /// </summary>
        internal static bool IsAQWASetupContainerSelected(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in view.GetSelection<DataContainerReference>().Items)
            {
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSetup")
                {
                    return true;
                    
                }
            }
            return false;
        }


        /// <summary>
        /// True if any selected container has the AqwaSolution type.
        /// </summary>
        internal static bool IsAQWAAnalysisContainerSelected(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in view.GetSelection<DataContainerReference>().Items)
            {
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                {
                    return true;
                    
                }
            }
            return false;
        }

        /// <summary>
        /// True if any selected container has the AqwaResults type.
        /// </summary>
        internal static bool IsAQWAResultsContainerSelected(View view, IReadDataModel project)
        {
            foreach (DataContainerReference container in view.GetSelection<DataContainerReference>().Items)
            {
                if (project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaResults")
                {
                    return true;
                    
                }
            }
            return false;
        }

       
        /// <summary>
        /// Writes each container's schematic coordinate string into its data, handling solution,
        /// model and setup containers in that order. A null view returns at once. UIEventHandler
        /// passes force 0 on a view refresh and 1 when the coordinate map changes. A
        /// FrameworkBusyException from any command is caught and printed, which also skips every
        /// container not yet handled in this call.
        /// </summary>
        public static void UpdateCellIdProperties(IProtectedContext context, ProjectSchematicView view,int force)
        {
            try
            {
                if (view == null)
                {
                    return;
                }
                foreach (DataContainerReference container in view.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaSolution"))
                {
                    if (view.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSolution")
                    {

                        // The coordinate string comes from the schematic view through
                        // ContainerHelper and is passed with 0 to the waiting setter command; the
                        // model and setup loops below do the same.
                        string idstr = ContainerHelper.GetSystemCoordForContainer(view, container);
                        SetSolutionCoordinate.InvokeAndWait(context, container, 0, idstr);
                       
                    }
                }
                foreach (DataContainerReference container in view.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
                {
                    if (view.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaModel")
                    {
                        string idstr = ContainerHelper.GetSystemCoordForContainer(view, container);
                        SetModelCoordinateInvoker.InvokeAndWait(context, container, 0, idstr);
                       
                    }
                }
                foreach (DataContainerReference container in view.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaSetup"))
                {
                    if (view.Project.GetContainerType(container) == "Melmedex.AQWA.CoreAddin:AqwaSetup")
                    {
                        string idstr = ContainerHelper.GetSystemCoordForContainer(view, container);
                        SetSetupCoordinate.InvokeAndWait(context, container, 0, idstr);
                        // Only force equal to 1 queues the extra pass; any other value, such as 0,
                        // skips it.
                        if (force == 1)
                        {
                            // Queued asynchronously, so this loop continues before
                            // SetAllCoordinateInvoker finishes.
                            SetAllCoordinateInvoker.InvokeAsync(context, container);   
                        }
                       
                    }
                }
               
            }
            catch (Melmedex.Core.Commands.FrameworkBusyException ex)
            {
                System.Console.WriteLine(ex.ToString());
            }
           
        }

        /// <summary>
        /// Runs SetModelGeometryStuffInvoker for every AqwaModel container in the context's
        /// project. The view is only checked for null; its own project is not read.
        /// </summary>
        public static void UpdateGeomProperties(IProtectedContext context, ProjectSchematicView view)
        {
            if (view == null)
            {
                return;
            }
            
            foreach (DataContainerReference model in context.Project.GetContainersByType("Melmedex.AQWA.CoreAddin:AqwaModel"))
            {
                if (model != null)
                {
                    SetModelGeometryStuffInvoker.InvokeAndWait(context, model);
                }                            
            }
            
        }

        /// <summary>
        /// Enabled only when dcr is non-null and holds at least one data reference of type
        /// AqwaModel. The read lock is held just for the enumeration and is released by the using
        /// block even if enumeration throws. The loop stops at the first reference, so only
        /// existence is tested.
        /// </summary>
        internal static bool ShouldEnableImport(GuiInformationContext context, DataContainerReference dcr)
        {
            if (dcr == null)
            {
                return false;
            }
            DataReference aqwaModelDR = null;
            using (context.QueryContext.ContainerReadLock(dcr))
            {
                foreach (DataReference dr in context.QueryContext.Project.GetDataReferencesByType(dcr, "AqwaModel"))
                {
                    aqwaModelDR = dr;
                    break;
                }
            }

            if (aqwaModelDR == null)
            {
                return false;
            }
            return true;
        }
    }
}
