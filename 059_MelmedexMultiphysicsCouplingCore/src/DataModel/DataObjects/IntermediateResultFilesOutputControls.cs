using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using System.Collections.Generic;

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// Data entity for the output frequency options
    /// </summary>
    [DataEntity("IntermediateResultFilesOutputControls", Usage = SpecUsage.Optional, Exposure = ExposureLevel.Visible)]
    public class IntermediateResultFilesOutputControls : DataObject
    {
        #region Dictionaries with Strings of Enum for displaying in UI combo boxes and Property Labels

        /// <summary>
        /// Dictionary mapping of PropertyNames to their corresponding display names
        /// for properties related to the output frequency control.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyLabels = new Dictionary<string, string>
        {
            {"OutputFrequency", Message.Format("Output Frequency")},
            {"StepInterval", Message.Format("Step Interval")},

        };

        /// <summary>
        /// Dictionary mapping of OutputFrequencyType to their corresponding display names.
        /// </summary>
        public static readonly Dictionary<OutputFrequencyType, string> OutputFrequencyStrings = new Dictionary<OutputFrequencyType, string>
        {
            {OutputFrequencyType.None, Message.Format("None")},
            {OutputFrequencyType.EveryStep, Message.Format("All Steps")},
            {OutputFrequencyType.StepInterval, Message.Format("At Step Interval")},

        };
        #endregion Dictionaries with Strings of Enum for displaying in UI combo boxes and Property Labels

        /// <summary>
        /// Constructs an instance of the IntermediateResultFilesOutputControls data entity.
        /// </summary>
        /// <param name="name">Name of the component instance</param>
        /// <param name="container">Parent component instance</param>
        public IntermediateResultFilesOutputControls(string name, DataObjectContainer container) : base(name, container)
        {
        }
        /// <summary>
        /// Output frequency state of the component. Defaults to None.
        /// </summary>
        [Spec(Label = "Output Frequency", Default = OutputFrequencyType.None, Exposure = ExposureLevel.Visible)]
        public OutputFrequencyType OutputFrequency;

        /// <summary>
        /// Output interval in terms of number of steps. Defaults to 1.
        /// </summary>
        [Spec(Label = "Step Interval", Default = 1, Exposure = ExposureLevel.Visible)]
        public int StepInterval;

        /// <summary>
        /// Component status: Dirty or UpToDate
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal, Default = State.Dirty)]
        public State ObjectState;

        /// <summary>
        /// Component messages (status to be reported to user)
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<string, string> Messages;

        /// <summary>
        /// Component error messages (status to be reported to user)
        /// </summary>
        [Spec(Exposure = ExposureLevel.Internal)]
        public Dictionary<string, string> Errors;

        /// <summary>
        /// Returns the set of visible properties for this object.
        /// </summary>
        /// <returns>Subset of all data properties</returns>
        public IList<string> GetVisibleProperties()
        {
            // Output Frequency is always listed, whatever mode is selected.
            var visiblePropertiesList = new List<string>() { "OutputFrequency" };
            // Step Interval is shown only in At Step Interval mode. In None and All Steps it is
            // hidden but keeps its stored value.
            if (OutputFrequency == OutputFrequencyType.StepInterval)
            {
                visiblePropertiesList.Add("StepInterval");
            }
            return visiblePropertiesList;
        }

        /// <summary>
        /// Order matters: this object is validated first, then any restart warning is published,
        /// then the analysis settings are revalidated, and the base handler runs last.
        /// </summary>
        protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
        {
            // Validation runs on every property change, not only on changes to Output Frequency.
            SCRulesManager.GetInstance().Validate(GetDataReference());

            // Only the message stored under this key is raised as a warning. Other entries in
            // Messages are not published here.
            if (Messages.ContainsKey("RestartsNotSupported"))
                ErrorHelper.PublishWarningMessage(Messages["RestartsNotSupported"]);

            // Frecord Change => Validate Project 
            AnalysisSettingsEntity analysisSetting = 
                ListOperations.First<AnalysisSettingsEntity>(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
            // Output settings affect the analysis, so the first analysis settings object in the
            // container is revalidated as well. Any others are not.
            SCRulesManager.GetInstance().Validate(analysisSetting.GetDataReference());

            // The base handler runs only after both validations have finished.
            base.HandlePropertyChanges(propertyChanges);
        }

    }
}
