using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.ProjectSchematic;
using System;

namespace Melmedex.MultiphysicsCoupling.Core.Commands
{
    /// <summary>
    /// This is the implementation of the RefreshSetup command.
    /// </summary>
    [Command("RefreshSetup", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.WorkbenchOnly,
        Namespace = "MultiphysicsCoupling")]
    public class RefreshSetup : CommandHelper
    {
        [Parameter]
        /// <summary>
        /// The container the command will operate on
        /// </summary>
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;

        /// <summary>
        /// Initialize the data members with default values
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        public override void ExecuteCommand(IFullContext context)
        {
            SourceContainerDictionary containerDictionary = ProjectSchematicHelper.GetModifiedUpstreamContainers(context, this.Container);
            CouplingComponent component = CouplingComponentsFactory.Instance.GetComponent(this.Container);
            if (component != null)
            {
                component.Refresh(context, containerDictionary);
            }
            using (context.ContainerWriteLock(this.Container))
            {
                context.Project.SignalRefreshed(this.Container);
            }
            context.EventManager.PublishAndWait(new StandardEvent("SCCoreDataChanged", "SCCoreDataChanged", "SCAddinCore", new object[0]));
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (this.Container == null)
                throw new ArgumentException("Container cannot be null.");
        }
        /// <summary>
        /// The list of arguments of the command that have been given a specified value
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>
        /// Initializes protected arguments
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            return context.InvokeAsync(cmd);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, cmd);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, cmd);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(cmd);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container); invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
        }
        /// <summary>
        /// Creates a default version of the command
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetup Create()
        {
            return new RefreshSetup();
        }
        /// <summary>
        /// Creates a version of the command with the listed arguments already initialized
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetup Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            RefreshSetup cmd = new RefreshSetup();
            cmd.SetContainer(Container);
            return cmd;
        }
        /// <summary>
        /// Sets the Container command argument. Refer to the Container field for the
        /// description of this argument.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }
        /// <summary>
        /// Invokes this command and waits for command completion.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        /// <summary>
        /// Create and invokes this command. Returns object to either wait synchronously or asynchronously.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <summary>
        /// Invokes this command and waits for command completion with a progress monitor.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        /// <summary>
        /// Create and invokes this command with a progress monitor. Returns object to either wait synchronously or asynchronously.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }

            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }
        /// <summary>
        /// Get the documentation for specific argument.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            switch (paramName)
            {
                case "":
                    return "<summary>\r\n This is the implementation of the RefreshSetup command.\r\n </summary>";
                case "Container":
                    return "The container the command will operate on";
            }
            return null;
        }
        /// <summary>
        /// The list of arguments of the command that have been given a specified value
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return _argumentsList_;
            }
        }




    }
}
