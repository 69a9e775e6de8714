using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;

using Melmedex.ExternalConnectionAddin.CustomSystems.Queries;


namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
    /// <summary>
    /// This command handles the "resetting" of the component.
    /// </summary>
    [Command("ResetGenericTransferComponent")]
    public class ResetGenericTransferComponentCommand : ICommand    
    {
        #region Parameters

        /// <summary>
        /// The container that the refresh has been called on.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        #endregion

        #region Execution

        /// <summary>
        /// Executes the command
        /// </summary>
        public void Execute(IFullContext context)
        {
            DataReferenceSet dataReferences = GetGenericTransferComponentOutputObjectsQuery.InvokeAndWait(Container);
           
            foreach (DataReference dataReference in dataReferences)
            {
                Dictionary<string, string> properties = new Dictionary<string, string>();
                if (Utilities.Utilities.transferTypePropertyMap.TryGetValue(dataReference.Type, out properties))
                {
                    foreach (string property in properties.Keys)
                    {
                        using (context.ContainerWriteLock(dataReference.Container))
                        {
                            context.Project.SetProperty(dataReference, property, null);
                        }
                    }
                }
            }
        }

        #endregion

        #region Documentation

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return "<summary>\r\n This command handles the \"resetting\" of the component.\r\n </summary>";
      if (paramName == "Container")
                return "The container that the refresh has been called on.";
      return null;
        }

        #endregion

        #region Invoke Calls

        #region Invoking InvokeAsync

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfig, (ICommandBase)command).Wait();
        }

        #endregion

        #region InvokeAsync with Progress Monitor

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfig, (ICommandBase)command).Wait();
        }

        #endregion

        #region Invoking with InvokeConfiguration

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        #endregion

        #region Invoking on CurrentContext with Constructor

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfig = new InvokeConfiguration();
            invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, (ICommandBase)command).Wait();
        }

        #endregion

        #region Invoking on CurrentContext with Constructor and InvokeConfiguration

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        #endregion

        #endregion 

        #region Arguments

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        #region Specified Arguments

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new List<string>(value); } }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null) _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new ResetGenericTransferComponentCommand.
        /// </summary>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetGenericTransferComponentCommand Create()
        {
            return new ResetGenericTransferComponentCommand();
        }

        /// <summary>
        /// Creates a new ResetGenericTransferComponentCommand.
        /// </summary>
        /// <param name="Container">
        /// The container to reset.
        /// </param>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ResetGenericTransferComponentCommand Create(DataContainerReference Container)
        {
            ResetGenericTransferComponentCommand command = new ResetGenericTransferComponentCommand();
            command.SetContainer(Container);
            return command;
        }
        #endregion

        #region Optional Arguments

        /// <summary>
        /// Sets the Container parameter for the command.
        /// Returns this 
        /// </summary>
        /// <param name="new_Container">
        /// The container to reset.
        /// </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ResetGenericTransferComponentCommand SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        #endregion

        #endregion

        #region Observing Methods

        #region InvokeAndWait
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        #endregion

        #region InvokeAsync

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        #endregion

        #region InvokeAndWait with Progress Monitor

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        #endregion

        #region InvokeAsync with Progress Monitor

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion

        #endregion
    }
}
