/*
 * Registers validation routines for coupling setup entities and holds the checks those routines
 * run. Each routine is paired with a predicate that tries to bind a data reference to one entity
 * type in the current project. Most routines bind their entity, clear its messages and errors, and
 * run checks in a fixed order, where later checks run only if the earlier checks they depend on
 * passed. They then mark the entity FullyDefined when no errors were recorded, or
 * UnfulfilledDependencies otherwise. The analysis settings routine first corrects some settings in
 * place, and the transfer-set routine writes its findings to lists the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.MultiphysicsCoupling.Core.Core;
using Melmedex.MultiphysicsCoupling.Core.DataModel;
using Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects;
using Melmedex.MultiphysicsCoupling.Core.Chart;
using Melmedex.MultiphysicsCoupling.Wrappers;
using Melmedex.Utilities;
using Melmedex.ProjectSchematic;

using Core = Melmedex.Core;

namespace Melmedex.MultiphysicsCoupling.Core.Rules
{
    using Commands = Melmedex.Core.Commands;
	/// <summary>
	/// Validation rule implementations for SC extension.
	/// </summary>
	static class ValidationRules
	{
		#region Public methods

		/// <summary>
		/// Register validation rules for SC extension.
		/// </summary>
		/// <param name="validator">The validation manager.</param>
		internal static void RegisterRules(SCRulesManager validator)
		{
			// Each entry pairs one of the type-test predicates below with the routine that binds
			// the same entity type, so a routine's TryBind matches the type its predicate tested.
			validator.AddValidityRule(new DataEntityPredicate(IsDTEntity), new ValidationRule(DataTransferValidationRules));
			validator.AddValidityRule(new DataEntityPredicate(IsAnalysisSettingsEntity), new ValidationRule(AnalysisSettingsValidationRules));
			validator.AddValidityRule(new DataEntityPredicate(IsDataTransferSettingsEntity), new ValidationRule(DataTransferSettingsValidationRules));
			validator.AddValidityRule(new DataEntityPredicate(IsIntermediateResultsOutputControlEntity), new ValidationRule(IntermediateResultsOutputControlsValidationRules));
			validator.AddValidityRule(new DataEntityPredicate(IsConvergenceChartEntity), new ValidationRule(ConvergenceChartEntityValidationRules));
		}

		/// <summary>
		/// Check whether itemRef represents data transfer entity.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		/// <returns>true if check passed, false otherwise.</returns>
		internal static bool IsDTEntity(DataReference itemRef)
		{
			// TryBind gives null when the reference does not bind to this entity type, which the
			// predicate reports as false; the four predicates below follow the same pattern with
			// other types.
			if (Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(itemRef) == null)
				return false;
			
			return true;
		}

		/// <summary>
		/// Check whether itemRef represents analysis settings entity.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		/// <returns>true if check passed, false otherwise.</returns>
		internal static bool IsAnalysisSettingsEntity(DataReference itemRef)
		{
			if (Commands.CurrentContext.AsQueryContext.Project.TryBind<AnalysisSettingsEntity>(itemRef) == null)
				return false;

			return true;
		}

		/// <summary>
		/// Check whether itemRef represents data transfer settings entity.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		/// <returns>true if check passed, false otherwise.</returns>
		internal static bool IsDataTransferSettingsEntity(DataReference itemRef)
		{
			if (Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferSettingsEntity>(itemRef) == null)
				return false;

			return true;
		}

		/// <summary>
		/// Check whether itemRef represents intermediate results output control entity.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		/// <returns>true if check passed, false otherwise.</returns>
		internal static bool IsIntermediateResultsOutputControlEntity(DataReference itemRef)
		{
			if (Commands.CurrentContext.AsQueryContext.Project.TryBind<IntermediateResultFilesOutputControls>(itemRef) == null)
				return false;

			return true;
		}

		/// <summary>
		/// Check whether itemRef represents convergence chart entity.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		/// <returns>true if check passed, false otherwise.</returns>
		internal static bool IsConvergenceChartEntity(DataReference itemRef)
		{
			if (Commands.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(itemRef) == null)
				return false;

			return true;
		}

		/// <summary>
		/// Analysis settings validation rules.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		internal static void AnalysisSettingsValidationRules(DataReference itemRef)
		{
			Dictionary<string, bool> valid = new Dictionary<string, bool>();
			AnalysisSettingsEntity analysisSettings = Commands.CurrentContext.AsQueryContext.Project.TryBind<AnalysisSettingsEntity>(itemRef);
			// Participants are taken from the same container as the analysis settings, so only the
			// systems coupled in this setup affect the analysis type chosen below.
			ReadOnlyCollection<SystemCouplingParticipant> participants = analysisSettings.Container.GetDataObjectsByType<SystemCouplingParticipant>();
		   
			// Each flag starts true and is cleared when a participant of that kind is found, so
			// after the loop true means no participant of that kind was seen.
			bool hasSteadyParticipants = true;
			bool hasTransientParticipants = true;
			foreach (SystemCouplingParticipant participant in participants)
			{
				if (participant is SystemCouplingSteadyCoSimulationParticipant ||
				   participant is SystemCouplingSteadyStaticDataParticipant)
				{
					hasSteadyParticipants = false;
					continue;
				}

				if (participant is SystemCouplingTransientCoSimulationParticipant ||
				   participant is SystemCouplingTransientStaticDataParticipant)
				{
					hasTransientParticipants = false;
					continue;
				}
			}

			// Traced with the flags above: steady participants only set the type to Undefined;
			// transient participants only set it to Transient; a mix of both, or no participants
			// at all, leaves the type unchanged.
			if (hasTransientParticipants && !hasSteadyParticipants &&
				analysisSettings.AnalysisType != CoupledAnalysisType.Undefined)
			{
				analysisSettings.AnalysisType = CoupledAnalysisType.Undefined;
			}
			else if (!hasTransientParticipants)
			{
				if (hasSteadyParticipants && analysisSettings.AnalysisType != CoupledAnalysisType.Transient)
				{
					analysisSettings.AnalysisType = CoupledAnalysisType.Transient;
				}
			}

			// The duration option follows the analysis type: Undefined uses NumberOfSteps and
			// Transient uses EndTime, while any other type keeps whatever option is stored.
			if (analysisSettings.AnalysisType == CoupledAnalysisType.Undefined &&
				analysisSettings.DurationDefinedBy != DurationType.NumberOfSteps)
			{
				analysisSettings.DurationDefinedBy = DurationType.NumberOfSteps;
			}
			else if (analysisSettings.AnalysisType == CoupledAnalysisType.Transient &&
				analysisSettings.DurationDefinedBy != DurationType.EndTime)
			{
				analysisSettings.DurationDefinedBy = DurationType.EndTime;
			}

			// The iteration bounds are clamped before validation; for example, min 0 and max 0
			// become 1 and 1, while min -3 and max 5 become 1 and 5.
			if (analysisSettings.MinimumIteration <= 0)
			{
				analysisSettings.MinimumIteration = 1;
			}

			if (analysisSettings.MaximumIteration < analysisSettings.MinimumIteration)
			{
				analysisSettings.MaximumIteration = analysisSettings.MinimumIteration;
			}
			
			// State, messages and errors are reset first so that results from an earlier pass do
			// not survive; the final state is decided from Errors alone.
			analysisSettings.ObjectState = State.Undefined;
			analysisSettings.Messages.Clear();
			analysisSettings.Errors.Clear();
			// Keys are only present for checks that actually ran, and the && chains below read a
			// key only after the keys to its left were true, so reordering the operands could
			// index a missing key and throw.
			valid["AnalysisType"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateAnalysisType(analysisSettings);
			if(valid["AnalysisType"])
			{
				valid["InitializationOption"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateInitializationOption(analysisSettings);
			}
			if(valid["AnalysisType"] && valid["InitializationOption"])
			{
				valid["RestartPoints"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateRestartPoints(analysisSettings);
			}
			if(valid["AnalysisType"])
			{
				valid["DurationOption"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateDurationOption(analysisSettings);
			}
			if(valid["AnalysisType"] && valid["InitializationOption"] && valid["RestartPoints"] && valid["DurationOption"])
			{
				valid["TransientStepsTimes"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateTransientStepsTimes(analysisSettings);
				valid["GeneralSteps"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateGeneralSteps(analysisSettings);
			}
			// These three checks run whatever the outcome of the checks above them, so their
			// errors are always reported.
			valid["MinMaxIterations"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateMinMaxIterations(analysisSettings);
			valid["UnsupportedRestarts"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateUnsupportedRestarts(analysisSettings);
			valid["ParticipantRamping"] = Rules.AnalysisSettingsValidationRules.AnalysisSettingsValidateParticipantRamping(analysisSettings);

			// The boolean results are not consulted here; a check that returns false without
			// recording an error still leaves the entity FullyDefined.
			if (analysisSettings.Errors.Keys.Count == 0)
				analysisSettings.ObjectState = State.FullyDefined;
			else
				analysisSettings.ObjectState = State.UnfulfilledDependencies;
		}

		/// <summary>
		/// Data transfer validation rules.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		internal static void DataTransferValidationRules(DataReference itemRef)
		{
			Dictionary<string, bool> valid = new Dictionary<string, bool>();
			DataTransferEntity data = Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(itemRef);
			data.ObjectState = State.Undefined;
			data.Messages.Clear();
			data.Errors.Clear();

			// Add is used, so each key must be written once; these three checks always run, and
			// the later ones depend on SourcesTargets and CDI.
			valid.Add("DisplayText", Rules.DataTransferValidationRules.ValidateDisplayText(data));
			valid.Add("ExpertTransfers", Rules.DataTransferValidationRules.CheckExpertTransfers(data));
			valid.Add("SourcesTargets", Rules.DataTransferValidationRules.ValidateSourcesTargets(data));
			if (valid["SourcesTargets"])
			{
				valid.Add("CDI", Rules.DataTransferValidationRules.ValidateCDI(data));
			}

			// Because && short-circuits, "CDI" is only read when SourcesTargets passed, which is
			// exactly when that key was added.
			if (valid["SourcesTargets"] && valid["CDI"])
			{
				valid.Add("Topologies", Rules.DataTransferValidationRules.ValidateTopologies(data));
			}

			if (valid["SourcesTargets"] && valid["CDI"])
			{
				valid.Add("PhysicalTypes", Rules.DataTransferValidationRules.ValidatePhysicalTypes(data));
			}

			if (valid["SourcesTargets"] && valid["CDI"])
			{
				valid.Add("NtoMmapping", Rules.DataTransferValidationRules.ValidateMapping(data));
			}

			// When this condition is reached, all five keys exist, because Topologies,
			// PhysicalTypes and NtoMmapping were added under the same SourcesTargets and CDI
			// condition.
			if (valid["SourcesTargets"] && valid["CDI"] && valid["Topologies"] &&
				valid["PhysicalTypes"] && valid["NtoMmapping"])
			{
				valid.Add("DispTransfers", Rules.DataTransferValidationRules.ValidateDispTransfers(data));
				valid.Add("ForceTransfers", Rules.DataTransferValidationRules.ValidateForceTrasnfers(data));
				valid.Add("ThermalTransfers", Rules.DataTransferValidationRules.ValidateThermalTransfers(data));
			}

			// The settings checks do not depend on the source and target checks, so they run even
			// when those failed.
			valid.Add("Settings", Rules.DataTransferValidationRules.ValidateSettings(data));
			if (valid["Settings"])
			{
				valid.Add("IncrDispAndURF", Rules.DataTransferValidationRules.CheckIncrDispAndURF(data));
			}

			if (data.Errors.Keys.Count == 0)
				data.ObjectState = State.FullyDefined;
			else
				data.ObjectState = State.UnfulfilledDependencies;
		}

		/// <summary>
		/// Data transfer set validation rules.
		/// </summary>
		/// <param name="itemRefSet">Reference to the set of data entities.</param>
		internal static void DataTransferSetValidationRules(List<DataReference> itemRefSet, 
				List<string> errMessages, List<string> warnMessages)
		{
			// Warnings are not used in code
			bool[] valid = new bool[4];
	
			// Index 0 of the array is unused. Rule 2 runs only when at least one transfer exists,
			// and rule 3 only when at least one is unsuppressed. The outcome is reported only
			// through the caller's lists; nothing is returned.
			valid[1] = DataTransferSetValidationRule1(itemRefSet, errMessages, warnMessages);
			if (valid[1])
			{
				valid[2] = DataTransferSetValidationRule2(itemRefSet, errMessages, warnMessages);
			}

			if (valid[1] && valid[2])
			{
				valid[3] = DataTransferSetValidationRule3(itemRefSet, errMessages, warnMessages);
			}			
		}

		/// <summary>
		/// Data transfer settings validation rules.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		internal static void DataTransferSettingsValidationRules(DataReference itemRef)
		{
			Dictionary<string, bool> valid = new Dictionary<string, bool>();
			DataTransferSettingsEntity data = Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferSettingsEntity>(itemRef);
			data.ObjectState = State.Undefined;
			data.Messages.Clear();
			data.Errors.Clear();

			// All four settings checks run; only the ramping and minimum-iterations check and the
			// incremental-displacement check depend on an earlier result.
			valid.Add("TransferAt", Rules.DataTransferSettingsValidationRules.ValidateTransferAtSetting(data));
			valid.Add("URF", Rules.DataTransferSettingsValidationRules.ValidateUnderRelaxationFactor(data));
			valid.Add("ConvergenceTarget", Rules.DataTransferSettingsValidationRules.ValidateConvergenceTarget(data));
			valid.Add("Ramping", Rules.DataTransferSettingsValidationRules.ValidateRampingSetting(data));
			if (valid["Ramping"])
			{
				valid.Add("RampingAndMinIterations", Rules.DataTransferSettingsValidationRules.CheckRampingAndMinIterations(data));
			}
			if (valid["URF"])
			{
				valid.Add("IncrDispAndURF", Rules.DataTransferSettingsValidationRules.CheckIncrDispAndURF(data));
			}

			if (data.Errors.Keys.Count == 0)
				data.ObjectState = State.FullyDefined;
			else
				data.ObjectState = State.UnfulfilledDependencies;
		}

		#region Intermediate results output control

		/// <summary>
		/// Intermediate results output control validation rules.
		/// </summary>
		/// <param name="itemRef">The reference to the data entity.</param>
		internal static void IntermediateResultsOutputControlsValidationRules(DataReference itemRef)
		{
			var valid = new Dictionary<string, bool>();
			IntermediateResultFilesOutputControls outputControl = 
				Commands.CurrentContext.AsQueryContext.Project.TryBind<IntermediateResultFilesOutputControls>(itemRef);
			outputControl.ObjectState = State.Undefined;
			outputControl.Messages.Clear();
			outputControl.Errors.Clear();

			// The remaining three output checks run only once the frequency option is known to be
			// one of the accepted values.
			valid.Add("FrequencyOptions", IntermediateResultsOutputControlsFrequencyOptionsRule(outputControl));
			if (valid["FrequencyOptions"])
			{
				valid.Add("StepInterval", IntermediateResultsOutputControlsStepIntervalRule(outputControl));
			}
			if (valid["FrequencyOptions"])
			{
				valid.Add("ThermalRestarts", IntermediateResultsOutputControlsThermalRestartsRule(outputControl));
			}
			if (valid["FrequencyOptions"])
			{
				valid.Add("MaxRestarts", IntermediateResultsOutputControlsMaxRestartsRule(outputControl));
			}

			if (outputControl.Errors.Keys.Count == 0)
				outputControl.ObjectState = State.FullyDefined;
			else
				outputControl.ObjectState = State.UnfulfilledDependencies;
		}

		#endregion // Intermediate results output control

		#region Convergence chart

		/// <summary>
		/// Convergence chart validation rules.
		/// </summary>
		/// <param name="itemRef">The reference to data entity.</param>
		internal static void ConvergenceChartEntityValidationRules(DataReference itemRef)
		{
			ConvergenceChartEntity convergenceChart =
				Commands.CurrentContext.AsQueryContext.Project.TryBind<ConvergenceChartEntity>(itemRef);
			// The clears are followed by GetChartState, which assigns Warnings and Errors through
			// out parameters, so the collections cleared here are replaced, and the FullyDefined
			// state set first is overwritten by the returned state.
			convergenceChart.ObjectState = State.FullyDefined;
			convergenceChart.Errors.Clear();
			convergenceChart.Warnings.Clear();
			convergenceChart.ObjectState = ChartGenerator.GetChartState(Commands.CurrentContext.AsQueryContext, itemRef,
				out convergenceChart.Warnings, out convergenceChart.Errors);
		}

		#endregion // Convergence chart

		#endregion // Public methods

		#region Private methods

		/// <summary>
		/// Fails on an empty reference list and records an error; warnMessages is accepted but
		/// never written by this or the other set rules.
		/// </summary>
		static bool DataTransferSetValidationRule1(List<DataReference> itemRefSet, 
			List<string> errMessages, List<string> warnMessages)
		{
			bool valid = true;
			if (itemRefSet.Count < 1)
			{
				valid = false;
				errMessages.Add(Message.Format("No data transfers are defined."));
			}

			return valid;
		}

		static bool DataTransferSetValidationRule2(List<DataReference> itemRefSet, 
			List<string> errMessages, List<string> warnMessages)
		{
			bool valid = true;
			int counter = 0;
			foreach (DataReference itemRef in itemRefSet)
			{
				// Only transfers that are not suppressed are counted; for example, three transfers
				// that are all suppressed give a count of 0 and the error below.
				DataTransferEntity data = Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(itemRef);
				if (!data.IsSuppressed)
				{
					counter++;
				}
			}

			if (counter < 1)
			{
				valid = false;
				errMessages.Add(Message.Format("All data transfers are suppressed."));
			}
			
			return valid;
		}

		static bool DataTransferSetValidationRule3(List<DataReference> itemRefSet, 
			List<string> errMessages, List<string> warnMessages)
		{
			bool valid = true;
			foreach (DataReference itemRef in itemRefSet)
			{
				DataTransferEntity data = Commands.CurrentContext.AsQueryContext.Project.TryBind<DataTransferEntity>(itemRef);
				// ObjectState is read as last set, for example by DataTransferValidationRules,
				// without running that validation again; each unsuppressed transfer that is not
				// fully defined adds its own message.
				if (!data.IsSuppressed && data.ObjectState != State.FullyDefined)
				{
					valid = false;
					errMessages.Add(data.DisplayText + Message.Format(" is invalid."));
				}
			}

			return valid;
		}

		static bool IntermediateResultsOutputControlsFrequencyOptionsRule(IntermediateResultFilesOutputControls controls)
		{
			bool status = true;
			// Only None, EveryStep and StepInterval are accepted; any other value records an error
			// under the "OutputFrequency" key.
			if (controls.OutputFrequency != OutputFrequencyType.None && 
				controls.OutputFrequency != OutputFrequencyType.EveryStep &&
				controls.OutputFrequency != OutputFrequencyType.StepInterval)
			{
				controls.Errors.Add("OutputFrequency", Message.Format("Incorrect output frequency option."));
				status = false;
			}

			return status;
		}

		static bool IntermediateResultsOutputControlsStepIntervalRule(IntermediateResultFilesOutputControls controls)
		{
			bool status = true;
			// The analysis settings in the same container supply the step count that bounds the
			// interval.
			AnalysisSettingsEntity analysisSettings =
				ListOperations.First(controls.Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			// A non-positive interval records an error but leaves status true; the entity still
			// ends as UnfulfilledDependencies, because that state comes from Errors.
			if (controls.OutputFrequency == OutputFrequencyType.StepInterval && controls.StepInterval <= 0)
			{
				controls.Errors.Add("StepInterval", Message.Format("The specified step interval must be greater than zero."));
			}

			// For example, 100 steps in the analysis settings with an interval of 150 records this
			// error and returns false.
			if (controls.OutputFrequency == OutputFrequencyType.StepInterval &&
				controls.StepInterval > analysisSettings.GetMaxNumberOfSteps())
			{
				controls.Errors.Add("StepInterval", Message.Format("The specified step interval cannot be greater than the number of steps ({0}) specified in analysis settings.", analysisSettings.GetMaxNumberOfSteps()));
				status = false;
			}
			
			return status;
		}

		/// <summary>
		/// This rule only ever adds an informational message and always returns true, so on its own
		/// it never changes the entity state.
		/// </summary>
		static bool IntermediateResultsOutputControlsThermalRestartsRule(IntermediateResultFilesOutputControls controls)
		{
			// If data output is enabled (EveryStep or StepInterval), 
			// then if there is even a single participant that does not support restarts, then report restart limitation message.
			if (controls.OutputFrequency != OutputFrequencyType.None)
			{
				var participants = controls.Container.GetDataObjectsByType<SystemCouplingParticipant>();
				foreach (SystemCouplingParticipant participant in participants)
				{
					// The ContainsKey test and the break keep the message to a single entry,
					// however many participants lack restart support.
					if (participant.SupportsRestarts == false && controls.Messages.ContainsKey("RestartsNotSupported") == false)
					{
						controls.Messages.Add("RestartsNotSupported",
							Message.Format("Please note that restarts with thermal mechanical systems are not currently supported."));
						break;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// SC is limited in number of restart points it can write to disk, namely 999. This rule checks 
		/// that the number of restart points that will be written does not exceed this limitation.
		/// </summary>
		static bool IntermediateResultsOutputControlsMaxRestartsRule(IntermediateResultFilesOutputControls controls)
		{
			bool status = true;
			AnalysisSettingsEntity analysisSettings =
				ListOperations.First(controls.Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			// The interval between written restart points follows from the frequency: the step
			// interval, 1 for every step, or 0 when output is off.
			int step = 0;
			// Get the step based on the output frequency setting
			if (controls.OutputFrequency == OutputFrequencyType.StepInterval)
			{
				step = controls.StepInterval;
			}
			else if (controls.OutputFrequency == OutputFrequencyType.EveryStep)
			{
				step = 1;
			}
			else // OutputFrequencyType.None
			{
				step = 0;
			}

			// When output is off, step is 0 and the division is skipped. For example, 5000 steps
			// after restart written every step gives 5000, which is over 999, while an interval of
			// 10 gives 500, which passes.
			if (step != 0 && 
				analysisSettings.GetMaxNumStepsAfterRestart() / step > 999)
			{
				// The error is added only when the key is absent, which avoids a second entry
				// under "OutputFrequency"; status becomes false either way.
				if (!controls.Errors.ContainsKey("OutputFrequency"))
				{
					controls.Errors.Add("OutputFrequency",
						Message.Format("Specified intermediate restart data output frequency would result in more than 999 restart points, which is not allowed."));
				}
				status = false;
			}
			
			return status;
		}

		#endregion // Private methods
	}
}
