/*
 * Exits the active wizard as a command. Execute looks up the application registered as "Project",
 * reads its ApplicationContext, and then calls Addin.WizardLauncher.OnExitWizard. The command has
 * no parameters, so its static InvokeAsync and InvokeAndWait overloads only build a new instance
 * and send it to a supplied IProtectedContext or to CurrentContext.AsCommandContext. The waiting
 * forms set WillBeWaitedFor and block on Wait.
 */
namespace Melmedex.ACT.WorkBench.Commands
{
    /// <summary>
    /// Registered under the Wizard namespace rather than ACT, with the name ExitCurrentWizard and
    /// Hidden exposure.
    /// </summary>
    [global::Melmedex.Core.Commands.CommandAttribute("ExitCurrentWizard", Namespace = "Wizard", Exposure = global::Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public  class ExitCurrentWizardCommand : global::Melmedex.Core.Commands.ICommand
    {

        /// <summary>
        /// No member in this class appends to this list, so it stays null unless
        /// _SpecifiedArguments_ is assigned.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        global::System.Collections.Generic.List<string> _argumentsList_;
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;        


        /// <seealso cref="global::Melmedex.Core.Commands.ICommand.Execute(global::Melmedex.Core.Commands.IFullContext)" />
        public void Execute(global::Melmedex.Core.Commands.IFullContext context)
        {            
            // The lookup runs before the wizard exit, so an exception from GetApplication or from
            // reading ApplicationContext stops OnExitWizard from being reached.
            global::Melmedex.ACT.Core.Application.ApplicationAPI currentApplication = global::Melmedex.ACT.Core.ApplicationRepository.GetApplication("Project");
            global::Melmedex.ACT.Core.ApplicationContext applicationContext = currentApplication.ApplicationContext;
  
            // OnExitWizard is a static call with no arguments, so which wizard exits is decided
            // inside that member.
            Addin.WizardLauncher.OnExitWizard();
        }
        /// <param name="context">The context.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            // No parameters are set, so the instance reaches the context with an empty argument
            // record.
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            return context.InvokeAsync(command); 
        }
        /// <param name="context">The context.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context)
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            // A fresh configuration carries only WillBeWaitedFor, and Wait blocks the caller until
            // the wizard exit has run.
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="context">The context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            return context.InvokeAsync(progressMonitor, command);
        }
        /// <param name="context">The context.</param>
        /// <param name="progressMonitor">The progress monitor.</param>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            // The monitor is put into the configuration here, because that configuration is also
            // needed to carry the wait flag.
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="context">The context.</param>
        /// <param name="invokeConfiguration">The callback configuration.</param>        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            return context.InvokeAsync(invokeConfiguration, command);
        }
        /// <param name="context">The context.</param>
        /// <param name="invokeConfiguration">The callback configuration.</param>         
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.IProtectedContext context, global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            // Clone runs first and the flag is written on its result, which is what gets sent. A
            // null invokeConfiguration throws NullReferenceException here.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <summary>
        /// This method is called to execute the command in the current context
        /// asynchronously.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync()
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            // The command is routed to whatever CurrentContext.AsCommandContext yields at the
            // moment of the call.
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command); 
        }
        /// <summary>
        /// This method is called to execute the command in the current context
        /// and wait the finish of the command execution.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            global::Melmedex.Core.Commands.InvokeConfiguration configuration = new global::Melmedex.Core.Commands.InvokeConfiguration();
            // Same waiting pattern as the context overloads, but sent through the current context.
            configuration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }
        /// <param name="invokeConfiguration">The callback configuration.</param>  
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static global::Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            return global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        /// <param name="invokeConfiguration">The callback configuration.</param>          
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            ExitCurrentWizardCommand command = new ExitCurrentWizardCommand();
            // Clones before setting the flag, matching the context overload above.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            global::Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static ExitCurrentWizardCommand Create()
        {
            // With no parameters to fill in, this is the only factory, and its result can be sent
            // later through a context's InvokeAsync.
            return new ExitCurrentWizardCommand();
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public global::System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                // Returns null unless a list was assigned through the setter, because nothing else
                // fills the backing field.
                return this._argumentsList_;
            }
            set
            {
                // Copies the assigned sequence into a new list; assigning null makes the List
                // constructor throw ArgumentNullException.
                this._argumentsList_ = new global::System.Collections.Generic.List<string>(value);
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            // An empty paramName selects the command-level text and any other name returns null; a
            // null paramName throws NullReferenceException when Length is read.
            if (paramName.Length == 0)
            {
                return @"<summary>
  <para>This command activate the next step of the current wizard.</para>
  </summary>
  <example>
  <para>
  To activate the next step:
  </para>
  <code>
      Wizard.ActivateNextStep()
  </code>
  </example>";
            }
            return null;
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private global::System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                // Creates the list on first access, following the same pattern as the commands
                // that have setters.
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new global::System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }
        
        
        
    }

}
