/*
 * Implements the application API for the "Project" context. It runs project commands with named
 * outputs and wires application-context events to the schematic manager and UI factories. It also
 * routes extension callbacks either onto the UI operation queue or into a command context.
 * Initialize must run before the project-loaded and extension events are handled, since it stores
 * the context and subscribes every handler. Routing depends on shared static switches:
 * UseUIThread, UseExecuteCallbackCommand (temporarily set by ProjectExtensionAPI.ExecuteCommand)
 * and InternalCurrentContext.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core;
using Melmedex.ACT.Core.Application;
using Melmedex.ACT.Core.Application.DataModel;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Workflow;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.UI.Views;
using Melmedex.Utilities;
using Melmedex.ACT.WorkBench.Commands;
using Melmedex.ACT.WorkBench.Interfaces;
using Melmedex.ACT.WorkBench.Schematic;
using Melmedex.ACT.WorkBench.UI;
using Melmedex.ACT.WorkBench.Preferences;
using Microsoft.Scripting.Hosting;

namespace Melmedex.ACT.WorkBench.Project
{
    public partial class ProjectApplicationAPI : ApplicationAPI, IWorkflowManagerProvider
    {
        /// <summary>
        /// Backing field for InternalCurrentContext. While it is null, the getter falls back to the
        /// current command context.
        /// </summary>
        private static Melmedex.Core.Commands.IProtectedContext _internalContext;

        /// <summary>
        /// Setting this to null restores the fallback to CurrentContext.AsCommandContext, which is
        /// evaluated on each read.
        /// </summary>
        public static Melmedex.Core.Commands.IProtectedContext InternalCurrentContext
        { get { return _internalContext ?? Melmedex.Core.Commands.CurrentContext.AsCommandContext; } set { _internalContext = value; } }

        /// <summary>
        /// Also used as the key that ProjectDebuggerHelper looks up in Addin.Contexts, and copied
        /// into the base ContextName by the constructor.
        /// </summary>
        public static string ContextName = "Project";

        /// <summary>
        /// Control type names this application accepts. SupportedControls wraps this list
        /// read-only, so later additions to this mutable static list still show through that
        /// wrapper.
        /// </summary>
        public static List<string> ProjectControls = new List<string>
        {
            // Built in
            "integer",
            "float",
            "text",
            "select",
            "custom",
            "applycancel",
            "fileopen",
            "folderopen",
            "double",
            "string",
            "datareference",
            "boolean",
            "object",
            "quantity",
            "option",
            "enum",
            "list",
            "datacontainerreference",
            "dictionary"            
        };

        /// <summary>
        /// When false, UICallDelegate, CBCallDelegate and InternalCall never use the UI operation
        /// path, even in an interactive session.
        /// </summary>
        public static bool UseUIThread = true;
        /// <summary>
        /// Decides how CBCallDelegate runs callbacks when no command context is current: through
        /// ExecuteCallbackCommand or the helper's command flag, instead of directly.
        /// </summary>
        public static bool UseExecuteCallbackCommand = false;

        internal ProjectObjectManager ObjectMgr = new ProjectObjectManager();

        private readonly ProjectToolbarManager _tbMgr = new ProjectToolbarManager();        
        
        internal SchematicManager SchematicManager = new SchematicManager();

        /// <summary>
        /// Copies the static name into the base class so the base sees "Project" as its context.
        /// </summary>
        internal ProjectApplicationAPI()
        {
            base.ContextName = ContextName;
        }

        public override ReadOnlyCollection<string> SupportedControls
        {
            get { return ProjectControls.AsReadOnly(); }
        }

        /// <summary>
        /// Runs a command of the project by its name (Namespace.Name) with its arguments; each name
        /// of vars receives the command's output of that name.
        /// </summary>
        public override void ExecuteCommand(string cmd, Dictionary<string, object> args, Dictionary<string, object> vars, bool record)
        {
            // Resolves the command by its full name through the session's CommandManager. The type
            // is needed to find the output parameters below.
            var session = Melmedex.Core.Framework.Session.Current;
            Type type = session.CommandManager.FindCommandType(cmd);
            var arguments = new Melmedex.Core.Commands.ArgumentDictionary();
            // Input arguments are copied as-is. A null args dictionary just means no inputs.
            if (args != null) foreach (var arg in args) arguments[arg.Key] = arg.Value;
            var outputs = new Dictionary<string, Melmedex.Core.Commands.IOutput>();
            // Each key of vars names an output parameter of the command. A null vars means no
            // outputs are collected.
            foreach (string name in vars == null ? new List<string>() : vars.Keys.ToList())
            {
                // First throws if the command has no parameter with that name, so every key in
                // vars must match a field or property of the command.
                var member = Melmedex.Core.Commands.CommandManager.GetParameters(type).First(m => m.Name == name);
                // Creates an empty holder of the parameter's declared type, a field or a property.
                // The same instance is passed as the argument and kept in outputs, so the command
                // fills it.
                var holder = (Melmedex.Core.Commands.IOutput)Activator.CreateInstance(member is System.Reflection.FieldInfo
                    ? ((System.Reflection.FieldInfo)member).FieldType : ((System.Reflection.PropertyInfo)member).PropertyType);
                arguments[name] = holder;
                outputs[name] = holder;
            }
            // Wait blocks the caller until the command finishes, so the holders are filled before
            // their values are copied back.
            InternalCurrentContext.InvokeAsync(cmd, arguments).Wait();
            // Overwrites each requested entry of vars with the holder's Value. Keys not in vars
            // are left untouched.
            foreach (var output in outputs) vars[output.Key] = output.Value.Value;
        }

        public override IObjectManager ObjectManager
        {
            get { return ObjectMgr; }
        }

        public override IApplicationToolbarManager ToolbarManager
        {
            get { return _tbMgr; }
        }
        
        /// <summary>
        /// Each extension gets a ProjectExtensionAPI bound to this application instance.
        /// </summary>
        protected override Core.ExtensionAPI CreateExtensionApi(Core.Extension extension)
        { return new ProjectExtensionAPI(this, extension); }

        public override ApplicationContext ApplicationContext
        {
            get { return _applicationContext; }
        }

        private ApplicationContext _applicationContext;

        /// <summary>
        /// Subscription order matters. On ProjectLoaded, _applicationContext_ProjectLoaded runs
        /// first and re-initializes the schematic manager, then OnProjectLoaded registers the
        /// systems.
        /// </summary>
        internal void Initialize(ApplicationContext applicationContext)
        {
            _applicationContext = applicationContext;
            _applicationContext.ProjectLoaded += _applicationContext_ProjectLoaded;
            _uiRenderer = new ProjectUIRenderer(_applicationContext);
            _applicationContext.ProjectLoaded += OnProjectLoaded;
            _applicationContext.ExtensionLoaded += ApplicationContextOnExtensionLoaded;
            _applicationContext.ExtensionUnloaded += ApplicationContextOnExtensionUnloaded;
            _applicationContext.ExtensionsReloaded += _applicationContext_ExtensionsReloaded;
            // The schematic manager is initialized here and again on every ProjectLoaded, each
            // time with the same kind of context.
            SchematicManager.Initialize(_applicationContext);
        }

        void _applicationContext_ExtensionsReloaded(object sender, System.EventArgs e)
        {
            // After all extensions reload, the schematic tasks are resynchronized with the new
            // extension set.
            SchematicManager.ResyncTasks();
        }

        private void _applicationContext_ProjectLoaded(Object sender, System.EventArgs e)
        {
            // The sender is cast to ApplicationContext, so this handler assumes the event is
            // raised by the context itself.
            SchematicManager.Initialize((ApplicationContext)sender);
        }

        private void ApplicationContextOnExtensionUnloaded(object sender, ApplicationContext.ExtensionEventArgs extensionEventArgs)
        {
            // Mirrors the load handler in reverse: schematic data is unregistered, then the
            // extension's UI factories are removed.
            var ext = extensionEventArgs.Extension as Core.Extension;
            UnloadSchematicData(ext);

            // Remove UI
            UIFactories.UnregisterFromExtension(ext);
        }

        private void ApplicationContextOnExtensionLoaded(object sender, ApplicationContext.ExtensionEventArgs extensionEventArgs)
        {
            var ext = extensionEventArgs.Extension as Core.Extension;
            LoadSchematicData(ext);

            // Add UI
            UIFactories.RegisterFromExtension(ext);
        }

        private void UnloadSchematicData(Core.Extension extension)
        {
            SchematicManager.UnregisterExtension(extension);
        }

        private void LoadSchematicData(Core.Extension extension)
        {
            // Images are only added when a UI is running interactively. In batch runs, only
            // workflows are registered.
            if (UIManager.IsRunningInteractively)
            {
                try
                {
                    foreach (var imagePath in extension.GetImageDirectories())
                    {
                        UIManager.Instance.ImageLibrary.AddImagesFromDirectory(imagePath);
                    }
                }
                catch (Exception ex)
                {
                    // An image-loading failure is logged and swallowed, so the workflow
                    // registration below still runs for this extension.
                    Core.Messages.Log.WriteError(ex);
                }
            }

            // Register workflows containing Project
            foreach (var workflow in extension.Workflows.Where(workflow => workflow.DataModel.Contexts.Contains("Project")))
            {
                // Only workflows whose data model lists the "Project" context are registered.
                // Workflows for other contexts are ignored.
                SchematicManager.RegisterWorkflow(workflow);
            }
        }

        internal void OnProjectLoaded(object sender, object args)
        {
            ((ProjectObjectManager)ObjectManager).RegisterAllSystems();

            if (SwitchToWizard)
            {
                // The flag is cleared before any UI work, so the notice is shown at most once per
                // time the flag is set, and it is cleared even in non-interactive runs.
                SwitchToWizard = false;

                if (UIManager.IsRunningInteractively)
                {
                    UIManager.Instance.InvokeOperation("OpenWizard",
                        () =>
                        {
                            MessageBox.Show(null, Melmedex.Core.Locale.Message.Format("A wizard was running when the project has been closed. To continue with this wizard, click on 'Open Wizard'"), Melmedex.Core.Locale.Message.Format("Wizard"), MessageBoxType.Information, MessageBoxButtons.OK);
                        }
                        , true);
                }
            }
        }

        /// <summary>
        /// Runs action in the CBCallOperation, allows to block until is finished 
        /// Can be used to start from internal other thread
        /// </summary>
        public override void UICallDelegate(Action action)
        {
            // Run it with the same thread as the EMU
            if (UIManager.IsRunningInteractively && UIManager.Instance.IsBackgroundOperationAllowed && UseUIThread)
            {
                // The helper puts the action into InvokeUICallOperation's static slots for the
                // duration of the blocking call, and clears them on dispose. The false argument
                // means no command wrapping here. Outside an interactive session with background
                // operations allowed and UseUIThread set, the action simply runs on the calling
                // thread.
                using (new UICallbackGuiOpHelper(action, false))
                    UIManager.Instance.InvokeOperation(typeof(InvokeUICallOperation));
            }
                
            else
                action();
        }

        /// <summary>
        /// Like ExecuteCallbackCommand, run action in the CBCallOperation but in an asynchronous way
        /// </summary>
        public override void UICallDelegateAsync(Action action)
        {
            // Hands the action to UIManager.Instance.InvokeOperationAsync under the operation name
            // "callActionAsync". Unlike UICallDelegate, there is no fallback that runs the action
            // directly.
            UIManager.Instance.InvokeOperationAsync("callActionAsync", () =>
            {
                action();
            }, false);

        }

        public override void CBCallDelegate(Action action)
        {
            // When a command context is already current, the base implementation runs the action
            // in it directly and none of the routing below applies.
            if (Melmedex.Core.Commands.CurrentContext.IsAvailable)
            {
                base.CBCallDelegate(action);
                return;
            }
            
            if (UIManager.IsRunningInteractively && UIManager.Instance.IsBackgroundOperationAllowed && UseUIThread)
            {
                // Here the helper passes UseExecuteCallbackCommand through, so a callback raised
                // during ProjectExtensionAPI.ExecuteCommand runs in command mode on the UI
                // operation.
                using (new UICallbackGuiOpHelper(action, UseExecuteCallbackCommand))
                    UIManager.Instance.InvokeOperation(typeof(InvokeUICallOperation));
            }
            else
            {
                // Without a UI path, callbacks either run as an ExecuteCallbackCommand in
                // InternalCurrentContext, or run in the base implementation with Addin.Context
                // pushed as current until the using block ends.
                if (UseExecuteCallbackCommand)
                    ExecuteCallbackCommand.InvokeAndWait(InternalCurrentContext, action);
                else
                {
                    using (Melmedex.Core.Commands.CurrentContext.Use(Addin.Context))
                        base.CBCallDelegate(action);
                }
            }

               
        }

        /// <summary>
        /// A static variant of the callback routing for internal code. It has no
        /// ExecuteCallbackCommand option: the action runs inline, as a "callAction" UI operation,
        /// or inside Addin.Context.
        /// </summary>
        public static void InternalCall(Action action)
        {
            if (Melmedex.Core.Commands.CurrentContext.IsAvailable)
            {
                action();
                return;
            }

            if (UIManager.IsRunningInteractively && UIManager.Instance.IsBackgroundOperationAllowed && UseUIThread)
                UIManager.Instance.InvokeOperation("callAction", () =>
                {
                    action();
                });
            else
            {
                using (Melmedex.Core.Commands.CurrentContext.Use(Addin.Context))
                {
                    action();
                }
            }
        }
        
        public override void InitUIForExtension(Core.Extension extension)
        {
            // Each directory is registered with both the GUI context and the image library, so
            // images are resolvable by both.
            foreach (var imageDir in extension.GetImageDirectories(true))
            {
                Addin.GuiContext.RegisterImageDirectory(imageDir);
                Addin.ImageLibrary.AddImagesFromDirectory(imageDir);
            }
        }

        public IWorkflowManager GetWorkflowManager()
        {
            return SchematicManager;
        }

        public override void InternalInitScope(ScriptScope scriptScope)
        {
            // Runs a Python import in the given scope, copying every public name from the __main__
            // module into it.
            scriptScope.Engine.Execute("from __main__ import *", scriptScope);

        }

        public override ApplicationUIType GetUIType()
        {
            if (Melmedex.UI.Application.IsUsingQt)
                return ApplicationUIType.Qt;
            else
                return ApplicationUIType.WinForm;
        }
        /// <summary>
        /// Gets a value indicating if its a "beta" environment (development)
        /// </summary>
        /// <returns></returns>
        public override bool IsInBeta()
        {
            bool value;
            // PreferenceHelper.IsInBeta queries without an explicit context, so
            // InternalCurrentContext is made current for the duration of the query.
            using (Melmedex.Core.Commands.CurrentContext.Use(InternalCurrentContext))
            {
                value = PreferenceHelper.IsInBeta();
            }

            return value;
        }

        /// <summary>
        /// Check that the license "ANSYSLI_CAP_MELVIREN_ACT" is valid
        /// </summary>
        /// <returns>true if "ANSYSLI_CAP_MELVIREN_ACT" check pass </returns>
        public override bool CheckLicense()
        {
            // Delegates to the validator with the license identifier held by Addin.
            return Melmedex.Core.Components.Validation.Validator.Check(Addin.ANSYSLI_CAP_MELVIREN_ACT);
        }
    }
}
