/*
 * Lists the kinds of item a selection can refer to, as named integer constants that start at zero
 * and rise by one in declaration order; the enum has no other behaviour.
 */
namespace Melmedex.MultiphysicsCoupling.GUI
{
	public enum ESelectionType
	{
		/// <summary>
		/// Zero is what an unassigned field of this type holds, so an unset selection reads as
		/// undefined.
		/// </summary>
		eUndefined = 0,
		/// <summary>
		/// Later members take implicit values, so inserting or reordering a member shifts every
		/// number after it, while adding new members at the end keeps existing numbers.
		/// </summary>
		eInputVariable,
		eOutputVariable,
		eTopology,
		eInputSubNode,
		eOutputSubNode,
		eDTSetting,
		eDTTransferName,
		eDTSettingsTransferAt,
		eDTSettingsUnderRelaxation,
		eDTSettingsConvergenceTarget,
		eDTSourceHeading,
		eDTTargetHeading,
		eDTSourceParticipant,
		eDTSourceRegion,
		eDTSourceVariable,
		eDTTargetParticipant,
		eDTTargetRegion,
		eDTTargetVariable,
		eRegionHeading,
		eDataTransferHeading,
		eAnalysisSettingsAnalysisType,
		eAnalysisSettingsInitializationControls,
		eAnalysisSettingsSolutionControls,
		eAnalysisSettingsDurationControls,
		eAnalysisSettingsIterationControls,
		eAnalysisSettingsCouplingInitialization,
		eAnalysisSettingsDurationDefinedBy,
		eAnalysisSettingsStartTime,
		eAnalysisSettingsDurationEndTime,
		eAnalysisSettingsDurationSteps,
		eAnalysisSettingsStepSize,
		eAnalysisSettingsMinimumIterations,
		eAnalysisSettingsMaximumIterations,
		eSequenceControlEntry,
		eDebugControlEntity,
		eConvergenceChartEntity,

		eChartXAxis,
		eChartVariable,

		eRefinementLevel,
		eExpertSettingsEntity,
		eIntermediateResultFileOutputControlsEntity,
		eSolutionInformationEntity,
		eDTSettingsRamping,
        eLineColor,
        eLineWidth,
        eSymbolSize,
        eYAxisScale,
        eYAxisTitle,
        eXAxisScale,
        eXAxisTitle,
        eXAxisAutomaticRange,
        eXAxisRangeMinimum,
        eXAxisRangeMaximum,
        eYAxisAutomaticRange,
        eYAxisRangeMinimum,
        eYAxisRangeMaximum,
        eXAxisQuantityName
	}
}
