using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Scripting.Hosting;
using Melmedex.ACT.Core.Application.DataModel;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.UI;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.ACT.Core.Application.UI;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core.Application
{
    /// <summary>
    /// What ACT needs of the application it runs in. Each host (the launcher, a product add-in, a
    /// custom application) derives it, names its context, and hands it to the manager and to its
    /// application context.
    /// </summary>
    public abstract partial class ApplicationAPI : IApplicationInterop
    {
        private readonly Dictionary<Extension, ExtensionAPI> _extensionApis = new Dictionary<Extension, ExtensionAPI>();
        private ExtensionAPI _contextApi;

        /// <summary>
        /// Renderer of the host's user interface; null in batch.
        /// </summary>
        protected UIRenderer _uiRenderer;

        /// <summary>
        /// Name of the context the extensions are loaded in ("Project", "Mechanical", ...).
        /// </summary>
        public string ContextName { get; protected set; }

        public virtual bool IsBatch { get; protected internal set; }

        public abstract ApplicationContext ApplicationContext { get; }

        IApplicationContextInterop IApplicationInterop.ApplicationContext
        {
            get { return ApplicationContext; }
        }

        /// <summary>
        /// The results of an application that reads them (one that implements IPostProviderInterop).
        /// </summary>
        IPostProviderInterop IApplicationInterop.PostProvider
        {
            get { return this as IPostProviderInterop; }
        }

        /// <summary>
        /// The toolbars of the application; null for one that shows none.
        /// </summary>
        public virtual IApplicationToolbarManager ToolbarManager
        {
            get { return null; }
        }

        /// <summary>
        /// Folder of the application's own Python modules; null for none.
        /// </summary>
        public virtual string ApplicationModuleDirectory
        {
            get { return null; }
        }

        /// <summary>
        /// Language of the application's user interface; null to take the user's.
        /// </summary>
        public virtual string ApplicationLocale
        {
            get { return null; }
        }

        /// <summary>
        /// Set to stop the wizard that runs.
        /// </summary>
        public bool HaveToStop { get; set; }

        /// <summary>
        /// Whether a wizard that mixes the application's own steps runs.
        /// </summary>
        public bool MixedWizardRunning { get; set; }

        public virtual ApplicationUIType GetUIType()
        {
            return ApplicationUIType.Unknown;
        }

        public virtual bool IsInBeta()
        {
            return false;
        }

        /// <summary>
        /// Whether the licence of the tools that need one is granted; an application that has
        /// no licence check of its own grants none.
        /// </summary>
        public virtual bool CheckLicense()
        {
            return false;
        }

        /// <summary>
        /// A script scope of the context's engine, kept under its name; by default of the debug engine, the one the
        /// console runs its lines on.
        /// </summary>
        public ScriptScope CreateScriptScope(string name, bool debug = true)
        {
            Manager manager = ApplicationContext.Manager;
            return manager.CreateOrUseModule(manager.GetScriptEngine(debug), name).Scope;
        }

        /// <summary>
        /// Adds to an extension's scope the functions the application gives its scripts.
        /// </summary>
        public virtual void InternalInitScope(ScriptScope scope)
        {
        }

        /// <summary>
        /// Runs a command of the application for an extension's script.
        /// </summary>
        /// <summary>
        /// Runs a command by name for a caller outside the extensions (the remote services);
        /// the returned values are filled into rets by name. The command is journaled.
        /// </summary>
        public void ExecuteCommand(string caller, string cmd, Dictionary<string, object> args, Dictionary<string, object> rets = null)
        {
            ExecuteCommand(cmd, args, rets, true);
        }

        public virtual void ExecuteCommand(string cmd, Dictionary<string, object> args, Dictionary<string, object> vars, bool record)
        {
            throw new NotSupportedException(Melmedex.Core.Locale.Message.Format("The application {0} runs no commands.", ContextName));
        }

        /// <summary>
        /// Starts again the wizard a project saved as running.
        /// </summary>
        public virtual void InitializeLoadedWizard(Extension extension, Wizards.Wizard wizard)
        {
            Wizards.WizardDefinition definition = extension.WizardDefinitions.FirstOrDefault(d => d.DataModel.Name == wizard.Name);
            if (definition != null)
                ApplicationContext.WizardsManager.StartWizard(definition, wizard);
        }

        public void RemoveExtensionApi(Extension extension)
        {
            _extensionApis.Remove(extension);
        }

        /// <summary>
        /// Controls of the XML property definitions that this application can show.
        /// </summary>
        public abstract ReadOnlyCollection<string> SupportedControls { get; }

        public UIRenderer UIRenderer
        {
            get { return _uiRenderer; }
        }

        /// <summary>
        /// Binds the extensions' simulation entities to the application's objects; an application
        /// that manages objects implements IObjectManager itself.
        /// </summary>
        public virtual IObjectManager ObjectManager
        {
            get { return this as IObjectManager; }
        }

        /// <summary>
        /// Raised by the application when its active object changes.
        /// </summary>
        public event EventHandler ActiveObjectChanged;

        public event EventHandler BeforeCBCalled;

        public event EventHandler AfterCBCalled;

        protected void OnActiveObjectChanged()
        {
            EventHandler handler = ActiveObjectChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected abstract ExtensionAPI CreateExtensionApi(Extension extension);

        /// <summary>
        /// Releases the extension APIs handed out, when the host application closes.
        /// </summary>
        public virtual void CleanUp()
        {
            foreach (ExtensionAPI api in _extensionApis.Values)
                api.CleanUp();
            _extensionApis.Clear();
            // The renderer ends with the application: the browser program of its panels stops.
            _uiRenderer?.Dispose();
        }

        /// <summary>
        /// The ExtAPI given to an extension's scripts, created once an extension; a null extension
        /// gets the context's own.
        /// </summary>
        public ExtensionAPI GetExtensionApi(Extension extension)
        {
            if (extension == null)
                return _contextApi ?? (_contextApi = CreateExtensionApi(null));
            ExtensionAPI api;
            if (!_extensionApis.TryGetValue(extension, out api))
            {
                api = CreateExtensionApi(extension);
                _extensionApis[extension] = api;
            }
            return api;
        }

        /// <summary>
        /// Runs an action on the thread of the user interface.
        /// </summary>
        public virtual void UICallDelegate(Action action)
        {
            action();
        }

        /// <summary>
        /// Runs an action on the thread of the user interface without waiting for it; here, as
        /// UICallDelegate does.
        /// </summary>
        public virtual void UICallDelegateAsync(Action action)
        {
            UICallDelegate(action);
        }

        /// <summary>
        /// Runs an extension's callback; the debugger traces it between BeforeCBCalled and
        /// AfterCBCalled.
        /// </summary>
        public virtual void CBCallDelegate(Action action)
        {
            EventHandler before = BeforeCBCalled;
            if (before != null)
                before(this, EventArgs.Empty);
            try
            {
                action();
            }
            finally
            {
                EventHandler after = AfterCBCalled;
                if (after != null)
                    after(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Adds the extension's toolbars and panels to the application's user interface.
        /// </summary>
        public virtual void InitUIForExtension(Extension extension)
        {
            extension.InitUserInterface();
        }

        /// <summary>
        /// The object of the application that is active and matches the identifier; an
        /// application without objects of its own has none.
        /// </summary>
        public virtual IApplicationObject GetActiveApplicationObject(Extension extension, ObjectIdentifier identifier, out ObjectLocationEnum location)
        {
            location = ObjectLocationEnum.MainObject;
            return null;
        }

        public IApplicationObject GetActiveApplicationObject(Extension extension, ObjectIdentifier identifier)
        {
            ObjectLocationEnum location;
            return GetActiveApplicationObject(extension, identifier, out location);
        }

        /// <summary>
        /// The object of the application, found from <paramref name="parent"/>, that matches the
        /// identifier.
        /// </summary>
        public virtual IApplicationObject GetApplicationObject(Extension extension, object parent, bool useActive, ObjectIdentifier identifier, out ObjectLocationEnum location)
        {
            location = ObjectLocationEnum.MainObject;
            return parent as IApplicationObject;
        }
    }
}
