/*
 * Validates the analysis settings of a coupled run. Each public rule checks one aspect of an
 * AnalysisSettingsEntity. On rejection it records an error in the entity's Errors under the
 * affected property name and returns false. Non-blocking warnings go into Messages instead, and
 * the rule still returns true. Several rules read the entity's Container to find the
 * SystemCouplingParticipant objects and compare their concrete type, solver name or time lists
 * against the coupling settings. The transient and general rules each return true at once for the
 * other analysis type, so only one of them does work for a given entity.
 */
using System;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;

namespace Melmedex.MultiphysicsCoupling.Core.Rules
{
    /// <summary>
    /// Holds only static rule methods that keep no state between calls; each reads and writes just
    /// the entity passed in, so callers may run them in any order.
    /// </summary>
    static class AnalysisSettingsValidationRules
    {
        /* Reject if:
          - Analysis Type is not Steady nor Transient.
          - Not all participants have the same analysis type as the coupling.
        */
        public static bool AnalysisSettingsValidateAnalysisType(AnalysisSettingsEntity analysisSettings)
        {
            // Only General and Transient pass; any other value is rejected before participants are
            // looked at, and the message names the offending enum value.
            if (analysisSettings.AnalysisType != CoupledAnalysisType.General
                &&
                analysisSettings.AnalysisType != CoupledAnalysisType.Transient)
            {
                analysisSettings.Errors.Add("AnalysisType", Message.Format("Invalid analysis type: {0}.", analysisSettings.AnalysisType.ToString()));
                return false;
            }

            // Participants are taken from the same container that holds the settings entity.
            var participants = analysisSettings.Container.GetDataObjectsByType<SystemCouplingParticipant>();
            bool allAnalysisMatch = true;
            foreach (var item in participants)
            {
                // A steady participant conflicts only with a Transient coupling, and a transient
                // participant only with a General one; participants of other concrete types are
                // never checked. The loop stops at the first mismatch, so one error is reported
                // however many participants disagree.
                if (item is Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingSteadyCoSimulationParticipant
                    ||
                    item is Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingSteadyStaticDataParticipant)
                {
                    if (analysisSettings.AnalysisType == CoupledAnalysisType.Transient)
                    {
                        allAnalysisMatch = false;
                        break;
                    }
                }
                if (item is Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingTransientCoSimulationParticipant
                    ||
                    item is Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses.SystemCouplingTransientStaticDataParticipant)
                {
                    if (analysisSettings.AnalysisType == CoupledAnalysisType.General)
                    {
                        allAnalysisMatch = false;
                        break;
                    }
                }
            }
            if (!allAnalysisMatch)
            {
                analysisSettings.Errors.Add("AnalysisType", Message.Format("Not all participants and system coupling system have the same analysis type."));
                return false;
            }
            return true;
        }

        /* Reject if:
          - Initialization is not FaceValues nor RestartStepTime.
        */
        public static bool AnalysisSettingsValidateInitializationOption(AnalysisSettingsEntity analysisSettings)
        {
            // Only ProgramControlled and RestartStepTime pass; the error is stored under
            // "Initialization" with the rejected value in the message.
            if (analysisSettings.Initialization != InitializationType.ProgramControlled
                &&
                analysisSettings.Initialization != InitializationType.RestartStepTime)
            {
                analysisSettings.Errors.Add("Initialization", Message.Format("Invalid initialization option: {0}.", analysisSettings.Initialization));
                return false;
            }
            return true;
        }

        /* Reject if:
          - Restart Step Time dictionary has a different number of items than the restart file dictionary.
        */
        public static bool AnalysisSettingsValidateRestartPoints(AnalysisSettingsEntity analysisSettings)
        {
            // Only the counts of the two collections are compared; their keys are not matched
            // against each other. The error is filed under "Initialization", not under a restart
            // property.
            if (analysisSettings.RestartStepTime.Count != analysisSettings.RestartStepFile.Count)
            {
                analysisSettings.Errors.Add("Initialization", Message.Format("Invalid restart point."));
                return false;
            }
            return true;
        }

