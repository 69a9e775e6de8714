using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.Core.Locale;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("ReleaseSetupCouplingConnection", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Editing, Namespace = "Mechanical")]
    [DataContainerMethodForJournalingAttribute("Melmedex.Simulation.Core.Addin:SimulationSetup", "ReleaseCouplingConnection")]
    public class ReleaseSetupCouplingConnection : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public DataContainerReference CouplingServerContainer;

        [Parameter]
        public bool ShouldDeleteCouplingConnection;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public ReleaseSetupCouplingConnection()
        {
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (context.Project.GetContainerType(this.Container) != "Melmedex.Simulation.Core.Addin:SimulationSetup")
                throw new System.ArgumentException(Message.Format("The Container parameter must be of type {0}.  It is of type {1}", "Melmedex.Simulation.Core.Addin:SimulationSetup", context.Project.GetContainerType(this.Container)));
        }

        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            // Get the system reference
            Melmedex.Core.DataModel.DataReference sysRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, this.Container);

            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference solution = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSolution", context, sysRef);
            if (this.ShouldDeleteCouplingConnection && solution != null)
            {
                DeleteContainerCouplingCommand.InvokeAndWait(context, solution, this.CouplingServerContainer);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = Create(Container, CouplingServerContainer, ShouldDeleteCouplingConnection);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReleaseSetupCouplingConnection Create()
        {
            return new ReleaseSetupCouplingConnection();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReleaseSetupCouplingConnection Create(DataContainerReference Container, DataContainerReference CouplingServerContainer, bool ShouldDeleteCouplingConnection)
        {
            ReleaseSetupCouplingConnection command = new ReleaseSetupCouplingConnection();
            command.SetContainer(Container);
            command.SetCouplingServerContainer(CouplingServerContainer);
            command.SetShouldDeleteCouplingConnection(ShouldDeleteCouplingConnection);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReleaseSetupCouplingConnection SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReleaseSetupCouplingConnection SetCouplingServerContainer(DataContainerReference new_CouplingServerContainer)
        {
            this.CouplingServerContainer = new_CouplingServerContainer;
            _arguments_.Add("CouplingServerContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReleaseSetupCouplingConnection SetShouldDeleteCouplingConnection(bool new_ShouldDeleteCouplingConnection)
        {
            this.ShouldDeleteCouplingConnection = new_ShouldDeleteCouplingConnection;
            _arguments_.Add("ShouldDeleteCouplingConnection");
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
                return "<summary>\r\n \r\n </summary>";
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
