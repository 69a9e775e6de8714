/*
 * Holds the settings of a coupled analysis: its type, initialization, step, duration, iteration
 * and restart controls. It also derives the choices and limits that depend on them. The valid
 * analysis types and the default step size come from the SystemCouplingParticipant objects in the
 * same container, classified by their runtime type and their time lists. Step-count helpers turn
 * times or step numbers into whole step counts. On each property change the entity validates
 * itself, the result-file output controls and, when needed, every data transfer's settings through
 * SCRulesManager, then publishes its own Messages as warnings.
 */
#region using
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
#endregion

namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
    /// <summary>
    /// Data entity exposed to journals as AnalysisSettings, whose Spec-attributed public fields
    /// form its persisted and displayed properties.
    /// </summary>
    [DataEntity("AnalysisSettings", Exposure = ExposureLevel.Basic, JournalVariableName = "AnalysisSettings")]
    public class AnalysisSettingsEntity : DataObject
    {
        /// <summary>
        /// Undefined is handled as a step-count analysis throughout this class, while any other
        /// type is handled as time based.
        /// </summary>
        [Spec(Label = "Analysis Type",
            Default = CoupledAnalysisType.Undefined,
            Exposure = ExposureLevel.Basic)]
        public CoupledAnalysisType AnalysisType;

        [Spec(Label = "Initialization",
            Default = InitializationType.ProgramControlled,
            Exposure = ExposureLevel.Basic,
            Group = "Initialization Controls")]
        public InitializationType Initialization;

        /// <summary>
        /// Hidden from display and null by default; when it is null, GetMaxNumStepsAfterRestart
        /// counts from zero.
        /// </summary>
        [Spec(Label = "Start Time",
            Default = null,
            QuantityName = "Time",
            Exposure = ExposureLevel.Hidden,
            Group = "Initialization Controls")]
        public Quantity StartTime;

        /// <summary>
        /// Divisor in both step-count helpers, which yield zero whenever it is null or not
        /// positive.
        /// </summary>
        [Spec(Label = "Step Size",
            Default = null,
            QuantityName = "Time",
            Exposure = ExposureLevel.Basic,
            Group = "Step Controls")]
        public Quantity StepSize;

        /// <summary>
        /// Decides whether GetPropertiesForDisplayInUI shows NumberOfSteps or EndTime, never both.
        /// </summary>
        [Spec(Label = "Duration Defined By",
            Default = DurationType.NumberOfSteps,
            Exposure = ExposureLevel.Basic,
            OptionLabels = new string[] { "Number Of Steps", "End Time" },
            Group = "Duration Controls")]
        public DurationType DurationDefinedBy;

        [Spec(Label = "Number Of Steps",
            Default = 1,
            Exposure = ExposureLevel.Basic,
            Group = "Duration Controls")]
        public int NumberOfSteps;

        /// <summary>
        /// Null by default, in which case GetDefaultStepSize returns null.
        /// </summary>
        [Spec(Label = "End Time",
            Default = null,
            QuantityName = "Time",
            Exposure = ExposureLevel.Basic,
            Group = "Duration Controls")]
        public Quantity EndTime;

        [Spec(Label = "Minimum Iteration",
            Default = 1,
            Exposure = ExposureLevel.Basic,
            Group = "Step Controls")]
        public int MinimumIteration;

        [Spec(Label = "Maximum Iteration",
            Default = 5,
            Exposure = ExposureLevel.Basic,
            Group = "Step Controls")]
        public int MaximumIteration;

        /// <summary>
        /// Subtracted in GetMaxNumStepsAfterRestart only while RestartStepFile holds at least one
        /// entry.
        /// </summary>
        [Spec(Label = "Restart Step",
            Default = 1,
            Exposure = ExposureLevel.Basic,
            Group = "Initialization Controls")]
        public int RestartStep;

        /// <summary>
        /// Takes precedence over StartTime as the starting point of GetMaxNumStepsAfterRestart.
        /// </summary>
        [Spec(Label = "Restart Time",
            Default = null,
            QuantityName = "Time",
            Exposure = ExposureLevel.Basic,
            Group = "Initialization Controls")]
        public Quantity RestartTime;

        [Spec(Exposure = ExposureLevel.LocalOnly, Default = default(State))]
        public State ObjectState;

        /// <summary>
        /// LocalOnly map whose values are all published as warnings at the end of
        /// HandlePropertyChanges.
        /// </summary>
        [Spec(Exposure = ExposureLevel.LocalOnly)]
        public Dictionary<string, string> Messages;

        [Spec(Exposure = ExposureLevel.LocalOnly)]
        public Dictionary<string, string> Errors;

        /// <summary>
        /// Sorted by step number, so enumeration runs from the lowest step to the highest.
        /// </summary>
        [Spec(Exposure = ExposureLevel.LocalOnly)]
        public SortedDictionary<int, Quantity> RestartStepTime;

        /// <summary>
        /// Its entry count decides whether RestartStep is subtracted when remaining steps are
        /// counted.
        /// </summary>
        [Spec(Exposure = ExposureLevel.LocalOnly)]
        public SortedDictionary<int, string> RestartStepFile;

        [Spec(Label = "DisableSolutionUpdate", Default = false)]
        public bool DisableSolutionUpdate;

        /// <summary>
        /// Creates the four local collections, so code reading them (such as the Messages loop and
        /// RestartStepFile.Count) never meets null on a new instance.
        /// </summary>
        public AnalysisSettingsEntity(string name, DataObjectContainer container)
            : base(name, container)
        {
            Messages = new Dictionary<string, string>();
            Errors = new Dictionary<string, string>();
            RestartStepTime = new SortedDictionary<int, Quantity>();
            RestartStepFile = new SortedDictionary<int, string>();
        }

        /// <summary>
        /// Picks types from how the participants are classified: none gives Undefined and
        /// Transient; all transient gives Transient only; all steady gives Undefined only; a mix
        /// gives Undefined and Transient.
        /// </summary>
        public static IList<CoupledAnalysisType> GetValidAnalysisTypes(ReadOnlyCollection<SystemCouplingParticipant> participants)
        {
            List<CoupledAnalysisType> types = new List<CoupledAnalysisType>();

            // The count is checked first because the all-transient and all-steady checks return
            // true for an empty collection.
            if (participants.Count > 0)
            {
                if (AllTransientParticipants(participants))
                {
                    types.Add(CoupledAnalysisType.Transient);
                }
                else if (AllHarmonicParticipants(participants))
                {
                    types.Add(CoupledAnalysisType.Harmonic);
                }
                else if (AllSteadyParticipants(participants))
                {
                    types.Add(CoupledAnalysisType.Undefined);
                }
                else     // (PartialSteadyOrTransientParticipants) 
                {
                    types.Add(CoupledAnalysisType.Undefined);
                    types.Add(CoupledAnalysisType.Transient);
                }
            }
            else
            {
                types.Add(CoupledAnalysisType.Undefined);
                types.Add(CoupledAnalysisType.Transient);
            }

            return types;
        }

        public IList<DurationType> GetValidDurationOptions()
        {
            ReadOnlyCollection<SystemCouplingParticipant> participants = Container.GetDataObjectsByType<SystemCouplingParticipant>();

            return GetValidDurationOptions(participants);
        }

        /// <summary>
        /// The list follows AnalysisType: Undefined offers NumberOfSteps, Transient offers EndTime,
        /// and any other type yields an empty list.
        /// </summary>
        public IList<DurationType> GetValidDurationOptions(ReadOnlyCollection<SystemCouplingParticipant> participants)
        {
            List<DurationType> types = new List<DurationType>();

            switch (AnalysisType)
            {
                case CoupledAnalysisType.Undefined:
                    types.Add(DurationType.NumberOfSteps);
                    break;
                case CoupledAnalysisType.Transient:
                    types.Add(DurationType.EndTime);
                    break;
            }

            return types;
        }

        public IList<CoupledAnalysisType> GetValidAnalysisTypes()
        {
            ReadOnlyCollection<SystemCouplingParticipant> participants = Container.GetDataObjectsByType<SystemCouplingParticipant>();

            return GetValidAnalysisTypes(participants);
        }

        /// <summary>
        /// A fixed list that is the same for every instance.
        /// </summary>
        public IList<InitializationType> GetValidInitializationOptions()
        {
            List<InitializationType> types = new List<InitializationType>()
            {
                InitializationType.ProgramControlled,
                InitializationType.RestartStepTime
            };

            return types;
        }

        /// <summary>
        /// Builds a read-only name-to-value map that always has AnalysisType, Initialization,
        /// MinimumIteration and MaximumIteration, plus the fields whose controlling settings make
        /// them apply.
        /// </summary>
        public Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> GetPropertiesForDisplayInUI()
        {
            Dictionary<string, object> properties = new Dictionary<string, object>()
            {
                { "AnalysisType", AnalysisType},
                { "Initialization",  Initialization},
            };

            if (Initialization == InitializationType.StartTime)
            {
                properties.Add("StartTime", StartTime);
            }

            if (AnalysisType == CoupledAnalysisType.Transient)
            {
                properties.Add("StepSize", StepSize);
            }
            // Any DurationDefinedBy value other than NumberOfSteps falls to the EndTime branch.
            if (DurationDefinedBy == DurationType.NumberOfSteps)
            {
                properties.Add("NumberOfSteps", NumberOfSteps);
            }
            else
            {
                properties.Add("EndTime", EndTime);
            }

            properties.Add("MinimumIteration", MinimumIteration);
            properties.Add("MaximumIteration", MaximumIteration);

            return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>(properties);
        }

        /// <summary>
        /// For Undefined the result is NumberOfSteps; otherwise it is the default span (see
        /// GetDefaultStepSize) divided by StepSize, or zero when either is null or not positive.
        /// </summary>
        public int GetMaxNumberOfSteps()
        {
            int maxSteps = 0;

            if (AnalysisType == CoupledAnalysisType.Undefined)
            {
                maxSteps = NumberOfSteps;
            }
            else
            {
                Quantity defaultStepSize = GetDefaultStepSize();
                Quantity stepSize = StepSize;
                if ((defaultStepSize != null) && (stepSize != null) && (defaultStepSize.Value > 0) && (stepSize.Value > 0))
                {
                    // A tolerance of one hundred-thousandth of a step keeps rounding from losing a
                    // step: a 1.0 s span with 0.1 s steps gives floor(1.000001 / 0.1) = 10, not 9.
                    double epsilon = 1e-05 * stepSize.Value;

                    maxSteps = (int)Math.Floor((defaultStepSize.Value + epsilon) / stepSize.Value);
                }
            }

            return maxSteps;
        }

        /// <summary>
        /// Counts the steps still to run from the restart point, reading null times as zero.
        /// </summary>
        public int GetMaxNumStepsAfterRestart()
        {
            int maxSteps = 0;

            if (AnalysisType == CoupledAnalysisType.Undefined)
            {
                int restartStep = 0;
                // With NumberOfSteps 10 and RestartStep 4 this yields 6 when a restart file is
                // recorded and 10 when none is.
                if (RestartStepFile.Count > 0)
                {
                    restartStep = this.RestartStep;
                }
                maxSteps = NumberOfSteps - restartStep;
            }
            else
            {
                // RestartTime is preferred; StartTime is used only when no restart time is set.
                Quantity startTime = RestartTime ?? this.StartTime;
                double startTimeValue = ((startTime == null) ? 0 : startTime.Value);
                double endTimeValue = ((this.EndTime == null) ? 0 : this.EndTime.Value);
                double stepSizeValue = ((this.StepSize == null) ? 0 : this.StepSize.Value);

                if (stepSizeValue > 0)
                {
                    // For example, EndTime 2.0 s, RestartTime 0.5 s and StepSize 0.5 s give
                    // floor((1.5 + 0.000005) / 0.5) = 3.
                    double epsilon = 1e-05 * stepSizeValue;

                    maxSteps = (int)Math.Floor((epsilon + endTimeValue - startTimeValue) / stepSizeValue);
                }
            }

            return maxSteps;
        }

        public Quantity GetDefaultStepSize()
        {
            ReadOnlyCollection<SystemCouplingParticipant> participants = Container.GetDataObjectsByType<SystemCouplingParticipant>();

            return GetDefaultStepSize(participants);
        }



        #region DataObjectOverrides

        /// <summary>
        /// AnalysisType is written from the changes before validation, so the rules already see the
        /// new type when they run ahead of the base handling.
        /// </summary>
        protected override void HandlePropertyChanges(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> propertyChanges)
        {
            if (propertyChanges.ContainsKey("AnalysisType"))
            {
                AnalysisType = (CoupledAnalysisType)propertyChanges["AnalysisType"];
            }
            SCRulesManager.GetInstance().Validate(GetDataReference());
            base.HandlePropertyChanges(propertyChanges);

            // ListOperations.First takes the first output-controls object in the container, which
            // is then validated alongside this entity.
            IntermediateResultFilesOutputControls resultControl = ListOperations.First(Container.GetDataObjectsByType<IntermediateResultFilesOutputControls>());
            SCRulesManager.GetInstance().Validate(resultControl.GetDataReference());

            // A new minimum iteration count re-validates every data transfer's settings, and any
            // ramping message they hold is passed on as a warning.
            if (propertyChanges.ContainsKey("MinimumIteration"))
            {
                ReadOnlyCollection<DataTransferEntity> dataTransfers = Container.GetDataObjectsByType<DataTransferEntity>();
                foreach (DataTransferEntity dataTransferEntity in dataTransfers)
                {
                    DataTransferSettingsEntity dataTransferSettings = CurrentContext.AsCommandContext.Project.TryBind<DataTransferSettingsEntity>(dataTransferEntity.TransferSettings);
                    SCRulesManager.GetInstance().Validate(dataTransferSettings.GetDataReference());
                    if (dataTransferSettings.Messages.ContainsKey("Ramping"))
                    {
                        ErrorHelper.PublishWarningMessage(dataTransferSettings.Messages["Ramping"]);
                    }
                }
            }
            // Each message stored on this entity by the rules is published as a warning after
            // every property change.
            foreach (string msg in Messages.Keys)
            {
                ErrorHelper.PublishWarningMessage(Messages[msg]);
            }
        }
        #endregion

        #region Private helper functions
        private static bool AllHarmonicParticipants(ReadOnlyCollection<SystemCouplingParticipant> participants)
        {
            return false;
        }

        /// <summary>
        /// True only if every participant's runtime type is, or derives from, one of the two
        /// transient participant classes; an empty collection gives true.
        /// </summary>
        private static bool AllTransientParticipants(IEnumerable<SystemCouplingParticipant> participants)
        {
            foreach (SystemCouplingParticipant p in participants)
            {
                Type type = p.GetType();

                if (!(typeof(SystemCouplingTransientCoSimulationParticipant).IsAssignableFrom(type) ||
                      typeof(SystemCouplingTransientStaticDataParticipant).IsAssignableFrom(type)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same test as AllTransientParticipants, against the two steady participant classes.
        /// </summary>
        private static bool AllSteadyParticipants(IEnumerable<SystemCouplingParticipant> participants)
        {
            foreach (SystemCouplingParticipant p in participants)
            {
                Type type = p.GetType();

                if (!(typeof(SystemCouplingSteadyCoSimulationParticipant).IsAssignableFrom(type) ||
                      typeof(SystemCouplingSteadyStaticDataParticipant).IsAssignableFrom(type)))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns, in seconds, the latest first time among transient participants whose time lists
        /// hold more than one value, or 0 s when none qualify.
        /// </summary>
        private static Quantity GetDefaultInitialTime(IEnumerable<SystemCouplingParticipant> participants, out int index)
        {
            index = -1;
            double? startTime = null;
            int i = 0;

            foreach (SystemCouplingParticipant p in participants)
            {
                Type type = p.GetType();

                if (typeof(SystemCouplingTransientCoSimulationParticipant).IsAssignableFrom(type) ||
                    typeof(SystemCouplingTransientStaticDataParticipant).IsAssignableFrom(type))
                {
                    if ((p.Times != null) && (p.Times.Count > 1))
                    {
                        double t = p.Times[0];

                        // With qualifying participants whose first times are 0.0 and 0.2, the
                        // result is 0.2 s.
                        startTime = (startTime == null) ? t : Math.Max((double)startTime, t);
                        // The index ends as the position of the last qualifying participant, not
                        // necessarily the one with the latest start.
                        index = i;
                    }
                }

                i++;
            }

            return (startTime == null) ? new Quantity(0, "s") : new Quantity((double)startTime, "s");
        }

        /// <summary>
        /// Returns null when EndTime is unset; otherwise it is the span from StartTime, or from the
        /// participants' default initial time when StartTime is null, to EndTime.
        /// </summary>
        private Quantity GetDefaultStepSize(IEnumerable<SystemCouplingParticipant> participants)
        {
            int index;
            Quantity startTime = GetDefaultInitialTime(participants, out index);

            Quantity stepSize = null;
            if (EndTime != null)
            {
                stepSize = (StartTime != null) ? (EndTime - StartTime) : (EndTime - startTime);
            }

            return stepSize;
        }
        #endregion Private helper functions
    }
}
