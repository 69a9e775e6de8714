using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using Melmedex.AUTODYN.Commands;
namespace Melmedex.AUTODYN.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.ProgressMonitoring;

    /// <summary>
    /// NO LONGER USED.
    /// 
    /// Tells the AUTODYN editor to run the currently loaded
    /// model to completion.
    /// </summary>
    [Command("RunSetup", Namespace = "Autodyn", DeprecatedAlias = "RunSolution")]
    public class RunSolution : ICommand
    {
        /// <summary>
        /// Container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Execute should never be called.
        /// </summary>
        public void Execute(IFullContext context)
        {
        }


        /// <summary>
        /// Factory method to create an object of type RunSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            // Each factory builds a fresh command and records its argument through SetContainer,
            // so Container is listed in _SpecifiedArguments_; assigning the field directly would
            // leave it unlisted.
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            return context.InvokeAsync(newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // WillBeWaitedFor is set because this caller blocks on Wait() until the command
            // finishes; the async overloads leave the configuration at its defaults.
            context.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            // The caller's configuration is cloned before WillBeWaitedFor is set, so the object
            // passed in is never changed by this call.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            // Overloads without a context argument dispatch through
            // CurrentContext.AsCommandContext, so they depend on a current command context being
            // available to the calling code.
            return CurrentContext.AsCommandContext.InvokeAsync(newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type RunSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Returns an object that can be passed to IProtectedContext.InvokeAsync(...) to cause the this command to run.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static RunSolution Create()
        {
            // This returns a command with Container unset and no specified arguments;
            // _SpecifiedArguments_ stays null until SetContainer runs or the setter is used.
            var returnValue = new RunSolution();
            return returnValue;
        }

        /// <summary>
        /// Returns an object that can be passed to IProtectedContext.InvokeAsync(...), such that the command will cause the call method with those arguments
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static RunSolution Create(DataContainerReference Container)
        {
            RunSolution newAddinCommand = new RunSolution();
            newAddinCommand.SetContainer(Container);
            return newAddinCommand;
        }

        /// <summary>
        /// Calling this more than once adds "Container" to the argument list again, so the list can
        /// hold duplicates.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public RunSolution SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        /// <summary>
        /// Runs the command when called from a context.InvokeAsync(...) method.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// Runs the command when called from a context.InvokeAsync(...) method.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// This flag is public and is neither read nor written in this class.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        List<String> _argumentsList_;

        /// <summary>
        /// The list is created on first access, so SetContainer always has a list to add to.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<String>();
                }
                return _argumentsList_;
            }
        }

        /// <summary>
        /// The getter reads the backing field directly rather than through _arguments_, so it
        /// returns null until an argument is recorded or the setter is called. The setter copies
        /// the sequence it is given, and a null value throws from the List constructor.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
           get
           {
              return _argumentsList_;
           }

           set
           {
              _argumentsList_ = new List<String>(value);
           }
        }

        /// <summary>
        /// An empty name returns the class summary, "Container" returns its (empty) parameter text,
        /// and any other name returns null. A null paramName throws on the Length check.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 NO LONGER USED.
 
 Tells the AUTODYN editor to run the currently loaded
 model to completion.
 </summary>";
            }
            if (paramName.Equals("Container"))
            {
                return @"";
            }
            return null;
        }

    }
}
