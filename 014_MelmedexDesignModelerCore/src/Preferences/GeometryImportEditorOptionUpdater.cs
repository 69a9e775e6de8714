using System;
using System.Collections.Generic;
using Melmedex.Core.Preference;
using Melmedex.Utilities;
using Melmedex.Core.Locale;

namespace Melmedex.DesignModeler.Core.Preferences
{
    /// <summary>
    /// Geometry Import Editor will dynamically change itself based on whether GeometryUseSpaceClaimAsPlugin is true or false.
    /// </summary>
    class GeometryImportEditorOptionUpdater : IOptionUpdater
    {
        /// <summary>
        /// Register the class to the factory under the DMPreferences key
        /// </summary>
        internal static void Register()
        {
            Factory<IOptionUpdater>.RegisterType(typeof(GeometryImportEditorOptionUpdater), "DMPreferences");
        }

        #region IOptionUpdater Members
        /// <summary>
        /// Get the factors that this updater uses to determine the options
        /// </summary>
        public IEnumerable<string> Factors
        {
            get 
            {
                yield return "GeometryUseSpaceClaimAsPlugin";
            }
        }

        /// <summary>
        /// Get the dependents updated by this updater
        /// </summary>
        public IEnumerable<string> Dependents
        {
            get
            {
                yield return "GeometryImportEditor";
            }
        }

        /// <summary>
        /// Update the dependent option based on the given factors
        /// </summary>
        /// <param name="triggeringFactors">The triggering factors. Constant in condition mode natual execution; in automated testing conditions will vary</param>
        /// <param name="factorValues">The factor values. Constant</param>
        /// <param name="isInitializing">Whether it is initialing</param>
        public OptionUpdateResult Update(IEnumerable<string> triggeringFactors, Dictionary<string, object> factorValues, bool isInitializing)
        {
            OptionUpdateResult result = OptionUpdateResult.Create();
            // Only a change to the plugin flag rebuilds the list; any other trigger returns an
            // empty result, leaving the current choices in place.
            if (!ListOperations.Contains("GeometryUseSpaceClaimAsPlugin", triggeringFactors))
                return result;

            
            // The cast throws if the factor value is missing or not a bool, so the preference
            // system must always supply it as a boolean.
            bool plugin = (bool)factorValues["GeometryUseSpaceClaimAsPlugin"];

            string[] options;
            string[] optionLabels;
            // As a plugin, only the first entry ("DesignModeler") is offered; otherwise both
            // editors are listed.
            if (plugin)
            {
                // Fresh one-element arrays are built so the shared static arrays are never
                // shortened.
                options = new string[] { _options[0] };
                optionLabels = new string[] { _optionLabels[0] };
            }
            else
            {
                options = _options;
                optionLabels = _optionLabels;
            }

            // Values and labels are passed as parallel arrays, so index i of each must describe
            // the same editor.
            result.Add("GeometryImportEditor", options, optionLabels);
            return result;
        }
        #endregion

        #region Private Field
        /// <summary>
        /// The order matters: index 0 is the editor kept in plugin mode, and each label must sit at
        /// the same index as its value.
        /// </summary>
        static string[] _options = new string[] { "DesignModeler", "SpaceClaim" };
        static string[] _optionLabels = new string[] { Message.Format("DesignModeler"), Message.Format("SpaceClaim Direct Modeler") };
        #endregion
    }
}
