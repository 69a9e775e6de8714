/*
 * Holds the string keys that select Quick Help messages, grouped by component: shared states,
 * design of experiments, response surface, optimization, statistical analysis, correlation,
 * sampling and miscellaneous checks. Most entries are const keys. A few aliases reuse another key,
 * so two conditions show the same message. The ROM entries and the last three fields hold message
 * text itself instead of a key, and two of those are built through Message.Format when the class
 * is initialised.
 */
using Melmedex.Core.Locale;



namespace Melmedex.DesignXplorer.DataModel

{

    public static class QuickHelpIds

    {

        #region Messages indices definitions (also on server side and in XML)

        /// <summary>
        /// The string values, not the constant names, are what the other copies hold, so a value
        /// can't be changed here alone, while renaming a constant only affects C# callers.
        /// </summary>
        public const string UpToDate = "wb2qh_uptodate";

        public const string NoInput = "wb2qh_allcomp_inpara";

        public const string PreserveDesignPoints = "wb2qh_allcomp_presdp";

        public const string NoDirectOutput = "wb2qh_allcomp_directoutpara";

        public const string HasInvalidInputRange = "wb2qh_allcomp_inputinvalidrange";

        public const string Pending = "wb2qh_PendUDP";

        public const string HasParametersWithErrorMessage = "wb2qh_allcomp_derivederror";



        #region Messages indices definitions : DOE

        /// <summary>
        /// Design of experiments states come first, followed by the reasons its settings can be
        /// rejected.
        /// </summary>
        public const string DOE_UpToDate = "wb2qh_DXDOEutd";

        public const string DOE_Unfulfilled = "wb2qh_DXDOEunf";

        public const string DOE_Modified = "wb2qh_DXDOEmood";

        public const string DOE_OutOfDate = "wb2qh_DXDOEood";

        public const string DOE_ParameterWithManufacturableValues = "wb2qh_DXDOEusapara";

        public const string DOE_DiscreteParameter = "wb2qh_DXDOEdispara";

        public const string DOE_SparseGridDoesNotSupportDiscrete = "wb2qh_DXDOEdisparaSpGrid";

        public const string DOE_Custom = "wb2qh_DXDOEcustom";

        public const string DOE_CustomDOEPlusSamplingHasNotEnoughSamples = "wb2qh_DXDOEcustomsamp";

        /// <summary>
        /// Unlike their neighbours, these three are static fields, not const. Their values are read
        /// at run time rather than compiled into callers, and they can't be used as switch case
        /// labels or attribute arguments.
        /// </summary>
        public static string DOE_CCDTooManyInputParameters = "wb2qh_DXDOEcustomnot";

        public static string DOE_LHSCCDTooManyInputParameters = "wb2qh_DXDOElhsccdmax";

        public static string DOE_OSFCCDTooManyInputParameters = "wb2qh_DXDOEosfccdmax";

        public const string DOE_MatrixIsEmpty = "wb2qh_DXDOEcustommatrix";

        public const string DOE_BBDTooManyInputParameters = "wb2qh_DXDOEcustombb";

        public const string DOE_UserDefinedOSFHasNotEnoughSamples = "wb2qh_DXDOEcustomosf";
        #endregion



        #region Messages indices definitions : RS

        /// <summary>
        /// Response surface states and the reasons its settings can be rejected.
        /// </summary>
        public const string RS_UpToDate = "wb2qh_DXRSutd";

        public const string RS_OutOfDate = "wb2qh_DXRSood";

        public const string RS_SparseGridRequiresDOESparseGrid = "wb2qh_DXRSsparse";

        public const string RS_QRSNotEnoughSamples = "wb2qh_DXRSqrs";

        public const string RS_NotEnoughSamples = "wb2qh_DXRSccd";

        /// <summary>

        /// Error message for using Kriging + has discrete params is re-used.
        /// </summary>

        public const string RS_RefinementDoesNotSupportDiscrete = "wb2qh_DXRSkriging";

        public const string RS_SparseGridDoesNotSupportDiscrete = "wb2qh_DXRSdiscrete";

        /// <summary>
        /// Alias of DOE_Custom, so unfilled editable outputs on a response surface show the custom
        /// DOE message, and any change to DOE_Custom changes both.
        /// </summary>
        public const string RS_UnfilledEditableOutputs = DOE_Custom;

        #endregion



        #region Messages indices definitions : OPTIMIZATION



