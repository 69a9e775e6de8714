using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.CFXCore.Data;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.ProjectSchematic.View;

namespace Melmedex.CFX.CFXCore.Commands
{
    /// <summary>
    /// <para>
    /// Displays run history and monitors for the most recent Solution update.
    /// </para>
    /// <para>
    /// CFX-Solver Manager is used for displaying monitors, and (if necessary) will be launched 
    /// by executing this command.
    /// </para>
    /// </summary>
    [Command("DisplayMonitors", Namespace = "CFX", Exposure = ExposureLevel.Private)]
    [DataContainerMethodForJournaling(CFXCoreAddin.CFXSolutionContainer.DataContainerType, "DisplayMonitors")]
    internal class DisplayMonitorsCommand : ICommand, ICommandBase
    {
        /// <summary>Data Container for a CFX Solution component.</summary>
        [Parameter]
        public DataContainerReference Solution;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = context.Project.GetContainerObject(Solution, FoundationAddin.ContainerKey) as DataObjectContainer;
            CFXSolutionSource CFXSolutionPropertiesSource = null;

            foreach (DataObject dataObject in container.GetDataObjectsByType(CFXSolutionSource.DataObjectType))
            {
                if (dataObject is CFXSolutionSource)
                {
                    CFXSolutionPropertiesSource = (CFXSolutionSource)dataObject;
                    break;
                }
            }

            if (CFXSolutionPropertiesSource == null)
            {
                return; // return gracefully from command so that GUI still updates
            }
            CFXSolutionPropertiesSource.MonitorRun(context);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = Create(Solution);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DisplayMonitorsCommand Create()
        {
            return new DisplayMonitorsCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DisplayMonitorsCommand Create(DataContainerReference Solution)
        {
            DisplayMonitorsCommand command = new DisplayMonitorsCommand();
            command.SetSolution(Solution);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DisplayMonitorsCommand SetSolution(DataContainerReference new_Solution)
        {
            Solution = new_Solution;
            _arguments_.Add("Solution");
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
            {
                return "<summary>\r\n <para>\r\n Displays run history and monitors for the most recent Solution update.\r\n </para>\r\n <para>\r\n CFX-Solver Manager is used for displaying monitors, and (if necessary) will be launched \r\n by executing this command.\r\n </para>\r\n </summary>";
            }
            if (paramName == "Solution")
            {
                return "Data Container for a CFX Solution component.";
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
    }

    /// <summary>
    /// <para>
    /// Contains UI information for display monitors.
    /// </para>
    /// </summary>
    [GuiOperation("Display Monitors", ImageName = "CFXSolver", AllowNestedOperations = true, IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 50.2f)]
    [Visibility(AttributeOptions.ContextMenu | AttributeOptions.Menu | AttributeOptions.Toolbar)]
    public class DisplayMonitorsGui : IGuiOperation
    {
        public void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView projectSchematicView = context.View as ProjectSchematicView;
            if (projectSchematicView == null || context.View.GetSingleUISelection<ProjectSchematic.IComponentSelection>().IsSharingSlave())
            {
                return;
            }

            DataContainerReference container = context.View.GetSelectedContainerByEntityType(context.Project,
                CFXCoreAddin.CFXSolutionContainer.DataContainerType);
            if (container == null)
            {
                return;
            }

            projectSchematicView.Workspace.SetStatus(ToString(), Message.Format("Starting {0}...", "CFX-Solver Manager"), projectSchematicView.Images["busy"]);
                
            try
            {
                DisplayMonitorsCommand.InvokeAndWait(context.CommandContext, container);
            }
            finally
            {
                projectSchematicView.Workspace.ClearStatus(ToString());
                
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            DataContainerReference container = guiInformation.View.GetSelectedContainerByEntityType(guiInformation.QueryContext.Project,
                CFXCoreAddin.CFXSolutionContainer.DataContainerType);
            if (container == null)
            {
                guiInformation.Visible = false;
                return;
            }
            guiInformation.Visible = true;

            bool theRunIsDone = false;
            using (IDisposable junk = ((IReadLockContainer)guiInformation.QueryContext).ContainerReadLock(container))
            {

                foreach (DataReference dataReference in guiInformation.QueryContext.Project.GetDataReferencesByType(container, CFXSolutionSource.DataObjectType))
                {
                    CFXSolutionSource CFXSolutionSource = guiInformation.QueryContext.Project.Bind<CFXSolutionSource>(dataReference);
                    theRunIsDone = CFXSolutionSource.CanMonitor();
                    break;
                }

            }
            guiInformation.Enabled = theRunIsDone;
        }
    }
}
