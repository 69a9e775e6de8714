namespace Melmedex.ACT.Core.Wizards
{
    using System;

    /// <summary>
    /// EventArgs used by WizardsManager to pass wizard context.
    /// </summary>
    public class WizardEventArgs : EventArgs
    {
        /// <summary>
        /// The Wizard.
        /// </summary>
        public Wizard Wizard
        {
            get;
            set;
        }
    }
}
