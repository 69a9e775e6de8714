using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MultiphysicsCoupling.Core.Core;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    [Command("SetupSourcesChanged", Namespace = "MultiphysicsCoupling", Exposure = (ExposureLevel)3)]
    public class SetupSourcesChanged : CommandHelper
    {
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public SetupSourcesChanged()
        {
        }

        public override void ExecuteCommand(IFullContext context)
        {
            var coupling = CouplingComponentsFactory.Instance.GetComponent(Container);
            if (coupling != null)
                coupling.ProcessInputDataTransferSources(context, SourceContainers);

            CommandUtilities.WarnIfSystemsForUpstreamContainersHaveSameName(Container);
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
                throw new ArgumentException("Container cannot be null.");

            if ((object)SourceContainers == null)
                throw new ArgumentException("SourceContainers cannot be null.");
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetupSourcesChanged Create()
        {
            return new SetupSourcesChanged();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetupSourcesChanged Create(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = new SetupSourcesChanged();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetupSourcesChanged SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetupSourcesChanged SetSourceContainers(SourceContainerDictionary new_SourceContainers)
        {
            SourceContainers = new_SourceContainers;
            _arguments_.Add("SourceContainers");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
                return "<summary>\r\n This is the implementation of the SetupSourcesChanged command.\r\n </summary>";

            if (paramName == "Container")
                return "The container the command will operate on";

            if (paramName == "SourceContainers")
                return "The new upstream source containers, indexed by data transfer type";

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

    [Command("SolutionSourcesChanged", Namespace = "MultiphysicsCoupling", Exposure = (ExposureLevel)3)]
    public class SolutionSourcesChanged : CommandHelper
    {
        [Parameter(IsOptional = true)]
        public DataContainerReference Container;

        [Parameter(IsOptional = true)]
        public SourceContainerDictionary SourceContainers;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public SolutionSourcesChanged()
        {
        }

        public override void ExecuteCommand(IFullContext context)
        {
            var coupling = CouplingComponentsFactory.Instance.GetComponent(Container);
            if (coupling != null)
                coupling.ProcessInputDataTransferSources(context, SourceContainers);
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (Container == null)
                throw new ArgumentException("Container cannot be null.");

            if ((object)SourceContainers == null)
                throw new ArgumentException("SourceContainers cannot be null.");
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = Create(Container, SourceContainers);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SolutionSourcesChanged Create()
        {
            return new SolutionSourcesChanged();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SolutionSourcesChanged Create(DataContainerReference Container, SourceContainerDictionary SourceContainers)
        {
            var command = new SolutionSourcesChanged();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SolutionSourcesChanged SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SolutionSourcesChanged SetSourceContainers(SourceContainerDictionary new_SourceContainers)
        {
            SourceContainers = new_SourceContainers;
            _arguments_.Add("SourceContainers");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
                return "<summary>\r\n This is the implementation of the SolutionSourcesChanged command.\r\n </summary>";

            if (paramName == "Container")
                return "The container the command will operate on";

            if (paramName == "SourceContainers")
                return "The new upstream source containers, indexed by data transfer type";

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