        /// <summary>
        /// Optimization keys: states first, then method-specific limits, then generic checks.
        /// </summary>
        public const string OPT_UpToDate = "wb2qh_DXOPTutd";

        public const string OPT_EditRequired = "wb2qh_DXOPTer";

        public const string OPT_Modified = "wb2qh_DXOPTmood";

        public const string OPT_OutOfDate = "wb2qh_DXOPTood";

        public const string OPT_NoDesignVariable = "wb2qh_DXOPTuncert";

        public const string OPT_DoesNotSupportDiscreteOrManufacturableValues = "wb2qh_DXOPTnlpqlrt";

        /// <summary>
        /// Alias of the key above, so discrete values alone and discrete-or-manufacturable values
        /// share one message.
        /// </summary>
        public const string OPT_DoesNotSupportDiscreteValues = OPT_DoesNotSupportDiscreteOrManufacturableValues;

        public const string OPT_DoesNotSupportGridValues = "wb2qh_DXOPT_NoSupportOfGridValue";

        public const string OPT_MOGANotEnoughSamples = "wb2qh_DXOPTmoga";

        public const string OPT_MOGATooManySamplesPerIteration = "wb2qh_DXOPTmogasm";

        public const string OPT_AMONotEnoughSamples = "wb2qh_DXOPTAMO";

        public const string OPT_AMOTooManySamplesPerIteration = "wb2qh_DXOPTAMOsm";

        /// <summary>
        /// Method-specific no-goal and too-many-goals keys sit beside the generic ones further
        /// down, so both sets stay defined.
        /// </summary>
        public const string OPT_MOGANoGoal = "wb2qh_DXOPTmoganogoal";

        public const string OPT_NLPQLNoGoal = "wb2qh_DXOPTnlpqlnogoal";

        public const string OPT_AMONoGoal = "wb2qh_DXOPTAMOnogoal";

        public const string OPT_ASONoGoal = "wb2qh_DXOPTASOnogoal";

        public const string OPT_MISQPNoGoal = "wb2qh_DXOPTMISQPnogoal";

        public const string OPT_NLPQLTooManyGoalsDefined = "wb2qh_DXOPTnlpqlsev";

        public const string OPT_ASOTooManyGoalsDefined = "wb2qh_DXOPTASOsev";

        public const string OPT_MISQPTooManyGoalsDefined = "wb2qh_DXOPTMISQPsev";

        public const string OPT_SCRNotEnoughSamples = "wb2qh_DXOPTscreen";

        public const string OPT_SCRNoGoalOrConstraint = "wb2qh_DXOPTscreenneither";

        /// <summary>
        /// These two correspond by name to GoalSetChecker's NumInconsistentGoals and
        /// NumInconsistentGoalsVsConstraints.
        /// </summary>
        public const string OPT_InconsistentConstraint = "wb2qh_DXGDOoptconflict";

        public const string OPT_InconsistentGoalVSConstraint = "wb2qh_DXOPTobjconflict";

        public const string OPT_NLPQLInitialValueOutOfRange = "wb2qh_DXGDONLPQLinitval";

        /// <summary>
        /// The four grid keys correspond by name to HasUndefinedGridInterval, HasBoundOutsideGrid,
        /// HasStartingPointOutsideGrid and GridIntervalTooSmall in GoalSetChecker.
        /// </summary>
        public const string OPT_HasUndefinedGridInterval = "wb2qh_DXOPT_GridIntervalNotDefined";

        public const string OPT_BoundOutsideGrid = "wb2qh_DXOPT_BoundOutsideGrid";

        public const string OPT_StartingPointOutsideGrid = "wb2qh_DXOPT_StartingValueOutsideGrid";

        public const string OPT_GridIntervalTooSmall = "wb2qh_DXOPT_GridIntervalTooSmall";

        /// <summary>
        /// Corresponds by name to NumInvalidInsideBoundsValues in GoalSetChecker.
        /// </summary>
        public const string OPT_InconsistentInsideBoundsValues = "wb2qh_DXOPTinsidebounds";

        public const string OPT_MISQPInitialValueOutOfRange = "wb2qh_DXGDOMISQPinitval";

        public const string OPT_MISQPInitialValueOutOfConstraints = "wb2qh_DXOPTMISQPstart";

        public const string OPT_NoGoalForSOO = "wb2qh_DXOPT_nogoalforsoo";

        public const string OPT_NoGoalForMOO = "wb2qh_DXOPT_nogoalformoo";