        /* Reject if:
          - Steady analysis type and duration defined option is different from Number.
          - Transient analysis type and duration defined option is different from EndTime.
        */
        public static bool AnalysisSettingsValidateDurationOption(AnalysisSettingsEntity analysisSettings)
        {
            // && binds tighter than ||, so this reads as (Transient and not EndTime) or (General
            // and not NumberOfSteps); any other analysis type passes this rule.
            if (analysisSettings.AnalysisType == CoupledAnalysisType.Transient
                &&
                analysisSettings.DurationDefinedBy != DurationType.EndTime
                ||
                analysisSettings.AnalysisType == CoupledAnalysisType.General
                &&
                analysisSettings.DurationDefinedBy != DurationType.NumberOfSteps)
            {
                analysisSettings.Errors.Add("DurationDefinedBy", Message.Format("Invalid duration option ({0}) for the given analysis type ({1}).", analysisSettings.DurationDefinedBy, analysisSettings.AnalysisType));
                return false;
            }

            return true;
        }

        /* Reject if:
          - Analysis type is Transient and Step Size or End Time are undefined.
          - Analysis type is Transient and Step Size is not positive.
          - Analysis type is Transient, Initialization is not FaceValues and restart time is undefined or negative.
          - Analysis type is Transient and End Time is not positive.
          - Analysis type is Transient and End Time is less than (Step Size + Restart Start Time).
          - Analysis type is Transient and End Time is less than the latest initial time of the participants.
          - Analysis type is Transient and End Time is greater than the earliest end time of the participants.
        */
        public static bool AnalysisSettingsValidateTransientStepsTimes(AnalysisSettingsEntity analysisSettings)
        {
            // Non-transient settings are handled by AnalysisSettingsValidateGeneralSteps instead.
            if (analysisSettings.AnalysisType != CoupledAnalysisType.Transient)
            {
                return true;
            }

            bool ok = true;

            // A missing step size only marks failure, so that a missing end time can still be
            // reported in the same pass; a missing end time returns at once.
            if (analysisSettings.StepSize == null)
            {
                analysisSettings.Errors.Add("StepSize", "Undefined step size.");
                ok = false;
            }

            if (analysisSettings.EndTime == null)
            {
                analysisSettings.Errors.Add("EndTime", Message.Format("Undefined end time."));
                return false;
            }

            if (!ok)
            {
                return false;
            }

            if (analysisSettings.StepSize!= null && analysisSettings.StepSize.Value <= 0.0)
            {
                analysisSettings.Errors.Add("StepSize", "Step size must be greater than zero.");
                return false;
            }

            // The tolerance scales with the step size, so rounding in time comparisons is judged
            // relative to the step: a 0.01 s step gives a tolerance of 1e-7 s.
            double tolerance = 1e-05 * analysisSettings.StepSize.GetConvertedValue("s");

            double restartStartTime = 0.0;

            // Under ProgramControlled the start time is the time stored at the highest step key in
            // RestartStepTime, or 0 if nothing is stored. For example, keys 1, 2, 3 with times
            // 0.1, 0.2, 0.3 s give a start time of 0.3 s.
            if (analysisSettings.Initialization == InitializationType.ProgramControlled)
            {
                if (analysisSettings.RestartStepTime == null || analysisSettings.RestartStepTime.Count == 0)
                {
                    restartStartTime = 0.0;
                }
                else
                {
                    // The search starts at 0, so the key found is never below 0.
                    int largest = 0;
                    foreach (var item in analysisSettings.RestartStepTime)
                    {
                        if (item.Key >= largest)
                        {
                            largest = item.Key;
                        }
                    }
                    restartStartTime = analysisSettings.RestartStepTime[largest].Value;
                }
            }
            else
            {
                // Otherwise the explicit RestartTime must exist and be non-negative, and it
                // becomes the start time.
                if (analysisSettings.RestartTime == null)
                {
                    analysisSettings.Errors.Add("RestartTime", Message.Format("Undefined restart time."));
                    return false;
                }

                if (analysisSettings.RestartTime.Value < 0.0)
                {
                    analysisSettings.Errors.Add("RestartTime", Message.Format("Invalid restart time."));
                    return false;
                }
                restartStartTime = analysisSettings.RestartTime.Value;

                // A restart-time initialization needs at least one stored step; a missing or empty
                // RestartStepTime is reported as an error.
                if (analysisSettings.RestartStepTime == null || analysisSettings.RestartStepTime.Count == 0)
                {
                    analysisSettings.Errors.Add("RestartTime", Message.Format("No restart steps are available."));
                    return false;
                }

                int largest = 0;
                foreach (var item in analysisSettings.RestartStepTime)
                {
                    if (item.Key >= largest)
                    {
                        largest = item.Key;
                    }
                }

                // A restart time earlier than the latest stored step, by more than the tolerance,
                // only adds a warning; validation carries on.
                if (restartStartTime < analysisSettings.RestartStepTime[largest].Value - tolerance)
                {
                    string message = Message.Format("Specified restart step is not the most recent step available. Please ensure that all participants are pointing to the same restart step.");
                    analysisSettings.Messages.Add("NotLatestRestartStepSelected", message);
                }
            }

            // The end time must be positive even when no restart is involved.
            if (analysisSettings.EndTime.Value <= 0.0)
            {
                analysisSettings.Errors.Add("EndTime", Message.Format("End time must be greater than zero."));
                return false;
            }

            // For example, a 0.1 s step from a 2.0 s start gives 2.1 s with a tolerance of 1e-6 s.
            // An end time of 2.0999995 s then passes, while 2.09 s fails.
            double endTime = analysisSettings.EndTime.GetConvertedValue("s");
            double startTimePlusStep = analysisSettings.StepSize.GetConvertedValue("s") + restartStartTime;
            if (endTime < startTimePlusStep - tolerance)
            {
                analysisSettings.Errors.Add("EndTime",
                                             Message.Format("End time must be greater or equal to start time ({0}) plus step size ({1}): {2}.",
                                                            restartStartTime, analysisSettings.StepSize.GetConvertedValue("s"), startTimePlusStep));
                return false;
            }

            // **Valdiate Participants times**
            var systemCouplingParticipants = analysisSettings.Container.GetDataObjectsByType<SystemCouplingParticipant>();
            int initialTimeIndex = 0;
            int lastTimeIndex = 0;
            // initialTime is the latest first time among the participants and lastTime the
            // earliest last time, so the end time must lie inside the window every timed
            // participant covers. A null result means no participant gave usable times, and that
            // bound is skipped.
            Quantity initialTime = GetParticipantsInitialTime(systemCouplingParticipants, out initialTimeIndex);
            Quantity lastTime = GetParticipantsEndTime(systemCouplingParticipants, out lastTimeIndex);

            // Check the End time against the initial and end times of the participants
            if (initialTime != null && endTime < initialTime.Value)
            {
                // The helper's index counts every participant in enumeration order, including
                // skipped ones, so it matches the participant's position in this collection.
                analysisSettings.Errors.Add("EndTime",
                                             Message.Format("The specified end time must be greater than the initial time specified by {0}: {1}.",
                                                            ((DataObject)systemCouplingParticipants[initialTimeIndex]).DisplayText, initialTime.Value));
                return false;
            }

            if (lastTime != null && endTime > lastTime.Value)
            {
                analysisSettings.Errors.Add("EndTime",
                                             Message.Format("The specified end time cannot be greater than the end time specified by {0}: {1}.", 
                                                            ((DataObject)systemCouplingParticipants[lastTimeIndex]).DisplayText, lastTime.Value));
                return false;
            }

            return true;
        }

