namespace Melmedex.ACT.Core.Wizards
{
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.ACT.Interfaces.Common;
    using Melmedex.ACT.Interfaces.Wizard;
    using Melmedex.Utilities.Sdk;
    /// <summary>
    /// Definition of a wizard to be used by the extensibility
    /// </summary>
    public class UserWizard : Interfaces.Wizard.IWizard
    {
        /// <summary>
        /// Wizard to be wrapped
        /// </summary>
        private readonly Wizard _wizard;
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="wizard">Wizard to be wrapped.</param>
        public UserWizard(Wizard wizard)
        {
            this._wizard = wizard;
        }

        /// <summary>
        /// Name of the wizard
        /// </summary>
        [PublishedAttribute]
        public string Name
        {
            get
            {
                return this._wizard.Name;
            }
        }

        /// <summary>
        /// Description of the wizard
        /// </summary>
        [PublishedAttribute]
        public string Description
        {
            get
            {
                return this._wizard.Description;
            }
        }

        /// <summary>
        /// Folder where the wizard is
        /// </summary>
        [PublishedAttribute]
        public string Folder
        {
            get
            {
                return this._wizard.Folder;
            }
        }

        /// <summary>
        /// Filename of the wizard
        /// </summary>
        [PublishedAttribute]
        public string Filename
        {
            get
            {
                return this._wizard.Filename;
            }
        }

        /// <summary>
        /// The extension this wizard registered.
        /// </summary>
        [PublishedAttribute]
        public IExtension Extension
        {
            get
            {
                return this._wizard.Extension;
            }
        }

        /// <summary>
        /// List of the wizard steps
        /// </summary>
        [PublishedAttribute]
        public IDictionary<string, IWizardStep> Steps
        {
            get
            {
                return this._wizard.Steps.ToDictionary(step => step.Name, step => (IWizardStep)step.UserStep);
            }
        }

        /// <summary>
        /// Gets the current step of the wizard
        /// </summary>
        public IWizardStep CurrentStep
        {
            get
            {
                if (this._wizard.CurrentStep != null)
                {
                    return this._wizard.CurrentStep.UserStep;
                }

                return null;
            }
        }
        /// <summary>
        /// Internal wizard object
        /// </summary>
        public Wizard InternalObject
        {
            get
            {
                return this._wizard;
            } 
        }
    }
}
