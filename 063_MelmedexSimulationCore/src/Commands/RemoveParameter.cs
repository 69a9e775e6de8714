namespace Melmedex.Simulation.Core.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.Simulation.Core.DataModel.Parameters;
    using Melmedex.Simulation.Core.DataModel.StringConstants;

    /// <summary>
    /// A command replacement for "rm" that operates from Managed types rather than just DataReferences/MelvirenValues
    /// used for internal territory only.  This method does not take care of teh Simulation Connection object,
    /// it is the responsibility of the calling function to engage the right logic for that reference.
    /// </summary>
    [Command("RemoveParameter", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class RemoveParameter : CommandHelper
    {
        /// <summary>
        /// A Managed Type representing the parameters
        /// </summary>
        [Parameter]
        public string ParameterId;

        /// <summary>
        /// A reference to the addin collections manager object for the model
        /// </summary>
        [Parameter]
        public DataReference SimulationConnection;

        /// <summary>
        /// An optional parameter specifying the container that holds the parameter
        /// </summary>
        /// <remarks>If null we will use FolderDSId of the containing component to find the container where this parameter is stored</remarks>
        [Parameter(IsOptional = true, Default = null)] 
        public DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;


        /// <summary>
        /// Remove the requested parameter from the parameterManagerRef and the project
        /// </summary>
        /// <param name="context">The command context</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Find the the parameter to be updated
            DynamicParameterObject paramDesired = ParameterHelper.FindSimulationParameter(context, this.ParameterId, SimulationConnection);
            if (paramDesired == null)
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, String.Format("Cannot find parameter for ID: {0}", this.ParameterId));
                return;
            }
            DataReference paramDesiredRef = paramDesired.GetDataReference();

            // Need to find the correct container to put this paramter in
            DataContainerReference paramContainerRef = this.Container; // (if its passed in we will use this)
            if (paramContainerRef == null)
            {
                paramContainerRef = ParameterHelper.GetContainerForParameter(context,
                    DataModelHelper.GetProperty<int>(context, paramDesiredRef, "FolderDSId"), SimulationConnection);
                if (paramContainerRef == null)
                {
                    return;
                }
            }
            var parameterContainer =
                context.Project.GetContainerObject(paramContainerRef,
                    SimulationStringConstants.szMagicKey) as DataObjectContainer;

            // Finally we have our parameter, its container, and the ParameterManager associated with the simulation context

            // work around to remove association between parameter and context data object
            DisassociateParameterCommand.InvokeAndWait(context, paramDesired.ParamDataRef, paramDesired.GetDataReference(), "Value");


            // Delete the parameter from the parameter manager
            DeleteParameterCommand.InvokeAndWait(context, paramDesired.ParamDataRef);

            // need to remove it from the DataObjectContainer 
            using (context.ContainerWriteLock(parameterContainer.ContainerReference))
            {
                parameterContainer.DeleteDataObject(paramDesired);
            }
        }

        /// <summary>
        /// A method to validate the external arguments provided to the command. Checks the type of a supplied container.
        /// </summary>
        /// <param name="context">The command context</param>
        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
            {
                return;
            }
            // verify that the container is an Melmedex.Simulation.Core data container
            var containerType = context.Project.GetContainerType(Container);
            if (!containerType.StartsWith("Melmedex.Simulation.Core.Addin"))
            {
                throw new System.InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string ParameterId, DataReference SimulationConnection, DataContainerReference Container = null)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveParameter Create()
        {
            return new RemoveParameter();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveParameter Create(string ParameterId, DataReference SimulationConnection)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RemoveParameter Create(string ParameterId, DataReference SimulationConnection, DataContainerReference Container)
        {
            RemoveParameter command = new RemoveParameter();
            command.SetParameterId(ParameterId);
            command.SetSimulationConnection(SimulationConnection);
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveParameter SetParameterId(string new_ParameterId)
        {
            this.ParameterId = new_ParameterId;
            this._arguments_.Add("ParameterId");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveParameter SetSimulationConnection(DataReference new_SimulationConnection)
        {
            this.SimulationConnection = new_SimulationConnection;
            this._arguments_.Add("SimulationConnection");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RemoveParameter SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            this._arguments_.Add("Container");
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
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n A command replacement for \"rm\" that operates from Managed types rather than just DataReferences/MelvirenValues\r\n used for internal territory only.  This method does not take care of teh Simulation Connection object,\r\n it is the responsibility of the calling function to engage the right logic for that reference.\r\n </summary>";
            }
            if (paramName == "ParameterId")
            {
                return "A Managed Type representing the parameters";
            }
            if (paramName == "SimulationConnection")
            {
                return "A reference to the addin collections manager object for the model";
            }
            if (paramName == "Container")
            {
                return "An optional parameter specifying the container that holds the parameter";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
}
