using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Core.Application.Model;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.Wizards;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core
{
    /// <summary>
    /// This class gathers the public APIs available for the extensions.<br />
    /// It should uniquely contain pure C# code and avoid referencing other services or COM objects.
    /// </summary>
    /// <seealso cref="Melmedex.ACT.Core.Utilities.ACTMarshalByRefObject" />
    public abstract class ExtensionAPI : ACTMarshalByRefObject
    {
        private GenericExtensionManager _extensionManager;
        private readonly ApplicationContext _context;
        /// <summary>
        /// Each instance gets a fresh GUID string, so two API objects only share an identifier if a
        /// derived class assigns one through the protected setter.
        /// </summary>
        private string _identifier = Guid.NewGuid().ToString();

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionAPI"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="extension">The extension.</param>
        protected ExtensionAPI(ApplicationContext context, Extension extension)
        {
            _context = context;
            Extension = extension;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtensionAPI"/> class.
        /// </summary>
        /// <param name="extension">The extension.</param>
        protected ExtensionAPI(Extension extension)
        {
            // A null extension is accepted here. In that case _context stays null, and Context,
            // ExtensionManager, ReloadExtensions and ExecuteCommand would dereference null.
            if (extension != null)
            {
                _context = extension.ApplicationContext;
            }
            Extension = extension;
        }

        /// <summary>
        /// Gets or sets the instance identifier.
        /// </summary>
        /// <value>
        /// The instance identifier.
        /// </value>
        public string Identifier
        {
            get { return _identifier; }
            protected set { _identifier = value; }
        }

        /// <summary>
        /// Gets the ProcessUtils class.
        /// </summary>
        /// <value>
        /// The process utils.
        /// </value>
        public IProcessUtilities ProcessUtils
        {
            get { return ProcessUtilities.Instance; }
        }

        /// <summary>
        /// Gets the extension.
        /// </summary>
        /// <value>
        /// The extension.
        /// </value>
        public Extension Extension
        {
            get;
            private set;
        }

        /// <summary>
        /// Cleans up extension.
        /// </summary>
        /// <summary>
        /// The helper through which a long operation of the extension reports its progress; by
        /// default the progress goes to the log and nothing asks to stop.
        /// </summary>
        public virtual ProgressHelper CreateProgressHelper()
        {
            return new LogProgressHelper();
        }

        private class LogProgressHelper : ProgressHelper
        {
            public override bool internalProgress(int pct, string message)
            {
                Messages.Log.WriteMessage(string.Format("{0}% {1}", pct, message));
                return false;
            }
        }

        public abstract void CleanUp();

        /// <summary>
        /// Gets the application data model.
        /// </summary>
        /// <value>
        /// The application data model.
        /// </value>
        public abstract IApplicationObject ApplicationDataModel
        {
            get;
        }

        /// <summary>
        /// Gets the variables of the API.
        /// </summary>
        /// <returns>Dictionnary of global variables of the API.</returns>
        public virtual Dictionary<string, object> GetVariables()
        {
            return new Dictionary<string, object>();
        }

        /// <summary>
        /// Gets the log.
        /// </summary>
        /// <value>
        /// The log.
        /// </value>
        public ILog Log
        {
            get { return Messages.Log.AsILog(); }
        }

        /// <summary>
        /// Gets the extension manager.
        /// </summary>
        /// <value>
        /// The extension manager.
        /// </value>
        /// <version major="2" minor="0" revision="0" />
        public IExtensionManager ExtensionManager
        {
            // The manager is created on first access and then reused, built from the context and
            // extension held at that moment.
            get { return _extensionManager ?? (_extensionManager = new GenericExtensionManager(_context, Extension)); }
        }

        /// <summary>
        /// Gets the context.
        /// </summary>
        public string Context
        {
            get
            {
                return _context.Name;
            }
        }

        /// <summary>
        /// Launches the new instances of the extensions.
        /// </summary>
        /// <version major="2" minor="0" revision="0" />
        public virtual void ReloadExtensions()
        {
            var api = _context.ApplicationAPI;
            // The reload runs inside the delegate handed to UICallDelegate. It is skipped when the
            // manager supplies no reload services.
            api.UICallDelegate(() =>
            {
                var reload = _context.Manager.GetReloadServices();
                if(reload != null)
                {
                    reload.ReloadExtensions();
                }
            });
        }

        /// <summary>
        /// Gets the current unit from quantity name.
        /// </summary>
        /// <param name="quantityName">Name of the quantity.</param>
        /// <returns>string, current unit</returns>
        internal virtual string GetCurrentUnitFromQuantityName(string quantityName)
        {
            // The unit is always looked up in the "SI" unit system, whatever the quantity; derived
            // classes can override this.
            return Melmedex.Core.Units.UnitsManager.GetQuantityUnitForUnitSystem("SI", quantityName);
        }

        /// <summary>
        /// Try to launch the current wizard step.
        /// </summary>
        /// <param name="extensionIdentifier">The extension identifier.</param>
        /// <param name="wizard">The wizard.</param>
        /// <param name="needReset">if set to <c>true</c> [need reset].</param>
        public virtual void LaunchCurrentWizardStep(string extensionIdentifier, Wizard wizard, bool needReset)
        {
        }

        /// <summary>
        /// Stops the current wizard and save the task.
        /// </summary>
        public virtual void StopCurrentWizard()
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <param name="args">The arguments.</param>
        /// <param name="vars">The vars to keep in API.</param>
        /// <returns>Dict of variables to keep in python</returns>
        public virtual Dictionary<string, object> ExecuteCommand(string cmd,  Dictionary<string, object> args = null, string vars = null)
        {
            Dictionary<string, object> varsDict = null;
            if (vars != null)
            {
                // Names are comma-separated and trimmed. For example, "a, b ,c" gives keys "a",
                // "b" and "c", each mapped to null. Duplicate names after trimming make
                // ToDictionary throw ArgumentException, and an empty string yields one empty key.
                var parts = vars.Split(',');
                varsDict = parts.ToDictionary(key => key.Trim(), key => (object)null);
            }
            // The same dictionary instance is passed in and returned, so any values set during
            // execution reach the caller. When vars is null, the caller gets null.
            _context.ApplicationAPI.ExecuteCommand(cmd, args, varsDict, true);
            return varsDict;
        }

        /// <summary>
        /// Gets the extension manager.
        /// </summary>
        /// <value>
        /// The extension manager.
        /// </value>
        [Obsolete("Use 'ExtensionManager' instead.")]
        public IExtensionManager ExtensionMgr
        {
            get
            {
                // Every access logs the obsolete call before forwarding to ExtensionManager.
                Messages.Log.LogObsoleteCall();
                return ExtensionManager;
            }
        }
    }
}