        /* Reject if:
          - The number of steps is less than or equal to 0.
          - Initialization is not FaceValues and the restart step is less than or equal to 0.
          - Number of steps is less than or equal to the restart step.
          Warn if:
          - Initialization is not FaceValues and specified restart step is not the most recent step available.
        */
        public static bool AnalysisSettingsValidateGeneralSteps(AnalysisSettingsEntity analysisSettings)
        {
            // Only General (steady) settings are checked here; transient settings are handled by
            // AnalysisSettingsValidateTransientStepsTimes.
            if (analysisSettings.AnalysisType != CoupledAnalysisType.General)
            {
                return true;
            }

            if (analysisSettings.NumberOfSteps <= 0)
            {
                analysisSettings.Errors.Add("NumberOfSteps", Message.Format("Number of steps must be greater than zero."));
                return false;
            }

            int start = 0;

            // The start step is the highest stored key under ProgramControlled, or 0 if none is
            // stored; otherwise the explicit RestartStep must be positive and is used as the start
            // step.
            if (analysisSettings.Initialization == InitializationType.ProgramControlled)
            {
                if (analysisSettings.RestartStepTime == null || analysisSettings.RestartStepTime.Count == 0)
                {
                    start = 0;
                }
                else
                {
                    int largest = 0;
                    foreach (var item in analysisSettings.RestartStepTime)
                    {
                        if (item.Key >= largest)
                        {
                            largest = item.Key;
                        }
                    }
                    start = largest;
                }
            }
            else
            {
                if (analysisSettings.RestartStep <= 0)
                {
                    analysisSettings.Errors.Add("RestartStep", Message.Format("Invalid restart step: {0}.", analysisSettings.RestartStep));
                    return false;
                }
                start = analysisSettings.RestartStep;

                // The highest stored step key is found the same way as above, so it can be
                // compared with the chosen restart step.
                int largest = 0;
                foreach (var item in analysisSettings.RestartStepTime)
                {
                    if (item.Key >= largest)
                    {
                        largest = item.Key;
                    }
                }

                // Picking an older step only warns; the ContainsKey check keeps a message already
                // stored under this key from being added a second time.
                if (start < largest)
                {
                    if (!analysisSettings.Messages.ContainsKey("NotLatestRestartStepSelected"))
                    {
                        string message = Message.Format("Specified restart step is not the most recent step available. Please ensure that all participants are pointing to the same restart step.");
                        analysisSettings.Messages.Add("NotLatestRestartStepSelected", message);
                    }
                }
            }

            // The run must go past the start step: for example, a restart step of 5 needs
            // NumberOfSteps of at least 6.
            if (analysisSettings.NumberOfSteps <= start)
            {
                analysisSettings.Errors.Add("NumberOfSteps", Message.Format("Number of steps must be greater than restart step number: {0}.", start));
                return false;
            }

            return true;
        }

