using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("AcquireSimulationSolutionConnection", Namespace = "Mechanical", Exposure = ExposureLevel.DeveloperOnly)]
    public class AcquireSimulationSolutionConnectionCommand : CommandHelper
    {
        [Parameter]
        public DataReference Entity;

        [Parameter]
        public string DataType;

        [Parameter(IsReturnValue = true)]
        public Output<Guid> ConnectionKey;

        [Parameter(IsOptional = true, Default = null)]
        public List<string> AdditionalPrerequisites;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public override void ExecuteCommand(IFullContext context)
        {

            SimSolutionTransferDataArgs args = new SimSolutionTransferDataArgs();
            args.DataType = DataType;
            args.AdditionalPrerequisites = AdditionalPrerequisites;

            ITransferData transferData = DataModelHelper.TryBind<ITransferData>(context, Entity);

            Guid key = transferData.AcquireDataConnection(context, args);

            Output.SetIfNotNull<Guid>(ConnectionKey, key);
        }

        public override void ValidateArguments(IFullContext context)
        {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            context.InvokeAsync(command);
            return command.ConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            context.InvokeAsync(progressMonitor, command);
            return command.ConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return command.ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            context.InvokeAsync(invokeConfiguration, command);
            return command.ConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return command.ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return command.ConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<Guid> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return command.ConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Guid InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = Create(Entity, DataType, AdditionalPrerequisites);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
            return command.ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireSimulationSolutionConnectionCommand Create()
        {
            return new AcquireSimulationSolutionConnectionCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireSimulationSolutionConnectionCommand Create(DataReference Entity, string DataType)
        {
            AcquireSimulationSolutionConnectionCommand command = new AcquireSimulationSolutionConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetConnectionKey(new Output<Guid>());
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireSimulationSolutionConnectionCommand Create(DataReference Entity, string DataType, List<string> AdditionalPrerequisites)
        {
            AcquireSimulationSolutionConnectionCommand command = new AcquireSimulationSolutionConnectionCommand();
            command.SetEntity(Entity);
            command.SetDataType(DataType);
            command.SetAdditionalPrerequisites(AdditionalPrerequisites);
            command.SetConnectionKey(new Output<Guid>());
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireSimulationSolutionConnectionCommand SetEntity(DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireSimulationSolutionConnectionCommand SetDataType(string new_DataType)
        {
            DataType = new_DataType;
            _arguments_.Add("DataType");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireSimulationSolutionConnectionCommand SetAdditionalPrerequisites(List<string> new_AdditionalPrerequisites)
        {
            AdditionalPrerequisites = new_AdditionalPrerequisites;
            _arguments_.Add("AdditionalPrerequisites");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireSimulationSolutionConnectionCommand SetConnectionKey(Output<Guid> new_ConnectionKey)
        {
            ConnectionKey = new_ConnectionKey;
            _arguments_.Add("ConnectionKey");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Guid InvokeAndWait(IProtectedContext context)
        {
            EnsureConnectionKey();
            context.InvokeAsync(this).Wait();
            return ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Guid> InvokeAsync(IProtectedContext context)
        {
            EnsureConnectionKey();
            context.InvokeAsync(this);
            return ConnectionKey;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Guid InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            EnsureConnectionKey();
            context.InvokeAsync(progressMonitor, this).Wait();
            return ConnectionKey.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<Guid> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            EnsureConnectionKey();
            context.InvokeAsync(progressMonitor, this);
            return ConnectionKey;
        }

        private void EnsureConnectionKey()
        {
            if (ConnectionKey == null)
            {
                SetConnectionKey(new Output<Guid>());
            }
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
    }
}
