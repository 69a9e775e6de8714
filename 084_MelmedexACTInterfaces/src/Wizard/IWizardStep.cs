using System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.UserInterface;

namespace Melmedex.ACT.Interfaces.Wizard
{
    /// <summary>
    /// A wizard step is also a user object, so it carries Id, Name, Properties and NotifyChange as
    /// well. NextStep and PreviousStep follow the plain order and ignore IsEnabled, while the
    /// enabled variants skip steps whose IsEnabled is false; navigation code should pick the pair
    /// that matches whether disabled steps are to be passed over.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("Wizard")]
    public interface IWizardStep : IUserObject
    {
        /// <summary>
        /// Gets reference to the wizard this step belongs to.
        /// </summary>
        [PublishedAttribute]
        IWizard Wizard { get; }
        /// <summary>
        /// Flag to 'enable' or 'disable' any underlying components in the UI.
        /// </summary>
        [PublishedAttribute]
        Boolean IsEnabled { get; set; }
        /// <summary>
        /// Gets the layout to be used (defined in the STEP XML).
        /// </summary>
        [PublishedAttribute]
        String Layout { get; set; }
        /// <summary>
        /// Gets the context of this step.
        /// </summary>
        [PublishedAttribute]
        String Context { get; }
        /// <summary>
        /// Gets/sets the actual extension name (registry key) upon which the functionality
        /// of the UI is described.  This is *different* than the canonical name.
        /// </summary>
        [PublishedAttribute]
        String SystemName { get; set; }
        /// <summary>
        /// Gets/sets the name of the base component inside the SVB file upon which the GUI is described.
        /// </summary>
        [PublishedAttribute]
        String ComponentName { get; set; }
        /// <summary>
        /// Gets the unique integer id associated with this step.
        /// </summary>
        [PublishedAttribute]
        Int32 StepId { get; }
        /// <summary>
        /// Gets a reference to the next step in the wizard (whether or not it is suppressed)
        /// </summary>
        [PublishedAttribute]
        IWizardStep NextStep { get; }
        /// <summary>
        /// Gets a reference to the previous step in the wizard (whether or not it is suppressed)
        /// </summary>
        [PublishedAttribute]
        IWizardStep PreviousStep { get; }

        /// <summary>
        /// Gets the next step in the wizard which is enabled "IsEnabled = True"
        /// </summary>
        [PublishedAttribute]
        IWizardStep NextEnabledStep { get; }
        /// <summary>
        /// Gets the previous step in the wizard which is enabled "IsEnabled = True"
        /// </summary>
        [PublishedAttribute]
        IWizardStep PreviousEnabledStep { get; }
        /// <summary>
        /// Gets a reference to the UserInterface class.
        /// </summary>
        [PublishedAttribute]
        IStepUserInterface UserInterface { get; }
        /// <summary>
        /// Gets and sets the file path of the help file which goes along with this step.
        /// </summary>
        [PublishedAttribute]
        String HelpFile { get; set; }
    }
}
