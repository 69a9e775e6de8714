using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.AssemblyMeshing;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Utilities;
using Melmedex.WBDBMigrate;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.Meshing.Core.Commands
{
	using Melmedex.Addins.Infrastructure.CommandUtilities;
	using Melmedex.Addins.Infrastructure.DataTransfer;
	using Melmedex.Addins.Infrastructure.StaticHelpers;
	using Melmedex.Core.FileManagement;
	using Melmedex.Core.FileManagement.Commands;
	using Melmedex.Core.FileManagement.Queries;
	using Utilities;

    // We are disabling the default exposures for this command. If the Parameter Manager exposures are needed the
    // code will have to be exposed specifically from the User interface.

    /// <summary>
    /// DeletingContainer
    /// Namespace: Meshing
    /// </summary>
    [Command("DeletingContainer", Namespace = "Meshing", Exposure = ExposureLevel.Never)]
    public class DeletingContainer : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// _IsArgListProcessed_
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Deletes the container and its associated files and data.
        /// </summary>
        /// <param name="context">An object representing the runtime environment of this command. Extends the IProtectedContext interface.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            bool bForReset = false;
			Delete(context, Container, bForReset);
		}

		internal static void Delete(IFullContext context, DataContainerReference Container, bool bForReset)
        {
            if (Addin.IsItAnImportedMesh(Container, context))
            {
                ImportMesh.CleanTheImportedMesh(Container, context);
            }
            var helper = new DataSourceHelper(context);
            var systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
            // During SAVE AS & archive, before duplicating the container below events are executed for both source and target container.
            // All the events would have been unregistered because this deletion routine is also called at the source container when...
            // ... conduct modal analysis command is executed on mechanical host.
            if (Addin.StaticHelper._DuplicateType != DuplicateType.ReplaceWith)
            {
                UnregisterDataReferenceForStateEvents(context, helper, systemRef, Container,
                                                      GetContainerEntityType(context, Container, helper));
            }
            var cdrRef = Addin.GetSimulationConnectionReference(context, systemRef, Container);
            ParameterHelper.RemoveParametersForContainer(context, Container, cdrRef);
            if (!bForReset)
            {
                // 204601 This should come again when we are deleting the container,
                //because we might have switched off some connections and if the connection gets switched back on
                //we would not have upstream connection created.
                ReleaseUpstreamConnections(context, Container);
            }
            // Reset duplicate type to default. Default action assumed when Copy command is invoked without specifying a duplicate action explicitly.
            if (Addin.StaticHelper._DuplicateType == DuplicateType.ReplaceWith)
            {
                Addin.StaticHelper.SetDuplicateType(context, DuplicateType.None);
                Addin.StaticHelper._DuplicateTypeSpecialMeshScenario = false;
            }
            ExternalProcessHandlers.CloseOpenInstancesOfSimulation(context, Container, bForReset);
            DeleteFiles(context, Container);

            CellUIDisplayHelper.RemoveCaption(Container);
            CellUIDisplayHelper.RemoveCellID(Container);
        }

        /// <summary>
        /// ValidateArguments
        /// Checks if arguments are valid. Throws exception if they aren't.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            var sCType = context.Project.GetContainerType(Container);
            if (!sCType.StartsWith("Melmedex.Meshing.Core.Addin"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }

        ///<summary>
        /// make sure we release ConnectionData and Connections
        /// make sure we unregister transfer files
        ///</summary>
        static void ReleaseUpstreamConnections(IFullContext context, DataContainerReference Container)
        {
            DataReference dr = ListOperations.TryFirst(ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ContainerConnections"));
            ContainerConnections sc = null;
            if (dr != null)
            {
                sc = DataModelHelper.TryBind<ContainerConnections>(context, dr);
            }
            if (sc == null)
            {
                DataObjectContainer dataObjectContainer;
                using (context.ContainerReadLock(Container))
                {
                    dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey);
                }
                sc = SimDataModelHelper.CreateDataObject<ContainerConnections>(context, "ModelContainerConnections", dataObjectContainer);
            }
            var connectionSet = sc.BuildConnectionSet();
            foreach (Connection c in connectionSet)
            {
                if (context.Project.HasContainer(c.container))
                {
                    try
                    {
                        DataReference dataReference = TransferDataHelper.RetrieveData(context, c.upstreamEntity, c.connectionGuid);
                        if (dataReference != null)
                        {
                            DataReference fileReference = DataModelHelper.GetProperty<DataReference>(context, dataReference, "File");
                            if (fileReference != null)
                            {
                                var fileReferenceSet = GetCurrentRegisteredFilesQuery.InvokeAndWait(context);
                                if (fileReferenceSet.Contains(fileReference))
                                {
                                    string path = DataModelHelper.GetProperty<string>(context, fileReference, "Location");
                                    if (!String.IsNullOrEmpty(path) && File.Exists(path))
                                    {
                                        UnregisterFileCommand.InvokeAndWait(context, fileReference, false, false);
                                    }

                                    DataModelHelper.SetProperty<DataReference>(context, dataReference, "File", null);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        AddinTracing.WriteLineIf(AddinTracing.ExceptionTracing.TraceExceptions, e.ToString());
                    }
                    TransferDataHelper.ReleaseDataConnection(context, c.upstreamEntity, c.connectionGuid);
                    sc.RemoveConnection(c.container, c.upstreamEntity, c.dataType, c.connectionGuid);
                }
            }
        }

        static void DeleteFiles(IFullContext context, DataContainerReference Container)
        {
            // DeleteFiles is also called at the end of Container.Duplicate(context, newContainer, withData)
            if (context.Project.GetContainerType(Container) == "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                var modelSourceHelper = new DataSourceHelper(context);
                DataReference entity = modelSourceHelper.GetEntity(Container, "MechanicalModel");
                if (entity != null)
                {
                    var modelBackupHelper = new BackupCopyHelper(context, Container, null);

                    modelBackupHelper.BackupMechanicalDatabaseFiles();

                    {
                        DataReference dataReference = DataModelHelper.GetProperty<DataReference>(context, entity, "File");
                        if (dataReference != null)
                        {
                            string sLoc = DataModelHelper.GetProperty<string>(context, dataReference,
                                                                              "Location");
                            if (!string.IsNullOrEmpty(sLoc) && File.Exists(sLoc))
                            {
                                UnregisterFileCommand.InvokeAndWait(context, dataReference, true, true);
                                DataModelHelper.SetProperty<DataReference>(context, entity, "File", null);
                            }
                        }
                        dataReference = DataModelHelper.GetProperty<DataReference>(context, entity, "MeshFile");
                        if (dataReference != null)
                        {
                            string ssLoc = DataModelHelper.GetProperty<string>(context, dataReference,
                                                                               "Location");
                            if (!string.IsNullOrEmpty(ssLoc) && File.Exists(ssLoc))
                            {
                                UnregisterFileCommand.InvokeAndWait(context, dataReference, true, true);
                                DataModelHelper.SetProperty<DataReference>(context, entity,
                                                   "MeshFile", null);
                            }
                        }
                        dataReference = DataModelHelper.GetProperty<DataReference>(context, entity, "EdaFile");
                        if (dataReference != null)
                        {
                            string ssLoc = DataModelHelper.GetProperty<string>(context, dataReference, "Location");
                            if (!string.IsNullOrEmpty(ssLoc) && File.Exists(ssLoc))
                            {
                                UnregisterFileCommand.InvokeAndWait(context, dataReference, true, true);
                                DataModelHelper.SetProperty<DataReference>(context, entity, "EdaFile", null);
                            }
                        }
                    }

                    ModelSourceHelper.CleanCachedSources(context, Container);

                    // 177713 clean transfer files
                    IEnumerable<DataReference> dataReferences;
                    using (context.ContainerReadLock(Container))
                    {
                        dataReferences = context.Project.GetDataReferencesByType(Container, "MechanicalMeshFile");
                    }
                    foreach (var di in dataReferences)
                    {
                        var dr = DataModelHelper.GetProperty<DataReference>(context, di, "TransferFile");
                        if (dr != null)
                        {
                            var path = DataModelHelper.GetProperty<string>(context, dr, "Location");
                            if (!String.IsNullOrEmpty(path) && File.Exists(path))
                            {
                                UnregisterFileCommand.InvokeAndWait(context, dr, true, true);
                            }
                        }
                    }

                    // AssemblyMesh and Aqwa have files in this output. This should be cleaned as part of deletion.
                    // ..Model folder content is similar to mechanical file transfer folder of input assemblies.
                    {
                        var modelContainerObject = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey);
                        var mdc = modelContainerObject as DataObjectContainer;
                        if (mdc != null)
                        {
                            DataObject dataObject = Addin.GetDataObject<MeshingGeneratedMeshOutputProvider>(mdc);
                            Addin.ClearModelAssemblyFiles(context, mdc, dataObject);
                            dataObject = Addin.GetDataObject<GeneratedMeshOutputForAQWAModelProvider>(mdc);
                            Addin.ClearModelAssemblyFiles(context, mdc, dataObject);
                        }
                    }
                }
                {
                    // cleanup mechanical mesh folder to get rid of NonlinearSupport.dat and NonlinearSupport.lck which always appear in mechanical mesh folder...
                    // ..when mechanical launched with DM.
                    // ..this folder is specific to containers so it is always deleted.
                    var containerUid = ProjectHierarchyHelpers.GetSystemIDForContainer(context, Container);
                    {
                        var addinWorkDirectory = context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
                        var directoryToDelete = Path.Combine(addinWorkDirectory, containerUid);
                        try
                        {
                            // delete all the files, SolverProcessService locks NonlinearSupport.lck, unregister all the files and file references which have this file affiliation
                            var result = false;
                            result = DeleteFilesRecursively(context, directoryToDelete);
                            if (!result)
                            {
                                // delete the directory
                                Directory.Delete(directoryToDelete, true);
                            }
                        }
                        catch (Exception)
                        {
                            // Do nothing.
                        }
                    }
                }
            }
        }

        // 189568 Change the DeleteFiles routine to DeleteFilesRecursively so any subfolders are also deleted
        // Also, correct the registration and unregistration of the files
        // Used by delete/duplicate/archive container and restore project
        // A failure in deleting files is a not serious error and reported back as warning message
        internal static bool DeleteFilesRecursively(IFullContext context, string directoryToDelete)
        {
            bool ret = false;
            if (Directory.Exists(directoryToDelete))
            {
                foreach (var file in Directory.GetFiles(directoryToDelete))
                {
                    // Bug 203815 delete associated fileref/filelocation before deleting the file in file system
                    var dr = GetRegisteredFileQuery.InvokeAndWait(context, file);
                    if (dr != null && dr.IsAlive)
                    {
                        UnregisterFileCommand.InvokeAndWait(context, dr, false, false);
                    }
                    try
                    {
                        File.Delete(file);
                    }
                    catch (IOException)
                    {
                        ret = true;
                        ErrorHelper.PublishWarningMessage(Message.Format(
                            "Unable to delete the file {0}. It is used by other application.", file));
                    }
                }
                foreach (var dir in Directory.GetDirectories(directoryToDelete))
                {
                    var ret2 = DeleteFilesRecursively(context, dir);
                    if (ret2)
                    {
                        ret = true;
                    }
                    else
                    {

                        try
                        {
                            Directory.Delete(dir, true);
                        }
                        catch
                        {
                            // Do nothing.
                        }
                    }
                }
            }
            return ret;
        }
        //this has intimate knowledge of previous knowledge of CELLDMCONTBoxesDataModel 
        //if this function breaks first suspect is "SYSTEM_DATA_CHANGED" modified data model in mechanical. But code would break if any other container type is being deleted.
        private static void UnregisterDataReferenceForStateEvents(IFullContext context, DataSourceHelper helper,
                                                                  DataReference systemRef,
                                                                  DataContainerReference Container, string entityType)
        {
            if (!string.IsNullOrEmpty(entityType))
            {
                {
                    DataReference entity = helper.GetEntity(Container, entityType);
                    if (entity != null)
                    {
                        SimulationConnection cdrConnection = Addin.GetSimulationConnectionObject(context, systemRef, Container);
                        // 123604/153393
                        if (cdrConnection != null && !Addin.IsSharedModelContainer(context, Container))
                            cdrConnection.CellUnRegisterDSId(entity);
                    }
                }
            }
        }

        // Find out the entity that requires unregistration of SYSTEM_DATA_CHANGED event

        private static string GetContainerEntityType(IFullContext context,
                                                    DataContainerReference container, DataSourceHelper helper)
        {
            // 898192: Fixed issue.
            // Event will be registered when either SolverData or Mesh container is launched. 
            return null;

        }

        /// <summary>
        /// DeletingContainer.InvokeAsync Method
        /// Executes the command and returns an async result. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @param Container 
        /// @return A CommandAsyncResult associated with the asynchronous method called.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// DeletingContainer.InvokeAndWait Method
        /// Executes the command and waits for the execution to complete before returning. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @param Container 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// DeletingContainer.InvokeAsync Method
        /// Executes the command and returns an async result. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @param progressMonitor Command progress monitor
        /// @param Container 
        /// @return A CommandAsyncResult associated with the asynchronous method called.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// DeletingContainer.InvokeAndWait Method
        /// Executes the command and waits for the execution to complete before returning. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @param progressMonitor Command progress monitor
        /// @param Container 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// DeletingContainer.InvokeAsync Method
        /// Executes the command and returns an async result. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @param invokeConfiguration Command invoke configuration
        /// @param Container 
        /// @return A CommandAsyncResult associated with the asynchronous method called.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// DeletingContainer.InvokeAndWait Method
        /// Executes the command and waits for the execution to complete before returning. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @param invokeConfiguration Command invoke configuration
        /// @param Container 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// DeletingContainer.InvokeAsync Method
        /// Executes the command in the current context and returns an async result. Use this method to call asynchronous methods.
        /// @param Container 
        /// @return A CommandAsyncResult associated with the asynchronous method called.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// DeletingContainer.InvokeAndWait Method
        /// Executes the command in the current context and waits for the execution to complete before returning.
        /// @param Container 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// DeletingContainer.InvokeAsync Method
        /// Executes the command in the current context and returns an async result. Use this method to call asynchronous methods.
        /// @param invokeConfiguration Command invoke configuration
        /// @param Container 
        /// @return A CommandAsyncResult associated with the asynchronous method called.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// DeletingContainer.InvokeAndWait Method
        /// Executes the command in the current context and waits for the execution to complete before returning.
        /// @param invokeConfiguration Command invoke configuration
        /// @param Container 
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Creates an empty DeletingContainer command.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeletingContainer Create()
        {
            return new DeletingContainer();
        }

        /// <summary>
        /// Creates an DeletingContainer command from the specified arguments.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeletingContainer Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new DeletingContainer();
            command.SetContainer(Container);
            return command;
        }

        /// <summary>
        /// Sets the Container argument value of this instance.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeletingContainer SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Executes the command and waits for the execution to complete before returning. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Executes the command and returns an async result. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @return A CommandAsyncResult associated with the asynchronous method called.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Executes the command and waits for the execution to complete before returning. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @param progressMonitor Command progress monitor
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Executes the command and returns an async result. Use this method to call asynchronous methods.
        /// @param context Object representing the execution environment of this command. Extends the IProtectedContext interface.
        /// @param progressMonitor Command progress monitor
        /// @return A CommandAsyncResult associated with the asynchronous method called.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        /// <summary>
        /// Returns documentation associated with the specified command parameter.
        /// @param paramName The name of the property to be documented.
        /// @return Command parameter documentation.
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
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
    }
}
