/*
 * Implements the journaled command that asks a running AUTODYN editor to save its contents; it is
 * registered as SaveSetup, with SaveSolution kept as an alias. Execute resolves the solution data
 * object from the Container reference and refuses with ApplicationBusyException while a solve is
 * in progress. It then looks up the IPC channel for that object and, if one is connected, sends a
 * SAVE message and waits up to ten seconds for a save-complete signal. The static InvokeAsync and
 * InvokeAndWait overloads each build a fresh instance, set Container through SetContainer and hand
 * it to either a supplied context or CurrentContext.AsCommandContext.
 */
using Melmedex.AUTODYN.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using static Melmedex.Core.Commands.CurrentContext;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using Melmedex.AUTODYN.Commands;
using System.Threading;

namespace Melmedex.AUTODYN.Commands
{
    /// <summary>
    /// Called internally by the AUTODYN system to tell the
    /// AUTODYN editor to save it's contents.
    /// </summary>
    [Command("SaveSetup", Namespace = "Autodyn", DeprecatedAlias = "SaveSolution")]
    [DataContainerMethodForJournaling("Melmedex.AUTODYN.DataModel.Addin:AUTODYN_Solution", "Save")]
    public class SaveSolution : ICommand
    {
        /// <summary>
        /// The Workbench reference for the setup component.
        /// </summary>
        [Parameter(DeprecatedAlias = "SolutionDataContainer")]
        public DataContainerReference Container;
        /// <summary>
        /// Runs inside the command framework, so it receives a full context whose Project is used
        /// to resolve Container; it returns nothing and reports a busy solver only by throwing.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The reference names a Workbench component; this helper turns it into the AUTODYN
            // solution object that carries the running flag and the data reference used for IPC
            // lookup.
            AUTODYNSolutionDataObject autodynsolution = Utilities.GetSolutionDataObjectFromContainerRef(context.Project, this.Container);
            // Saving is blocked while bIsRunning is true, so a save request never interleaves with
            // an active solve.
            if (autodynsolution.bIsRunning)
            {
                throw new ApplicationBusyException("AUTODYN is solving at the moment so can not save.");
            }
            // The IPC object is looked up per data reference, so each solution has its own channel
            // to its editor process.
            AUTODYNIPC ipc = Addin.GetIPCForReference(context, autodynsolution.GetDataReference());
            // With no IPC object, or one whose _ipcinter is null, there is no editor to talk to,
            // so the command ends quietly without saving or throwing.
            if (ipc == null || ipc._ipcinter == null)
            {
                return;
            }
            // Both strings passed to SendMessageToAd hold the same text, SAVE.
            string x = "SAVE";
            string empty = "SAVE";
            if (ipc != null)
            {
                // The message is sent before the event below is replaced and before any waiting
                // starts.
                ipc.SendMessageToAd(x, empty);
                ipc._mreSaveComplete = new ManualResetEvent(false);
                // WaitOne blocks this thread for at most 10000 milliseconds; its boolean result is
                // not checked, so Execute returns after the signal or after ten seconds, whichever
                // comes first.
                ipc.MonitorSaveCompleteEvent.WaitOne(10000);
            }
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            // The command object is created fresh per call, so arguments from one invocation never
            // leak into another.
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            return context.InvokeAsync(newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // Wait blocks the calling thread until the command finishes; WillBeWaitedFor tells the
            // framework in advance that the caller will block on it.
            context.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            // Unlike the non-waiting overload, the monitor is attached through the configuration
            // rather than passed to InvokeAsync directly.
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            // The caller's configuration is cloned before WillBeWaitedFor is set, so the object
            // the caller passed in is left unchanged and can be reused.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            // Without an explicit context, the ambient CurrentContext is used, so these overloads
            // only work where a command context is current.
            return CurrentContext.AsCommandContext.InvokeAsync(newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, newAddinCommand);
        }

        /// <summary>
        /// Factory method to create an object of type SaveSolution, and wait for it complete
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            // Same cloning as the context-taking overload: the caller's configuration keeps its
            // own WillBeWaitedFor value.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration: invokeConfiguration, command: newAddinCommand).Wait();
        }

        /// <summary>
        /// Returns an object that can be passed to IProtectedContext.InvokeAsync(...) to cause the this command to run.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SaveSolution Create()
        {
            // No argument is recorded here, so _SpecifiedArguments_ stays null until SetContainer
            // is called or the setter is used.
            var returnValue = new SaveSolution();
            return returnValue;
        }

        /// <summary>
        /// Returns an object that can be passed to IProtectedContext.InvokeAsync(...), such that the command will cause the call method with those arguments
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static SaveSolution Create(DataContainerReference Container)
        {
            SaveSolution newAddinCommand = new SaveSolution();
            newAddinCommand.SetContainer(Container);
            return newAddinCommand;
        }

        /// <summary>
        /// Stores the reference and records the name Container in the argument list; it returns the
        /// same instance so calls can be chained. Calling it twice adds the name twice.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public SaveSolution SetContainer(DataContainerReference new_Container)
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
            // Uses the context's default invocation, without the WillBeWaitedFor configuration the
            // static InvokeAndWait overloads set.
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
            // The progress monitor is passed straight to the context together with this already
            // configured instance.
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        List<String> _argumentsList_;

        /// <summary>
        /// Lazily creates the backing list on first access, so SetContainer can always add a name
        /// without a null check.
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
        /// Exposes which parameters were explicitly set; the getter returns the backing field
        /// directly, not the lazy property, so it yields null when nothing was set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
           get
           {
              return _argumentsList_;
           }

           // The setter copies the incoming sequence into a new list, so later changes to the
           // caller's collection do not affect this command.
           set
           {
              _argumentsList_ = new List<String>(value);
           }
        }

        /// <summary>
        /// Supplies documentation text by parameter name: the empty string selects the command
        /// summary, Container selects its parameter text, and any other name yields null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            // The empty-name check comes first, so an empty string always returns the class
            // summary.
            if (paramName.Length == 0)
            {
                return @"<summary>
 Called internally by the AUTODYN system to tell the
 AUTODYN editor to save it's contents.
 </summary>";
            }
            // The comparison uses string.Equals, so it is case-sensitive: container in lowercase
            // falls through to null.
            if (paramName.Equals("Container"))
            {
                return @"The Workbench reference for the setup component.";
            }
            // Null signals that the command has no parameter of the requested name.
            return null;
        }
    }
}
