#region Using Directives
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.Interfaces;

using Melmedex.ExternalLoad.Core;
using Melmedex.ExternalLoad.Common.DataModel;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Commands;
#endregion
//-----------------
// Commands
//-----------------
namespace Melmedex.ExternalModel.Core.Commands
{
    /// <summary>
    /// Refresh Setup Status in Composer
    /// </summary>
    /// <param name="Container"> Specifies the reference container </param>
    /// <param name="RemainingContainers">  Parameter for RemainingContainers </param>
    /// <param name="RepositoryFilesToRefresh"> 
    /// Registered Repository files
    ///  </param>
    
    [CommandAttribute("RefreshSetup",
        Namespace = "ExternalModel", 
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Model)]
    public class RefreshSetup : CommandHelper {
        [ParameterAttribute]
        public DataContainerReference Container;
        [ParameterAttribute(
            Default = null, 
            IsOptional = true)]
        public System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> RemainingContainers;
        [ParameterAttribute(
            IsOptional = true, 
            Default = null)]
        public System.Collections.ObjectModel.ReadOnlyCollection<DataReference> RepositoryFilesToRefresh;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

		#region internal methods to set output parameters

        #endregion
        #region Generated code
        
		#region Functions to be implemented in C# (Output parameters' functions)

        #endregion



        #region Command execution
        public override void ExecuteCommand(IFullContext context) {
            var externalModelDataReference =
                Addin.GetExternalLoadDataReferenceFromContainerByType("ExternalModelData", context, Container);
            var currentRepositoryFileData = context.GetProperty<List<DataReference>>(externalModelDataReference, nameof(ExternalModelData.FilesData));
            if (!ExternalModelFileCommandHelper.HasRepositoryFilesChanged(RepositoryFilesToRefresh, currentRepositoryFileData))
                return;

            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalFilesRefreshed(Container);
                context.Project.SignalModified(Container);
            }
        }
        #endregion



        #region Implementation of abstract method ValidateArguments
        public override void ValidateArguments(IFullContext context) {
            if (Container == null) {
                throw new System.ArgumentException("Container cannot be null.");
            }
            var containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup")) {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion

        #region Invocation
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = Create(Container, RemainingContainers, RepositoryFilesToRefresh);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetup Create() {
            return new RefreshSetup();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetup Create(DataContainerReference Container) {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetup Create(DataContainerReference Container, ReadOnlyCollection<DataContainerReference> RemainingContainers, ReadOnlyCollection<DataReference> RepositoryFilesToRefresh) {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            command.SetRemainingContainers(RemainingContainers);
            command.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetContainer(DataContainerReference new_Container) {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetRemainingContainers(ReadOnlyCollection<DataContainerReference> new_RemainingContainers) {
            RemainingContainers = new_RemainingContainers;
            _arguments_.Add("RemainingContainers");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetRepositoryFilesToRefresh(ReadOnlyCollection<DataReference> new_RepositoryFilesToRefresh) {
            RepositoryFilesToRefresh = new_RepositoryFilesToRefresh;
            _arguments_.Add("RepositoryFilesToRefresh");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if (paramName == "RepositoryFilesToRefresh") {
                return "Registered Repository files";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if (_argumentsList_ == null) {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
        #endregion

        #endregion

    }



    /// <summary>
    /// Reset Setup in Composer
    /// </summary>
    /// <param name="Container">  The container the command will operate on </param>
    [CommandAttribute("ResetSetup",
        Namespace = "ExternalModel", 
        Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Model)]
    public class ResetSetup : CommandHelper {
        [ParameterAttribute]
        public DataContainerReference Container;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

		#region internal methods to set output parameters

        #endregion
        #region Generated code
        
		#region Functions to be implemented in C# (Output parameters' functions)

        #endregion



        #region Command execution
        public override void ExecuteCommand(IFullContext context) {
            // get input setup data reference and reset data values
            var inputDataReference = context.GetDataReferencesByType(Container, "ExternalModelData").TryFirst();
            var externalModelData = context.Project.Bind<ExternalModelData>(inputDataReference);
            ResetData(externalModelData);

            // get output setup data reference and reset data values
            var outputDataReference = context.GetDataReferencesByType(Container, "ExternalModelOutput").TryFirst();
            if (outputDataReference != null)
            {
                var container = (DataObjectContainer)context.Project.GetContainerObject(Container, ExternalLoadConstants.MagicKey);
                var externalModelOutput = context.Project.Bind<ExternalModelOutput>(outputDataReference);

                ResetData(externalModelOutput);

                using (context.ContainerWriteLock(Container))
                {
                    container.DeleteDataObject(externalModelOutput);
                }
            }
            ExternalModelHelper.GetExternalModelOutput(context, Container);

            // set status and icon in schematic
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SignalModified(Container);
            }
            SetIconForContainerCommand.InvokeAndWait(context, Container, "setup");
        }
        #endregion



        #region Implementation of abstract method ValidateArguments
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                throw new System.ArgumentException("Container cannot be null.");
            }
            var containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
            {
                throw new System.InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion

        #region Invocation
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetSetup Create()
        {
            return new ResetSetup();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetSetup Create(DataContainerReference Container)
        {
            var command = new ResetSetup();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetSetup SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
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
            if (paramName == "Container")
            {
                return "The container the command will operate on";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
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
        #endregion

        #endregion

        #region Private methods
        private static void ResetData(DataObject dataObject)
        {
            if (dataObject != null)
            {
                var resettableTotalData = dataObject as IResettable;
                resettableTotalData?.Reset();
            }
        }
        #endregion
    }



}
