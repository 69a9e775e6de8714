using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;

namespace Melmedex.CFX.Foundation.App
{
    /// <summary>
    /// This base class is intended for derivation by clients seeking to write
    /// application proxies. The derived class must implement the 'Name' property.
    /// Everything else is optional.
    /// </summary>
    public abstract class ApplicationProxy : IApplicationProxy
    {
        #region enumerator
        public enum CommandResult
        {
            CommandSuccess,
            CommandFail,
            ApplicationExit
        }
        #endregion

        #region Public members

        public abstract string Name { get; }

        /// <summary>
        /// Context to be used for any callbacks.
        /// </summary>
        public IFullContext Context { get { return _callbackContext; } }

        /// <summary>
        /// Data acquired by this proxy.
        /// </summary>
        protected IAcquirable AcquiredData { get { return _acquiredData; } }

        /// <summary>
        /// Last command result discovered at the time the last command
        /// was processed.
        /// </summary>
        protected CommandResult LastCommandResult { get { return _lastCommandResult; } set { _lastCommandResult = value; } }

        #endregion

        #region virtual methods

        /// <summary>
        /// The switch only throws for failure and unexpected exit, so CommandSuccess falls through
        /// and the method simply returns.
        /// </summary>
        virtual internal void HandleErrorCondition(CommandResult result, string msg)
        {
            switch (result)
            {
                case CommandResult.CommandFail:
                    throw new ApplicationException(msg);
                case CommandResult.ApplicationExit:
                    // The proxy's Name is appended so the message says which application exited.
                    throw new ApplicationException(msg + " " + this.Name + Message.Format(" exited unexpectedly."));
            }
        } // end method HandleErrorCondition

        /// <summary>
        /// Acquires the requested callbacks. Override only if not calling base class.
        /// </summary>
        /// <param name="acquirableData"></param>
        /// <param name="context"></param>
        public virtual void AcquireData(IAcquirable acquirableData, IFullContext context)
        {
            // track the callback object for use during this application's use
            _acquiredData = acquirableData;

            // track the ambient context
            _callbackContext = context;
        }

        /// <summary>
            /// The journal context that holds journal file details.
            /// </summary>
        public IFullContext JournalContext { get { return _journalContext; } set { _journalContext = value; } }

        /// <summary>
        /// Release the acquired data and make the proxy "dumb" again.
        /// Derived classes must override appropriately.
        /// </summary>
        public virtual void ReleaseData()
        {
            // Clearing either field makes HasAcquiredData false, which turns Terminate and
            // SaveAndTerminate into no-ops and stops the manager from releasing the proxy again.
            _callbackContext = null;
            _acquiredData = null;
        }

        /// <summary>
        /// The manager checks this on return and releases the data itself when a proxy still holds
        /// it.
        /// </summary>
        public bool HasAcquiredData()
        {
            // Both the data and the context must be present; a proxy that acquired null for either
            // counts as holding nothing.
            return _callbackContext != null && _acquiredData != null;
        }

        /// <summary>
        /// This is how the proxy can get any "mode hint" that might have
        /// been set when the proxy was obtained.
        /// </summary>
        /// <remarks>Many applications might not have a mode hint to give.
        /// However, some applications indeed no can benefit from such a
        /// concept. For example, InitUI will mean running CCL so the
        /// appropriate session files can be initialized.</remarks>
        /// <param name="modeHint"></param>
        public virtual void SetModeHint(string modeHint) { if (modeHint.Length > 0) throw new System.InvalidOperationException("This application does not support mode hint " + modeHint); }

        /// <summary>
        /// Shuts down the backend engine forcibly.
        /// </summary>
        public virtual void Terminate() { if (HasAcquiredData()) _acquiredData.ForceProxyRelease(); }

        /// <summary>
        /// Shuts down the backend with a save before exiting.
        /// </summary>
        public virtual void SaveAndTerminate() { if (HasAcquiredData()) _acquiredData.SaveAndQuit(); }

        #endregion

        #region object override

        /// <summary>
        /// String representation of this object.
        /// </summary>
        /// <returns>The string representation of this object.</returns>
        public override string ToString()
        {
            // ToString returns the abstract Name, so derived classes supply the text shown for a
            // proxy.
            return this.Name;
        }

        #endregion

        /// <summary>
        /// The editor title and file dialog setters do nothing by default; derived proxies override
        /// only the ones they support.
        /// </summary>
        public virtual void SetEditorTitle(string title)
        {
        }

        public virtual void SetFileDialogProjectDirs(List<string> projectDirs)
        {
        }

        public virtual void SetFileDialogDefaultOpenDir(string fileDialogDefaultOpenDir)
        {
        }

        public virtual void SetFileDialogDefaultSaveDir(string fileDialogDefaultSaveDir)
        {
        }

        #region Protected Constructor

        /// <summary>
        /// The constructor is protected so that only derived proxies can be created.
        /// </summary>
        protected ApplicationProxy()
        {
        }

        #endregion

        #region private data

        private IFullContext _callbackContext;
        private IAcquirable _acquiredData;
        CommandResult _lastCommandResult;
        private IFullContext _journalContext;

        #endregion
    } // end class ApplicationProxy
} //end namespace Melmedex.CFX.Foundation.App
