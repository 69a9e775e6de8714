using System;
using System.Collections.Generic; // For list
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Messaging;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.DesignModeler.Core.DataModel;

namespace Melmedex.DesignModeler.Core.Commands
{
    /// <summary> 
    /// Start command, starts a session of the geometry container's associated editor
    /// </summary>    
    [Command("Start", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.UserLevelThree, Namespace = "DesignModeler")]

    public class Start : Melmedex.Core.Commands.ICommand
    {
        //
        // Class attributes
        //

        internal int _licPref = 0;

        //
        // Command parameters - INPUT section
        //

        /// <summary>
        /// The Geometry Container data reference
        /// </summary>

        [Parameter]
        public DataContainerReference GeometryContainer;

        /// <summary>
        /// Start the editor in batch mode
        /// <param name="Default">
        /// false
        /// </param>          
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool startInBatchMode;

        /// <summary>
        /// If the flag is true, the unit dialog box will not pop-up while calling Start command.
        /// By default it is false.  The unit box has been removed.
        /// <param name="Default">
        /// false
        /// </param>          
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool suppressUnitBox;

        /// <summary>
        /// DesignModeler connection object -- not used
        /// <param name="Default">
        /// null
        /// </param>          
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public Output<object> designmodelerConnection;

        //
        // Command parameters - OUTPUT section. Included in return statement
        //

        /// <summary>
        /// Return value indicating start-up status
        /// <param name="Default">
        /// Class instance
        /// </param>          
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<int> StartStatus;


        /// <summary>
        /// Whether start SpaceClaim
        /// If the user wants to use SpaceClaim as the geometry editor, then IsSpaceClaimGeometry should be set to true.
        /// The default value of IsSpaceClaimGeometry is false.
        /// If the user edits the geometry using DesignModeler then "IsSpaceClaimGeometry" will be false.
        /// <param name="Default">
        /// Class instance
        /// </param>          
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool IsSpaceClaimGeometry;
        
        /// <summary>
        /// Additional arguments to send to the modeler. These are to be supplied as comand line options when we launch 
        /// the geometry editor. SpaceClaim is the only one that consumes it right now.
        /// <param name="Default">
        /// Class instance
        /// </param>          
        /// </summary>
        [Parameter(IsOptional = true, Default = "")]
        public string StartupArguments;

        //
        // Command execution
        //        
        #region Execute Command

