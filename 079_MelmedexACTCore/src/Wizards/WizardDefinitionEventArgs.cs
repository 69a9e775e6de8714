namespace Melmedex.ACT.Core.Wizards
{
    using System;

    /// <summary>
    /// EventArgs used by WizardsManager to pass Wizard definitions.
    /// </summary>
    public class WizardDefinitionEventArgs : EventArgs
    {
        /// <summary>
        /// The Wizard definition.
        /// </summary>
        public WizardDefinition WizardDefinition
        {
            get;
            set;
        }
    }
}