        /* Reject if:
          - Minimum iterations are less than or equal to 0.
          - Maximum iterations are less than or equal to 0.
          - Maximum iterations are less than minimum iterations.
        */
        public static bool AnalysisSettingsValidateMinMaxIterations(AnalysisSettingsEntity analysisSettings)
        {
            // Both positivity checks run before returning, so both errors can be reported
            // together; the ordering check runs only when both counts are positive.
            bool ok = true;

            if (analysisSettings.MinimumIteration <= 0) 
            {
                analysisSettings.Errors.Add("MinimumIteration", Message.Format("Minimum number of iterations must be greater than zero."));
                ok = false;
            }

            if (analysisSettings.MaximumIteration <= 0)
            {
                analysisSettings.Errors.Add("MaximumIteration", Message.Format("Maximum number of iterations must be greater than zero."));
                ok = false;
            }

            if (!ok)
            {
                return false;
            }

            if (analysisSettings.MaximumIteration < analysisSettings.MinimumIteration)
            {
                analysisSettings.Errors.Add("MaximumIteration", Message.Format("Maximum number of iterations cannot be less than minimum number of iterations: {0}.", analysisSettings.MinimumIteration));
                return false;
            }

            return true;
        }

        /* Reject if:
         - Disable Solution Update is True
        */
        public static bool AnalysisSettingsValidateUnsupportedRestarts(AnalysisSettingsEntity analysisSettings)
        {
            bool ok = true;

            // Any run with DisableSolutionUpdate set is rejected, whatever the other settings are.
            if (analysisSettings.DisableSolutionUpdate)
            {
                analysisSettings.Errors.Add("MustClearResults", Message.Format("Not all participants support restarted runs. If you would like to do an initial run, please clear solution data first."));
                ok = false;
            }

            return ok;
        }

