using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;

namespace Melmedex.Simulation.Core.Commands
{
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "AcquireCouplingConnection")]
        [Command( "AcquireModelCouplingConnection", Namespace = "Mechanical" , Exposure = ExposureLevel.Exposed )]
    public  class AcquireModelCouplingConnection : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public DataContainerReference CouplingClientContainer;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;


public override void ExecuteCommand ( IFullContext context )
{
      DataReference ownerRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, Container);
      DataContainerReference modelContainerRef = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType(
       "Melmedex.Simulation.Core.Addin:SimulationModel", context, ownerRef);
      var coupledClientContainers = GetCoupledClientContainersQuery.InvokeAndWait(context, modelContainerRef);
      if (coupledClientContainers.Count > 0)
           throw new InvalidOperationException(Message.Format("The {0} may only be linked to one client.",
                                                               FormatUtilities.FormatComponentDisplayName(Container)));
      CreateContainerCouplingCommand.InvokeAndWait(context,
                                                  CouplingClientContainer, 
                                                  modelContainerRef);
}


/// <summary>
/// This is the command used to validate the input for the command, prior to execution.
/// </summary>
///
/// <param name="context">An instance of <see cref="IFullContext" /> that may be used to access the Melmedex Mechanical API.</param>
///
/// <exception cref="ArgumentException">Thrown if the argument is not valid.</exception>
///
public override void ValidateArguments ( IFullContext context )
{
// Validate Container of type Melmedex.Simulation.Core.Addin:SimulationModel
  if (context.Project.GetContainerType(Container) != "Melmedex.Simulation.Core.Addin:SimulationModel")
   {
      throw new ArgumentException( Message.Format(
         "The Container parameter must be of type {0}.  It is of type {1}", "Melmedex.Simulation.Core.Addin:SimulationModel",context.Project.GetContainerType(Container)));
   }
}

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = Create(Container, CouplingClientContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireModelCouplingConnection Create()
        {
            return new AcquireModelCouplingConnection();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AcquireModelCouplingConnection Create(DataContainerReference Container, DataContainerReference CouplingClientContainer)
        {
            AcquireModelCouplingConnection command = new AcquireModelCouplingConnection();
            command.SetContainer(Container);
            command.SetCouplingClientContainer(CouplingClientContainer);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireModelCouplingConnection SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AcquireModelCouplingConnection SetCouplingClientContainer(DataContainerReference new_CouplingClientContainer)
        {
            CouplingClientContainer = new_CouplingClientContainer;
            _arguments_.Add("CouplingClientContainer");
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
