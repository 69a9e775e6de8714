using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using System.CodeDom.Compiler;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.DesignModeler.Core.DataModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melviren.IPC.Remoting.Common;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.DesignModeler.Core.Commands
{
    [Command("Stop", Namespace = "DesignModeler", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.External)]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "Stop")]
    public class Stop: ICommand
    {
        #region Command_arguments_
        [Parameter]
        public DataContainerReference GeometryContainer;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion

        #region Member_variables_
        private bool _updateCellState = true;
        #endregion

        #region Internal_Functions
        public void DoNotUpdateCellState()
        {
            _updateCellState = false;
        }
        #endregion

        #region ICommand_Members
        public void Execute(IFullContext context)
        {
            // Get the DataReference for the Geometry DataObject
            DataReference geometryDataRef = Addin.GetDataReferenceFromContainer(context, GeometryContainer, DesignModelerConstants.Datanames.Geometry);

            // Get the DataModelObject
            GeometryDataObject geomDataModelObj = context.Project.Bind<GeometryDataObject>(geometryDataRef);

            Guid geometryGuid = new Guid(DataModelHelper.GetProperty<string>(context, geometryDataRef, DesignModelerConstants.Datanames.Guid));

            // If the editor has been running during this session, then remove all the generated parameters to get the geometry
            // model in a clean state. Else, they will be retained along with the cell upon exit from editor and will be saved with the model.
            // Due to this, there will be the mismatch of the parameters between the cell and the model.
            geomDataModelObj.GeometryEditor.RemoveParametersCreatedDuringTheSession(geometryGuid);
            
            // If the current editor state is equal to the archived state, just set the cell state to Archived.
            // Else, set it to Active.
            DataReference geomFileRef = DataModelHelper.GetProperty<DataReference>(context, geometryDataRef, DesignModelerConstants.Datanames.GeometryFileReference);

            // Initialize to Unknown state.
            State currentState = State.Unknown;

            if(geomFileRef != null)
            {
                int lastSaveState = 0;

                lastSaveState =  DataModelHelper.GetProperty<int>(context, geometryDataRef, DesignModelerConstants.Datanames.ObjectStateAtLastSave);
                currentState = Addin.ConvertIntObjectState2EnumState(lastSaveState);

                if(currentState == State.Pending)
                    currentState = State.Active;
            }

            // If state has to be updated i.e upon journaling play,2005R1-SF - migration, then set the state accordingly.
            // Else retain the state.
            if(_updateCellState == true)
                Addin.SetState(context, geometryDataRef, currentState, DesignModelerConstants.Datanames.ObjectState);

            // Close the editor
            KillDMProcessAndRemoveTemporaryFiles(context, geometryDataRef);

            // Get the geometry file path
            string geometryFilePath = DataModelHelper.GetProperty<string>(context, geometryDataRef, DesignModelerConstants.Datanames.GeometryFilePath);

            // Clear the temp plug-in file name
            using (context.ContainerWriteLock(geometryDataRef.Container))
            {
                context.Project.SetProperty(geometryDataRef, DesignModelerConstants.Datanames.TemporaryPlugInName, "");
            }

            // Get the stored icon from the geometry file
            if(String.IsNullOrEmpty(geometryFilePath) == false)
                SetIconForContainerCommand.InvokeAndWait(context, GeometryContainer, Addin.GetIconFromFileName(geometryFilePath, false));
            
            // emit signal to update the input single file parameter changes 
            bool downConnectionsWasRefreshed = DataModelHelper.GetProperty<bool>(context, geometryDataRef, DesignModelerConstants.Datanames.downConnectionsRefreshedInCurrentSession);
            if (downConnectionsWasRefreshed)
            {
                Addin.GeometryEditorSignalUpdated(context, geometryDataRef.Container, true);
                DataModelHelper.SetProperty<bool>(context, geometryDataRef, DesignModelerConstants.Datanames.downConnectionsRefreshedInCurrentSession, false);
            }
        }

        #endregion

        #region Internal_Member_Functions
        /// <summary>
        /// This deletes the temporary files created at the start of the session as well the DM process
        /// </summary>
        /// <param name="context"></param>
        /// <param name="geometryDataRef"></param>
        internal void KillDMProcessAndRemoveTemporaryFiles(IFullContext context, DataReference geometryDataRef)
        {
            GeometryDataObject geometryDataObject = context.Project.Bind<GeometryDataObject>(geometryDataRef);

            Guid geometryGuid = new Guid(geometryDataObject.Guid);

            GeometryApplicationConnectionObject geometryConnectionObject = null;

            // get the connection object from static dictionary
            Addin.StaticHelper._GeometryApplicationConnectionObjects.TryGetValue(geometryGuid, out geometryConnectionObject);

            if (geometryConnectionObject != null)
            {
                //check for processTermination boolean flag whether it needs to be terminated or not.
                if (geometryConnectionObject.AllowProcessTermination)
                {
                    try
                    {
                        // Terminate the editor process
                        if (geometryDataObject.IsRunning)
                        {
                            // Check to confirm that its spaceclaim geometry or not.
                            if (geometryDataObject.IsSpaceClaimGeometry)
                            {
                                Addin.CloseGeometryEditorIfOpen(context, geometryDataRef, false);
                            }
                            else
                            {
                                // get the processes id before process.kill, since this dataObject gets destroyed after destroying the editor process in annex addin
                                Int32 pid = geometryDataObject.ServerToClientConnection.ClientProcess.Id;

                                if (ApplicationConfiguration.DefaultConfiguration.IsUnix)
                                {
                                    Addin.CloseGeometryEditorIfOpen(context, geometryDataRef, false);
                                }
                                else
                                {
                                    // In windows, send kill signal to the process.
                                    geometryDataObject.ServerToClientConnection.ClientProcess.Kill();
                                    geometryDataObject.ServerToClientConnection.Dispose();
                                }
                                
                                // sleep wait, until process not exists. Meanwhile dataobject details also gets destroyed in annex addin.
                                Addin.SleepTillProcessIsDead(pid);
                            }

                            // This is to make sure that the editor status logged into a clean state
                            geometryConnectionObject.ResetGeometryEditorStatusData();
                        }
                    }
                    catch
                    {
                        geometryConnectionObject.ResetGeometryEditorStatusData();
                        throw;
                    }
                }
                else
                {
                    throw new ApplicationBusyException(Message.Format("GeomEditorBusyForStop"));
                }
            }
        }
        #endregion

        #region Generated_code_
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference GeometryContainer)
        {
            return context.InvokeAsync(Create(GeometryContainer));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference GeometryContainer)
        {
            InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, Create(GeometryContainer)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer)
        {
            return context.InvokeAsync(progressMonitor, Create(GeometryContainer));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference GeometryContainer)
        {
            InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(configuration, Create(GeometryContainer)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer)
        {
            return context.InvokeAsync(invokeConfiguration, Create(GeometryContainer));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer)
        {
            Stop command = Create(GeometryContainer);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference GeometryContainer)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(Create(GeometryContainer));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference GeometryContainer)
        {
            InvokeConfiguration configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            CurrentContext.AsCommandContext.InvokeAsync(configuration, Create(GeometryContainer)).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer)
        {
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, Create(GeometryContainer));
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference GeometryContainer)
        {
            Stop command = Create(GeometryContainer);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Stop Create()
        {
            return new Stop();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Stop Create(DataContainerReference GeometryContainer)
        {
            return new Stop().SetGeometryContainer(GeometryContainer);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Stop SetGeometryContainer(DataContainerReference new_GeometryContainer)
        {
            GeometryContainer = new_GeometryContainer;
            _arguments_.Add("GeometryContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n <para>The Stop command shuts down the running session of of the Geometry Editor immediately, \r\n without saving its unsaved data. </para>\r\n <para>The editor session can not be stopped if it is busy in importing or exporting \r\n CAD files. In such situations, this command throws an ApplicationBusyException exception.</para>\r\n </summary>";
            if (paramName == "GeometryContainer")
                return "The Geometry Container data reference";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
        #endregion
    }
}
