namespace Melmedex.DesignXplorer.DataModel
{
	using System;
	using Melmedex.DesignXplorer.Interop;
	using Melmedex.Core.DataSpecs;


	/// <summary>
	/// Indicates the states that a data node can be in in regard to being up-to-date.
	/// </summary>
	[System.FlagsAttribute()]
	public enum UpdatableEntityState
	{
		/// <summary>
		/// Unknown is zero, so a HasFlag test against Unknown is true for every value; compare with
		/// equality instead.
		/// </summary>
		Unknown = 0, /// <summary>Unknown</summary>
		OutOfDate = 1, /// <summary>Indicates that the data node is not up-to-date and that a refresh is needed.</summary>
		/// <summary>Indicates that the node is up-to-date. Note that this should only occur once the entity has been refreshed.</summary>
		UpToDate = 2,
		Error = 4, /// <summary>Indicates that the data node encountered an error during the last refresh.</summary>
		/// <summary>Indicates that the node should be refreshed on the next pass. This is not particularly intuitive to people outside the DesignXplorer team and should not be used by code outside of the team.</summary>
		RefreshRequired = 8,
		/// <summary>Indicates that the state does not apply to the entity (a source of values it does not have).</summary>
		NotApplicable = 16,
		/// <summary>
		/// Combined value 5 (1|4); a state holding both OutOfDate and Error compares equal to this
		/// member.
		/// </summary>
		OutOfDateWithError = (OutOfDate|Error), /// <summary>Indicates that the entity is out-of-date and that an error state has been encountered.</summary>
		/// <summary>
		/// Combined value 6 (2|4); check for the Error bit when up-to-date status alone is not
		/// enough.
		/// </summary>
		UpToDateWithError = (UpToDate|Error), /// <summary>Indicates that the entity is up-to-date but that an error state has been encountered. This is not a desirable state for the entity to be in and may indicate a problem that the user should examine.</summary>
		Conditionally = 32, Updatable = OutOfDate, Failed = Error
	}

	/// <summary>
	/// Indicates what types of changes were made to a Parameter Set.  Changes can be combined using the same
	/// combining rules as integers.
	/// </summary>
	[System.FlagsAttribute()]
	public enum enumParameterSetChangeTypes
	{
		/// <summary>
		/// Each member below is a single bit except DerivedParametersAdded, so changes can be OR-ed
		/// together and tested bit by bit.
		/// </summary>
		None = 0, /// <summary>No type change has occurred on the parameter set.</summary>
		NameChanged = 1, /// <summary>Indicates that the name or display text of one or more parameters have changed.</summary>
		UnitChanged = 2, /// <summary>Indicates that the unit of any parameter was changed.</summary>
		UsageChanged = 4, /// <summary>Indicates that the usage of any parameter changed (e.g. input vs. output).</summary>
		ParametersAdded = 8, /// <summary>Indicates that a new input/output parameter was added to the parameter set.</summary>
		ParametersDeleted = 16, /// <summary>Indicates that an input/output parameter was deleted from the parameter set.</summary>
		DerivedExpressionChanged = 32, /// <summary>Indicates that the expression of a derived parameter has changed.</summary>
		NonParametricChange = 64, /// <summary>Marks a change that is not regarded as a parametric change.</summary>
		/// <summary>
		/// This has no bit of its own; it equals 12 (4|8), so any change carrying both UsageChanged
		/// and ParametersAdded also matches it.
		/// </summary>
		DerivedParametersAdded = (UsageChanged|ParametersAdded), /// <summary>Indicates that one or more ouput dependent derived parameters were added to the parameter set.</summary>
		/// <summary>
		/// Takes its own bit at 128 because the value 64 is already used by NonParametricChange.
		/// </summary>
		DerivedParametersDeleted = 128, /// <summary>Indicates that one or more ouput dependent derived parameters were deleted from the parameter set.</summary>
		ParameterRedefined = 256, /// <summary>Indicates that a parameter was redefined as another one of the same type with a different ID.</summary>
		ErrorMessageChanged = 512, /// <summary>Indicates that the parameter set has received a new error message.</summary>
		DerivedInputExpressionChanged = 1024, /// <summary>Indicates that the input expression of a derived parameter changed.</summary>
		QuantityChanged = 2048, /// <summary>Passed for engine parameters set change.</summary>
		DerivedParameterRedefined = 4096, /// <summary>Passed for engine derived parameters set change.</summary>
		// Other spellings of these members that the callers name.
		DerivedParameterCreated = DerivedParametersAdded, DerivedParameterDeleted = DerivedParametersDeleted, ParameterCreated = ParametersAdded,
		NON_PARAMETRIC_CHANGE_DONE = NonParametricChange
	}

	/// <summary>
	/// Numbering starts at one, so zero is not a valid chart mode.
	/// </summary>
	public enum enumDeterminationCoefficientChartModes
	{
		Linear = 1, /// <summary>Linear</summary>
		Quadratic = 2 /// <summary>Quadratic</summary>
	}
}
