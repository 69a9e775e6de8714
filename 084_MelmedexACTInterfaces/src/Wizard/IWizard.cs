using System;
using System.Collections.Generic;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.Wizard
{
    /// <summary>
    /// Describes one wizard loaded from an extension. Steps is keyed by step name, and CurrentStep
    /// is one of its values, so scripts can jump to any step by name or walk the chain from the
    /// current one.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("Wizard")]
    public interface IWizard
    {
        /// <summary>
        /// Gets the name of the wizard.
        /// </summary>
        [PublishedAttribute]
        String Name { get; }
        /// <summary>
        /// Gets the description of the wizard.
        /// </summary>
       
        [PublishedAttribute]
        String Description { get; }
        /// <summary>
        /// Gets the file path of the wizard (hosted on DSP or LSP).
        /// </summary>
        [PublishedAttribute]
        String Folder { get; }
        /// <summary>
        /// Gets the name of the wizard file.
        /// </summary>
        [PublishedAttribute]
        String Filename { get; }
        /// <summary>
        /// Gets a reference to the extension in which this wizard is contained.
        /// </summary>
        [PublishedAttribute]
        IExtension Extension { get; }
        /// <summary>
        /// Gets a collection of all steps in the wizard.
        /// </summary>
        [PublishedAttribute]
        IDictionary<String, IWizardStep> Steps { get; }
        /// <summary>
        /// Gets a reference to the currently-activated wizard step.
        /// </summary>
        [PublishedAttribute]
        IWizardStep CurrentStep { get; }
    }
}