        /// <summary>
        /// Execute executes the command
        /// </summary>
        /// <param name="context">
        /// context class object by which command can access project data model call other commands
        /// </param>
        public void Execute(IFullContext context)
        {
            // Any exception from these steps sets the status to 2, unlike the editor's own nonzero
            // codes, and posts a warning instead of rethrowing. Steps already done before the
            // exception are not undone.
            try
            {
                // Create a callback context if none exists so that we can interface with GUI
                if (Addin.GetCommandContext() == null)
                {
                    // The callback context is created only once and then reused by later runs of
                    // this command; an existing one is never replaced.
                    Addin.SetCommandContext(context.CreateCallbackContext());
                }
                
                DataReference geoDataRef = Addin.GetDataReferenceFromContainer(context, this.GeometryContainer, "Geometry");
                GeometryDataObject geo = context.Project.Bind<GeometryDataObject>(geoDataRef);
                // The editor choice must be recorded on the data object before GeometryEditor is
                // read below, since Start is called on that editor.
                geo.RequestedGeometryEditor = (IsSpaceClaimGeometry ? GeometryDataObject.GeometryEditorType.GeometryEditorSpaceClaim : GeometryDataObject.GeometryEditorType.GeometryEditorDesignModeler);
                
                if (startInBatchMode)
                {
                    // A batch request is kept only when the update manager is not interactive; in
                    // an interactive session the editor is always started interactively, even if
                    // batch was asked for. A false request is never turned into true.
                    startInBatchMode = !Addin.GetDPUpdateMgr().IsInteractive;
                }

                // A nonzero result from the editor start is passed through unchanged as the
                // status, and the method stops before any preferences, names or icon are sent to
                // the editor.
                int ret = geo.GeometryEditor.Start(context, GeometryContainer, startInBatchMode, suppressUnitBox, StartupArguments);
                if (StartStatus != null) StartStatus.Set(ret);
                if (ret != 0)
                {
                    return;
                }

                //Create tbr creation code
                Melmedex.ProjectSchematic.SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, GeometryContainer);
                // This item is created only when the container has an ICEData source.
                if (sources.ContainsKey("ICEData"))
                {
                    // Failures while creating the ICEData item are ignored, so the editor start
                    // still goes ahead when that step fails.
                    try
                    {
                        Addin.CreateICEngineTbr(context, GeometryContainer);
                    }
                    catch (System.Exception)
                    {
                    }
                }
                Dictionary<string, object> settings = Addin.PreferenceHandler.GetWB1Preferences(context);
                geo.GeometryEditor.UpdateAllWB2ToEditorPreferences(context, settings);

                // A new editor file is created only when the unit box is not suppressed.
                if (!suppressUnitBox)
                {
                    geo.GeometryEditor.FileNew();
                }

                // Motivation: PlugIn Temp Name is required. 
                // On a full Save, we need to know the PlugIn name. 
                // On a Dirty && Close, we won't have anything. 
                // The system file path temp is dependent entirely on this. 
                // We should keep track of it on the datanode side, as we already 
                // have some UI modifications there.
                string tmpName = geo.GeometryEditor.GetPlugInInstance();
                // The plug-in name is stored on the data object so that a later save can locate
                // the temporary system files, even after the editor session has closed.
                geo.TemporaryPlugInName = tmpName;

                // GetMacroName and SetSystemName must be inside same C# call. 
                // We cannot do a query since the WB1 geo commands drop file-locks.
                Addin.SetSystemName(context, GeometryContainer);
                // Registration follows SetSystemName directly, inside this one command call,
                // rather than through a separate query.
                geo.GeometryEditor.RegisterWithWB1();

                // SetProjectSaveStatus must be after SetSystemName
                DataReference projectFileDataRef = context.Project.FileManager.GetProjectFile();
                // The save status is 1 when the project already has a project file and 0 when it
                // has none. It must be sent only after SetSystemName.
                int r = (projectFileDataRef == null) ? 0 : 1;
                geo.GeometryEditor.SetProjectSaveStatus(r);

                // The project name is the file name without its extension, so a path ending in
                // "Pump.wbpj" gives "Pump".
                string projectName = System.IO.Path.GetFileNameWithoutExtension(context.Project.FileManager.GetProjectFilePath());
                geo.GeometryEditor.SetProjectName(projectName);

                string uniqueSysDir = Addin.GetUniqueSystemDirectoryForContainer(context, GeometryContainer);
                geo.GeometryEditor.SetUniqueSystemName(uniqueSysDir);
                // The editor receives the id of the current framework process.
                int m_pid = System.Diagnostics.Process.GetCurrentProcess().Id;
                geo.GeometryEditor.SetFrameworkPID(m_pid); 

                string name = geo.GeometryEditor.GetIconName();                
                SetIconForContainerCommand.InvokeAndWait(context, GeometryContainer, name);

            }

            catch (Exception)
            {
                // Caught exception
                // set return value to failure
                if (StartStatus != null) 
                {
                    // A status of 2 is set even if the editor had already returned 0, because an
                    // exception after a successful start still lands here.
                    StartStatus.Set(2);
                }

                string message = Melmedex.Core.Locale.Message.Format("GeomEditorAbnormalClose");
                StandardMessageEvent eventToPost =
                    new StandardMessageEvent(MessageType.Warning, "GeomEditorAbnormalClose", "DMAddin", message, null, message, null);

                // The warning is posted and waited on before the command returns.
                EventManager.FrameworkInstance.PublishAndWait(eventToPost);
            }
        }

        #endregion
    }
}
