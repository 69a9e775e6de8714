using System;

namespace Melmedex.ACT.Core.Wizards
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;

    using Melmedex.ACT.Core.Attributes;
    using Melmedex.ACT.Core.Messages;
    using Melmedex.ACT.Core.Utilities;

    /// <summary>
    /// Manager for wizards
    /// Registration of wizards, access to started wizards and to persistent wizards, ...
    /// </summary>
    public class WizardsManager
    {
        /// <summary>
        /// Wizard definition specific eventhandler delegate.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs containing Wizard definition instance.</param>
        public delegate void WizardDefinitionsEventHandler(WizardsManager sender, WizardDefinitionEventArgs e);

        /// <summary>
        /// Wizard specific eventhandler delegate.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">EventArgs containing Wizard instance.</param>
        public delegate void WizardEventHandler(object sender, WizardEventArgs e);

        /// <summary>
        /// Raised after a wizard definition has been registered.
        /// </summary>
        public event WizardDefinitionsEventHandler WizardDefinitionRegistered;

        /// <summary>
        /// Raised after a wizard definition has been unregistered.
        /// </summary>
        public event WizardDefinitionsEventHandler WizardDefinitionUnregistered;

        /// <summary>
        /// Raised immediately after a wizard has been started.
        /// </summary>
        public event WizardEventHandler WizardStarted;

        /// <summary>
        /// Raised after a wizard has been exited.
        /// </summary>
        public event WizardEventHandler WizardExited;

        /// <summary>
        /// Removes all handlers of the <see cref="WizardExited"/> event.
        /// </summary>
        public void ClearWizardExitedHandlers()
        {
            if (WizardExited == null)
            {
                return;
            }

            foreach (var receiver in WizardExited.GetInvocationList())
            {
                WizardExited -= (WizardEventHandler)receiver;
            }
        }

        /// <summary>
        /// Gets the <see cref="ApplicationContext">ApplicationContext</see>.
        /// </summary>
        public ApplicationContext ApplicationContext
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the context name, of the wizardsManager.
        /// </summary>
        public string ContextName
        {
            get
            {
                return this.ApplicationContext.Name;
            }
        }

        /// <summary>
        /// List of all wizards
        /// </summary>
        private List<WizardDefinition> _wizardDefinitions = new List<WizardDefinition>();

        private Wizard _currentWizard;
        /// <summary>
        /// Persistant wizards already started
        /// </summary>
        private Dictionary<WizardDefinition, Wizard> _persistentStartedWizards = new Dictionary<WizardDefinition, Wizard>();
        private bool _journalWizardActions;
        private static int _objVersion = 1;

        /// <summary>
        /// Constructor
        /// </summary>
        public WizardsManager(ApplicationContext appContext)
        {
            this.ApplicationContext = appContext;
        }
    
        /// <summary>
        /// Register a wizard definition into the manager
        /// </summary>
        /// <param name="wizardDefinition">The wizard definition to register.</param>
        public void RegisterWizardDefinition(WizardDefinition wizardDefinition)
        {
            _wizardDefinitions.Add(wizardDefinition);

            if (this.WizardDefinitionRegistered != null)
            {
                this.WizardDefinitionRegistered(this, new WizardDefinitionEventArgs { WizardDefinition = wizardDefinition });
            }
        }

        /// <summary>
        /// Unregister a wizard definition from the manager
        /// </summary>
        /// <param name="wizardDefinition">The wizard definition to unregister.</param>
        public void UnregisterWizardDefinition(WizardDefinition wizardDefinition)
        {
            if (this.CurrentWizard != null && this.CurrentWizard.WizardDefinition == wizardDefinition)
            {
                StopCurrentWizard();
            }

            _wizardDefinitions.Remove(wizardDefinition);

            if (_persistentStartedWizards.ContainsKey(wizardDefinition))
            {
                _persistentStartedWizards.Remove(wizardDefinition);
            }

            if (this.WizardDefinitionUnregistered != null)
            {
                this.WizardDefinitionUnregistered(this, new WizardDefinitionEventArgs { WizardDefinition = wizardDefinition });
            }
        }

        /// <summary>
        /// Start a wizard based on its definition using an optional existing wizard.
        /// </summary>
        /// <param name="wizardDefinition">The <see cref="WizardDefinition">wizard definition</see> to start a wizard from.</param>
        /// <param name="baseWizard">An existing wizard to copy (<see cref="Wizard.CopyFrom">copy</see>) from.</param>
        public void StartWizard(WizardDefinition wizardDefinition, Wizard baseWizard = null)
        {
            Wizard wizard = null;

            wizard = new Wizard(this, wizardDefinition);

            if (baseWizard != null)
            {
                wizard.CopyFrom(baseWizard, false);
            }

            // The extension for this custom application (wizard) is now "in-use".
            wizardDefinition.Extension.SetUsedFor("wizard", true);

            this._currentWizard = wizard;
            wizard.StartWizard();

            if (_persistentStartedWizards.ContainsKey(wizardDefinition))
            {
                Wizard prevWizard = _persistentStartedWizards[wizardDefinition];
                wizard.CopyFrom(prevWizard, true);
                _persistentStartedWizards[wizardDefinition] = wizard;
            }
            else if (wizard.Persistent)
            {
                _persistentStartedWizards.Add(wizardDefinition, wizard);
            }

            if (WizardStarted != null)
            {
                WizardStarted(this, new WizardEventArgs { Wizard = wizard });
            }
        }

        /// <summary>
        /// Stop all wizards, and restore the context.
        /// </summary>
        public void StopCurrentWizard()
        {
            this._currentWizard.Extension.SetUsedFor("wizard", false);
            this._currentWizard.StopWizard();
            Wizard wizard = this._currentWizard;
            this._currentWizard = null;

            if (this.WizardExited != null)
            {
                WizardExited(this, new WizardEventArgs() { Wizard = wizard });
            }
        }

        /// <summary>
        /// Is used to indicate whether of not to test if actions taken within the wizard should be journalled when the finish button of the Wizard is pressed.
        /// </summary>
        /// <remarks>
        /// The purpose of the Wizard is to generate a parameterized mechanical injection that can be jounrnalled back into an AWP or Project.
        /// As a result some actions within the wizard may result in the generation of a journal.
        /// If and when this happens the journal will be jounrnalled into the Workbench currently being worked in as part of the journal capability in the Wizard.
        /// This forms part 2 of a two stage logic.
        /// The first stage logic will test to see if the journal is valid.
        /// If invalid journalling of the currentwizard injection will never occur.
        /// This option is typically set in the FinishHandler within the Wizard.
        /// It is a property of the Wizard as different wizards may need to be individually controlled.
        /// </remarks>
        /// <seealso cref="Extension.FinishWizard()"/>
        public bool JournalWizardActions
        {
            get { return _journalWizardActions; }
            internal set { _journalWizardActions = value; }
        }

        /// <summary>
        /// List of all wizards
        /// </summary>
        public IEnumerable<WizardDefinition> WizardDefinitions
        {
            get
            {
                return _wizardDefinitions;
            }
        }

        #region Persistent Wizards

        /// <summary>
        /// Returns the persistant wizards currently started
        /// </summary>
        public IEnumerable<Wizard> PersistentWizards
        {
            get
            {
                return _persistentStartedWizards.Values;
            }
        }

        #endregion

        /// <summary>
        /// Gets the current wizard object.
        /// </summary>
        public Wizard CurrentWizard
        {
            get
            {
                return this._currentWizard;
            }
        }

        #region save and load wizard states

        /// <summary>
        /// Saves the curerent wizard state to a byte buffer.
        /// </summary>
        /// <returns>The byte buffer.</returns>
        public byte[] SaveToBuffer()
        {
            byte[] buffer = null;

            using (MemoryStream memStream = new MemoryStream())
            {
                BinaryFormatter bin = new BinaryFormatter();
                bin.AssemblyFormat =
                    System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;

                bin.Serialize(memStream, _objVersion);
                bin.Serialize(memStream, this.CurrentWizard);
                memStream.Seek(0, System.IO.SeekOrigin.Begin);
                buffer = memStream.ToArray();
            }

            return buffer;
        }

        /// <summary>
        /// Loads the wizard state from the given byte buffer, restores 
        /// the state, and continues from there.
        /// </summary>
        /// <param name="buffer">The byte buffer to deserialize from.</param>
        public void LoadFromBufferCurrentWizardData(byte[] buffer)
        {
            using (MemoryStream memStream = new MemoryStream(buffer))
            {
                BinaryFormatter bin = new BinaryFormatter();
                bin.AssemblyFormat =
                    System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
                bin.Binder = new ActSerializationBinder();

                try
                {
                    int objVersion = (int)bin.Deserialize(memStream);
                    Wizard oldWizard = bin.Deserialize(memStream) as Wizard;
                    if (oldWizard != null)
                    {
                        oldWizard.InitAfterLoad(this);
                        this._currentWizard = oldWizard;
                    }
                }
                catch (Exception e)
                {
                    Log.WriteError(e, LogMessageVisibility.Always);
                }
            }
        }
        #endregion

        /// <summary>
        /// Detach persistent wizard instances from application.
        /// </summary>
        public void CleanUp()
        {
            _persistentStartedWizards.Clear();
        }

        /// <summary>
        /// Readd persitent wizards after reload.
        /// </summary>
        /// <param name="extension">The <see cref="Extension"/> that is loaded.</param>
        /// <param name="persistentWizards">The persistent wizards to add to loaded extension.</param>
        public void InitializePersistentWizards(Extension extension, IEnumerable<Wizard> persistentWizards)
        {
            foreach (var wizard in persistentWizards)
            {
                var wizardDefinition = this._wizardDefinitions.FirstOrDefault(def => def.Extension == extension && def.DataModel.Name == wizard.Name);
                if (wizardDefinition != null)
                {
                    if (this._persistentStartedWizards.ContainsKey(wizardDefinition))
                    {
                        this._persistentStartedWizards[wizardDefinition] = wizard;
                    }
                    else
                    {
                        this._persistentStartedWizards.Add(wizardDefinition, wizard);
                    }
                }
            }
        }
    }
}
