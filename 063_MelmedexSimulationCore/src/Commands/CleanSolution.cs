using System;
using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.ParameterManager.Queries;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("CleanSolution", Namespace = "Mechanical", Exposure = ExposureLevel.Internal)]
    public class CleanSolution : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

         public override void ExecuteCommand(IFullContext context)
        {
             // Block command while Mechanical Editor is still busy.
             Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

             // Acquire source container to use it to launch or connect with back-up MAPI.
             var helper = new DataSourceHelper(context);
             var mySimulationContainer = helper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
             if (mySimulationContainer == null)
             {
                 throw new InvalidOperationException(Message.Format(
                       @"Cannot find model container for {0}", Container.Name));
             }

             // Acquire all solution relevant O&F entities.
             var mechanicalModel = helper.GetEntity(mySimulationContainer, "MechanicalModel");
             if (mechanicalModel is null)
             {
                 return;
             }

             // Get the ModelId parameter. 
             int iModelId = DataModelHelper.GetProperty<int>(context, mechanicalModel, "ModelId");
             // You must check whether the Mechanical object has been created.
             // Otherwise you will just have an empty
             // Mechanical instance.  
             if (iModelId == -1)
             {  
                 return;
             }
             
             var simConnection = helper.GetEntity(mySimulationContainer, "SimulationConnection");
             if (simConnection is null)
             {
                 return;
             }

             var mySimConn = Addin.GetSimulationConnectionObject(context, simConnection);
             
             // stop any active Transfer with Mechanical Handler
             UnregisterAllFiles(context, Container);

            // Clean the solution while batch mode is active.
            using (var batchMode = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, mySimulationContainer, true))
            {
                // Get the corresponding MSL Solution container and obtain the important information from it.
                DataReference MechanicalSolution = helper.GetEntity(Container, helper.GetSimulationSolutionEntityType(Container));
                int iResultId = DataModelHelper.GetProperty<int>(context, MechanicalSolution, "ResultId");
                using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(MechanicalSolution))
                    mySimConn.MechanicalApplicationApi.CleanSolution(iResultId);
            }

            // Also clear out the O&F info, so WB does not attempt to read results even from data it knows is not there.
            SimulationSolutionOutputProviderHelper.ClearSimulationSolutionOutput(context, Container);

            // Wipe out successful flags and restored files
            Addin.CleanSecFiles(context, Container, true);

            // Natively, when a design point is deleted, Mechanical with PySm is synchronizesed with WB for every downstream component that 
            // includes Mechanical. This is achieved by "signaling refreshed" on all gathered Mechanical containers. 
            // This causes unnecessary recomputation while updating design points with read inputs enabled.
            // DropDesignPointCommand will be customized to not trigger this refresh, and CleanSolution can then be used to get Mechanical objects in sync.
            // After signalling, Mechanical is updated with the state of the current active design point on all associated downstream components.
            StateHelper.SignalRefreshedOnAllDownstreamMechanicalContainers(context, Container);
        }

        internal static bool IsFileBoundToNonActiveDesignPoint(string activeDesignPoint, string path)
        {
            var designPoint = CurrentContext.AsCommandContext.Project.FileManager.GetDesignPointNameFromFile(path);
            if (!String.IsNullOrEmpty(designPoint) && designPoint != activeDesignPoint)
            {
                return true;
            }

            return false;
        }

        // stop any active Transfer with Mechanical Handler
        public static void UnregisterAllFiles(IFullContext context, DataContainerReference container)
        {
            // Sometimes this method gets called with non-Solution container
            // In this case we look for container type below it in the schematic and use Solution's container reference to proceed
            if (context.Project.GetContainerType(container) != "Melmedex.Simulation.Core.Addin:SimulationSolution")
            {
                var parentRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, container);
                if (parentRef is not null)
                    container = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSolution", context, parentRef);

                if (container == null)
                    return;
            }

            // Get the active design point to know which ones to release
            var activeDesignPointRef = GetActiveDesignPointQuery.InvokeAndWait(context);
            var activeDesignPoint = DataModelHelper.GetProperty<string>(context, activeDesignPointRef, "Name");

            var dataReferences = ProjectSchematicHelper.GetDataReferencesByType(context, container, "SimulationResultFile");
            var mdataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(container, SimulationStringConstants.szMagicKey);

            foreach (var dataReference in dataReferences)
            {
                // Check that this file was relevant for current MAPI
                // Only release it if it is transferred to solution - otherwise it is released already
                var currentFileRef = DataModelHelper.GetProperty<DataReference>(context, dataReference, "TransferFile");
                    
                if (currentFileRef != null)
                {
                    string currentFile = DataModelHelper.GetProperty<string>(context, currentFileRef, "Location");

                    if (!(String.IsNullOrEmpty(currentFile)) && System.IO.File.Exists(currentFile) && !IsFileBoundToNonActiveDesignPoint(activeDesignPoint, currentFile))
                    {
                        DisassociateFileWithContainerCommand.InvokeAndWait(context, currentFileRef, container);
                        // unregister main data files
                        UnregisterFileCommand.InvokeAndWait(context, currentFileRef, false, true);
                        DataModelHelper.SetProperty<DataReference>(context, dataReference, "TransferFile", null);
                    }
                }
                // Auxiliary files are unregistered in the same manner as the main ones
                var auxiliaryFileRefSet = DataModelHelper.GetProperty<DataReferenceSet>(context, dataReference, "AuxiliaryFiles");

                if (auxiliaryFileRefSet != null)
                {
                    foreach (var auxRef in auxiliaryFileRefSet)
                    {
                        string auxFile = DataModelHelper.GetProperty<string>(context, auxRef, "Location");
                        if (!(String.IsNullOrEmpty(auxFile)) && System.IO.File.Exists(auxFile) && !IsFileBoundToNonActiveDesignPoint(activeDesignPoint, auxFile))
                        {
                            DisassociateFileWithContainerCommand.InvokeAndWait(context, auxRef, container);
                            // unregister auxiliary data files
                            UnregisterFileCommand.InvokeAndWait(context, auxRef, false, true);
                        }
                    }
                    DataModelHelper.SetProperty<DataReferenceSet>(context, dataReference, "AuxiliaryFiles", null);
                }
            }

            // Iterate remote data map transfer map with removed DataObjects
            var mySolutionData = DataTransferHelper.FindSolutionLevelDataObject(context, container);
            foreach (var currentSimulationResultFile in dataReferences)
            {
                if (mdataObjectContainer is not null)
                {
                    var resultFileObjectToDelete = DataModelHelper.TryBind<ResultFileObj>(context, currentSimulationResultFile);
                    using (((IWriteLockContainer)context).ContainerWriteLock(container))
                    {
                        // also clear data from shared transfer file requests so that when rolling back, Mechanical
                        // does not attempt to transfer the deleted results
                        foreach (string k in mySolutionData.transferDataMap.Keys)
                        {
                            if (mySolutionData.transferDataMap[k].Data ==
                                resultFileObjectToDelete.GetDataReference())
                            {
                                mySolutionData.transferDataMap[k].Data = null;
                            }
                        }

                        mdataObjectContainer.DeleteDataObject(resultFileObjectToDelete);
                    }
                }
            }

            // In case of Solution Clean Cleanup, we need to clear the outputs here
            using (((IWriteLockContainer)context).ContainerWriteLock(container))
                context.Project.SignalOutputsReset(container);

            StateHelper.SignalOutputsGeneratedOnInternalTypes(context, container);
        }

         public override void ValidateArguments(IFullContext context)
        {
            var containerType = context.Project.GetContainerType(Container);
            // Validate the type of container to make sure it is solution type
            if (!(containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution")))
            {
                throw new InvalidOperationException(Message.Format(
                    "Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        public override IEnumerable<string> FilesThatAreGoingToBeDeleted
        {
            get
            {
                return SimulationSolutionOutputProviderHelper.ReturnFilesThatAreGoingToBeDeleted(CurrentContext.AsCommandContext, Container);
            }
        }

          public static void Call(IFullContext context, DataContainerReference container)
          {
            new CleanSolution
            {
                Container =  container,
            }.Execute(context);
         }
          
          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
         }

          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
         }

          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
         }

          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
         }

          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
         }

          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
         }

          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
         }

         [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static void InvokeAndWait(DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
         }

          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
         }

          [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
         {
            var command = new CleanSolution();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
         }
         
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanSolution Create()
        {
            return new CleanSolution();
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CleanSolution Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            CleanSolution command = new CleanSolution();
            command.SetContainer(Container);
            return command;
        }


        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
          public CleanSolution SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
          {
              Container = new_Container;
              _arguments_.Add("Container");
              return this;
          }

         [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public void InvokeAndWait(IProtectedContext context)
         {
            context.InvokeAsync(this).Wait();
         }

         [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public CommandAsyncResult InvokeAsync(IProtectedContext context)
         {
            return context.InvokeAsync(this);
         }

         [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
         {
            context.InvokeAsync(progressMonitor, this).Wait();
         }

         [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
         {
            return context.InvokeAsync(progressMonitor, this);
         }


         [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                default:
                    return null;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
          public bool _IsArgListProcessed_ = false; 
        
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _argumentsList_ = null;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>(); 
                }
                return _argumentsList_;
            }
        }
    }

}