        public static bool AnalysisSettingsValidateParticipantRamping(AnalysisSettingsEntity analysisSettings)
        {
            // Only General runs with more than one step are checked. A ramping warning is added
            // for a participant whose SolverName is "MAPDL". This rule never rejects and always
            // returns true.
            if (analysisSettings.AnalysisType == CoupledAnalysisType.General && analysisSettings.NumberOfSteps > 1)
            {
                var participants = analysisSettings.Container.GetDataObjectsByType<SystemCouplingParticipant>();
                foreach (var item in participants)
                {
                    if (item.SolverName == "MAPDL")
                    {
                        string message = Message.Format("The System Coupling run includes a steady/static Mechanical component and more than one Coupling Step has been defined. By default, Mechanical will ramp the loads received from System Coupling over all steps, independent of any Data Transfer ramping defined in System Coupling. If this is not desired then use a single Coupling Step with multiple Coupling Iterations. You can disregard this message if further ramping will not be performed--i.e. if you are restarting a previously completed (not interrupted) System Coupling simulation or have turned off data-transfer ramping in Mechanical.");
                        analysisSettings.Messages.Add("ParticipantRamping", message);
                    }
                }
            }
            return true;
        }

        // Private methods
        private static Quantity GetParticipantsInitialTime(System.Collections.Generic.IEnumerable<SystemCouplingParticipant> participants,
                                                            out int index)
        {
            // Considers only participants with more than one time, takes each one's first time,
            // and keeps the largest. For example, first times of 0.0 and 0.5 give 0.5 with index
            // 1. Index stays -1 and the result is null when no participant qualifies.
            index = -1;
            bool first = false;
            double value = 0.0;
            int counter = 0;
            foreach (var parti in participants)
            {
                if (parti.Times != null && parti.Times.Count > 1)
                {
                    double currentValue = parti.Times[0];
                    if (!first)
                    {
                        value = currentValue;
                        first = true;
                        index = counter;
                    }
                    else if (currentValue > value)
                    {
                        value = currentValue;
                        index = counter;
                    }
                }
                counter++;
            }

            if (!first)
            {
                return null;
            }

            // The result is wrapped in seconds, so it matches the seconds-converted end time it is
            // compared with.
            return new Quantity(value, "s");
        }

        /// <summary>
        /// Considers participants with at least one time, takes each one's last time, and keeps the
        /// smallest. For example, last times of 10 and 8 give 8 with index 1. It returns null, with
        /// index -1, when none qualifies.
        /// </summary>
        private static Quantity GetParticipantsEndTime(System.Collections.Generic.IEnumerable<SystemCouplingParticipant> participants,
                                                        out int index)
        {
            index = -1;
            bool first = false;
            double value = 0.0;
            int counter = 0;
            foreach (var parti in participants)
            {
                if (parti.Times != null && parti.Times.Count > 0)
                {
                    double currentValue = parti.Times[parti.Times.Count - 1];
                    if (!first)
                    {
                        value = currentValue;
                        first = true;
                        index = counter;
                    }
                    else if (currentValue < value)
                    {
                        value = currentValue;
                        index = counter;
                    }
                }
                counter++;
            }

            if (!first)
            {
                return null;
            }

            return new Quantity(value, "s");
        }
    }
}