        public const string OPT_NoGoalOrConstraint = "wb2qh_DXOPT_nogoalnoconstraint";

        public const string OPT_TooManyGoalsDefinedForSOO = "wb2qh_DXOPT_toomanygoalsforsoo";

        public const string OPT_TooManyGoalsDefined = "wb2qh_DXOPT_toomanygoals";

        /// <summary>
        /// The starting-point keys line up with NumInitialValueOutOfRange and
        /// NumInitialValueOutOfConstraints in GoalSetChecker.
        /// </summary>
        public const string OPT_InitialValueOutOfRange = "wb2qh_DXOPT_startingptoutofrange";

        public const string OPT_InitialValueInfeasible = "wb2qh_DXOPT_startingptinfeasible";

        public const string OPT_InitialValueOutOfConstraints = "wb2qh_DXOPT_startingptvsconstraints";

        public const string OPT_NoOptimizer = "wb2qh_DXOPT_nooptimizer";

        public const string OPT_DoesNotSupportContinuousValues = "wb2qh_DXOPT_nocont";

        public const string OPT_TooManyInputs = "wb2qh_DXOPT_tooinputs";

        public const string OPT_TooManyContinuousInputs = "wb2qh_DXOPT_toocont";

        public const string OPT_TooManyUsabilityInputs = "wb2qh_DXOPT_toomanuf";

        public const string OPT_TooManyDiscreteInputs = "wb2qh_DXOPT_toodisc";

        public const string OPT_InconsistentSettings = "wb2qh_DXOPT_incsettings";

        public const string OPT_DoesNotSupportManufacturableValues = "wb2qh_DXOPT_nomanuf";

        public const string OPT_NoConstraint = "wb2qh_DXOPT_noconstraint";

        public const string OPT_NotEnoughGoals = "wb2qh_DXOPT_notenoughgoals";

        public const string OPT_NotEnoughConstraints = "wb2qh_DXOPT_notenoughconstr";

        public const string OPT_TooManyConstraints = "wb2qh_DXOPT_toomanyconstr";

        /// <summary>
        /// These two pair with NumObjectivesOnInputs and NumConstraintsOnInputs in GoalSetChecker.
        /// </summary>
        public const string OPT_ObjectiveOnInputNotSupported = "wb2qh_DXOPT_ObjInpNotSup";

        public const string OPT_ConstraintOnInputNotSupported = "wb2qh_DXOPT_ConstrInpNotSup";

        /// <summary>
        /// One key per goal and constraint type, matching GoalSetChecker's seven Has flags.
        /// </summary>
        public const string OPT_MininimizeObjectiveNotSupported = "wb2qh_DXOPT_MinObjNotSup";

        public const string OPT_MaxinimizeObjectiveNotSupported = "wb2qh_DXOPT_MaxObjNotSup";

        public const string OPT_SeekObjectiveNotSupported = "wb2qh_DXOPT_SeekObjNotSup";

        public const string OPT_LessThanConstraintNotSupported = "wb2qh_DXOPT_LessThanConstrNotSup";

        public const string OPT_GreaterThanConstraintNotSupported = "wb2qh_DXOPT_GreterThanConstrNotSup";

        public const string OPT_EqualToConstraintNotSupported = "wb2qh_DXOPT_EqualConstrNotSup";

        public const string OPT_InsideBoundsConstraintNotSupported = "wb2qh_DXOPT_BetweenConstrNotSup";

        /// <summary>
        /// Parameter relationship keys carry no OPT_ prefix in their names, but their values share
        /// the optimization prefix.
        /// </summary>
        public const string ParameterRelationshipNotSupported = "wb2qh_DXOPT_ParamRelNotSup";

        public const string HasParameterRelationshipWithError = "wb2qh_DXOPT_ParamRelNotValid";

        public const string HasUndefinedParameterRelationship = "wb2qh_DXOPT_ParamRelExpNotDef";

        #endregion



        #region Messages indices definitions : Statistical Analysis

        /// <summary>
        /// Statistical analysis states and sample or variable shortfalls.
        /// </summary>
        public const string SSA_UpToDate = "wb2qh_DXSSAutd";

        public const string SSA_OutOfDate = "wb2qh_DXSSAood";

        public const string SSA_NotEnoughSamples = "wb2qh_DXSSAsamples";

        public const string SSA_NotEnoughRandomVariable = "wb2qh_DXSSAvaridef";

