using System;
using System.Collections.Generic;

namespace Melmedex.Simulation.Core.Commands
{
    
    /// <summary>
    /// AddinCommand to set new duplicate type
    /// </summary>
    [Melmedex.Core.Commands.CommandAttribute("SetNewDuplicateType", Namespace="Mechanical", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class SetNewDuplicateType : Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        
        
        /// <summary>
        /// The input to duplicate simulation manager commands
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute()]
        public int DuplicateType;

        /// <summary>
        /// Executes the command's core functionality, including arguments processed by the UI
        /// </summary>
        /// <param name="context">Full context</param>
        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            Addin.StaticHelper._DuplicateType = (DuplicateType)DuplicateType;
        }

        /// <summary>
        /// Validates arguments
        /// </summary>
        /// <param name="context">Full context</param>
        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
        }

        /// <summary>
        /// Invokes this command asynchronously. Arguments will be validated, but no progress monitoring will be displayed.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored.
        /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAndWait.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes this command asynchronously. Arguments will be validated and progress will be monitored and displayed in the given progress monitor.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored and displayed in the given progress monitor.
        /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAndWait.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes this command asynchronously. An Melmedex.Core.Commands.InvocationConfiguration is provided to configure how to invoke this command.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored and displayed in the given progress monitor.
        /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
        /// An Melmedex.Core.Commands.InvocationConfiguration is provided to configure how to invoke this command.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAndWait.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes this command asynchronously. Arguments will be validated, but no progress monitoring will be displayed.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored.
        /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAndWait.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Invokes this command asynchronously. An Melmedex.Core.Commands.InvokeConfiguration is provided to configure how to invoke this command.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// Invokes this command asynchronously and waits for completion. Arguments will be validated, and progress will be monitored.
        /// This method will block until the command completes, is aborted, or of the command cannot be invoked.
        /// An Melmedex.Core.Commands.InvocationConfiguration is provided to configure how to invoke this command.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAndWait.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Creates new object
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetNewDuplicateType Create()
        {
            return new SetNewDuplicateType();
        }

        /// <summary>
        /// Creates new object
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetNewDuplicateType Create(int DuplicateType)
        {
            SetNewDuplicateType command = new SetNewDuplicateType();
            command.SetDuplicateType(DuplicateType);
            return command;
        }

        /// <summary>
        /// The input to duplicate simulation manager commands
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public SetNewDuplicateType SetDuplicateType(int new_DuplicateType)
        {
            DuplicateType = new_DuplicateType;
            _arguments_.Add("DuplicateType");
            return this;
        }

        /// <summary>
        /// Invokes this command asynchronously. Arguments will be validated, but no progress monitoring will be displayed.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Invokes this command asynchronously. Arguments will be validated, but no progress monitoring will be displayed.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Invokes this command asynchronously. Arguments will be validated and progress will be monitored and displayed in the given progress monitor.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Invokes this command asynchronously. Arguments will be validated and progress will be monitored and displayed in the given progress monitor.
        /// For details, see Melmedex.Core.Commands.CommandExtensionMethods.InvokeAsync.
        /// A CommandException or an InvalidOperationException may be thrown.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The enumeration of specified arguments
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        /// <summary>
        /// Gets the documentation of a given param of the command
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        /// <summary>
        /// The enumeration of specified arguments
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>
        /// The list of specified arguments
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        /// <summary>
        /// The list of specified arguments
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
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