        #endregion



        #region Messages indices definitions : Correlation



        #region Schema Points



        /// <summary>
        /// Correlation states and the parameter kinds and sample counts it rejects.
        /// </summary>
        public const string COR_UpToDate = "wb2qh_DXCORutd";

        public const string COR_Unfulfilled = "wb2qh_DXCORunf";

        public const string COR_Modified = "wb2qh_DXCORmood";

        public const string COR_OutOfDate = "wb2qh_DXCORood";

        public const string COR_DoesNotSupportDiscrete = "wb2qh_DXCORdispar";

        public const string COR_DoesNotSupportManufacturableValues = "wb2qh_DXCORusapar";

        public const string COR_NotEnoughSamples = "wb2qh_DXCORnosamp";

        public const string COR_NotEnoughSamplesForConvCheck = "wb2qh_DXCORconvck";



        #endregion



        #region DOE



        /// <summary>
        /// Sampling keys. Their names differ from the earlier DOE_ entries, and C# rejects a
        /// duplicate name within one class.
        /// </summary>
        public const string DOE_NoSampling = "wb2qh_DXSAMP_nodoe";

        public const string DOE_InconsistentSettings = "wb2qh_DXSAMP_incsettings";

        public const string DOE_DoesNotSupportContinuousValues = "wb2qh_DXSAMP_nocont";

        public const string DOE_DoesNotSupportDiscreteValues = "wb2qh_DXSAMP_nodisc";

        public const string DOE_DoesNotSupportManufacturableValues = "wb2qh_DXSAMP_nomanuf";

        public const string DOE_TooManyInputs = "wb2qh_DXSAMP_tooinputs";

        public const string DOE_TooManyContinuousInputs = "wb2qh_DXSAMP_toocont";

        public const string DOE_TooManyUsabilityInputs = "wb2qh_DXSAMP_toomanuf";

        public const string DOE_TooManyDiscreteInputs = "wb2qh_DXSAMP_toodisc";



        #endregion



        #region misc



        public const string PartialUpdateNotSupported = "wb2qh_DX_nopartialupdate";



        /// <summary>
        /// Carries the RS_ prefix but is kept with the miscellaneous keys.
        /// </summary>
        public const string RS_DOEWithFixedInputParameter = "wb2qh_DXRS_noinputvariation";

        public const string DOE_InconsistentDistributionAttributes = "wb2qh_DXSSDOE_Distrib";



        public const string HasUndefinedTolerance = "wb2qh_GARS_ToleranceUndefined";



        #endregion



        #endregion



        #region ROM Constants

        /// <summary>
        /// From here on the values are message text, not keys. These are HTML fragments in verbatim
        /// strings, so their line breaks and indentation are part of the value.
        /// </summary>
        public const string RB_UpToDate = @"<font face='tahoma'>
   <p>The ROM Builder has been successfully updated.</p>
         <p>Right-click the <b>ROM Builder</b> cell and select
        <b>Open in ROM Viewer</b> to view the results or <b>Edit</b> to make changes.</p>
</font>";



        public const string RB_OutOfDate = @"<font face='tahoma'>
   <p>Either no ROM database has been generated, or the ROM Builder is out of date. You
      can either generate a new ROM database or update the one that exists.</p>
         <p>Right-click the <b>ROM Builder</b> cell and select <b>Update</b>.</p>
            </font>";



        public const string RB_MissingInfofile = @"<font face='tahoma'>
<p>The ROM setup step is not completed. Open the Fluent editor to setup the ROM feature.</p>
</font>";

        #endregion



        /// <summary>
        /// Plain text built by concatenation at compile time; the escaped quotes become literal
        /// double quotes.
        /// </summary>
        public const string RB_RequestedModesNbExceedsSnapshotsCount =

            "The number of modes for ROM construction cannot be greater than the number of " +

            "Design Points of Design of Experiments. You can either " +

            "switch to \"Fixed Accuracy\", add more Design Points or lower the number of modes.";



        /// <summary>
        /// Static rather than const because its value is the result of calling Message.Format once,
        /// when the class is initialised.
        /// </summary>
        public static string ImportantNumberOfInput = Message.Format("More than 20 input parameters are defined.  A maximum of 20 inputs is recommended for use with a response surface.");



        public static string GeneratedDataApproved = Message.Format("This component relies on user-approved data. Some design points may include non-parametric changes to the model.");



        #endregion

    }

}
