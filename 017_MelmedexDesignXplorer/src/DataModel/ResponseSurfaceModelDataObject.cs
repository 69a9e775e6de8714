using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.DesignXplorer.Commands;

using Melviren.TabularData;
using Message = Melmedex.Core.Locale.Message;
using MessageType = Melmedex.Core.Messaging.MessageType;
using EventBuilder = Melmedex.DesignXplorer.Commands.EventBuilder;
using Melmedex.ACT.Interfaces.Graphics;

namespace Melmedex.DesignXplorer.DataModel
{
	/// <summary>
	/// An entity that represents a response surface model.
	/// </summary>
	[DataEntity(EntityType, MemberApplicabilityHandler = typeof(ModelDataObjectMemberApplicabilityHandler),
		IsParameterizable = false, Exposure = ExposureLevel.Primary)]
	public class ResponseSurfaceModelDataObject : ModelDataObject, IPresentationTabularData, ISupportLogFile
	{
		/// <summary>
		/// The entity type name.
		/// </summary>
		public const string EntityType = "ResponseSurfaceModel";

		/// <summary>The name of the fitting type property.</summary>
		public const string PropertyFittingType = ResponseSurfaceModelDataObjectEntityProperties.FittingType;

		/// <summary>
		/// The type of response surface.
		/// </summary>
		[Spec(Label = "Response Surface Type", Default = Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT,
			Group = "Meta Model", Exposure = ExposureLevel.Primary,
			OptionLabels = new string[] { "Standard Response Surface - Full 2nd Order Polynomials", "Kriging",
										  "Non-Parametric Regression", "Neural Network",
										  "Sparse Grid", "Genetic Aggregation"})]
		public DesignXplorer.Utils.enumFittingType FittingType;

		/// <summary>
		/// The variability of kernel function.
		/// </summary>
		[Spec(Label = "Kernel Variation Type", Default = enumKernelVariationType.eVARIABLE,
			Group = "Meta Model", Exposure = ExposureLevel.Primary)]
		public enumKernelVariationType KernelVariationType;

		/// <summary>
		/// The size of the cells.
		/// </summary>
		[Spec(Label = "Number of Cells", Default = 3,
			Min = 1, Max = 10,
			Group = "Meta Model", Exposure = ExposureLevel.Primary, ExpressionAllowed = false)]
		public int NumberOfCells;

		/// <summary>
		/// If true, will generate response points without any refinements.
		/// </summary>
		[Spec(Label = "Screening Mode", Default = false,
					  Group = "Meta Model", Exposure = ExposureLevel.Primary,
					  Feature = "DesignXplorer.GARSScreeningMode")]
		public bool ScreeningMode;

		/// <summary>
		/// Specifies the Random Generator Seed.
		/// </summary>
		[Spec(Label = "Random Generator Seed", Default = 0,
					  Min = 0,
					  Group = "Meta Model", Exposure = ExposureLevel.Standard,
					  ExpressionAllowed = false)]
		public int RandomGeneratorSeed;

		/// <summary>
		/// Specifies the Maximum Number of Generations to be used by EnGOpt.
		/// </summary>
		[Spec(Label = "Maximum Number of Generations", Default = 12,
					  Min = 1, Max = 20,
					  Group = "Meta Model", Exposure = ExposureLevel.Standard,
					  ExpressionAllowed = false)]
		public int MaximumNumberOfGenerations;

		/// <summary>
		/// Specifies the Level of Display Type to be used by EnGOpt.
		/// </summary>
		[Spec(Label = "Display Level", Default = DesignXplorer.MetaModelManager.enumLevelDisplayType.eLEVEL_DISPLAY_FINAL,
					  Group = "Log File", Exposure = ExposureLevel.Standard,
					  OptionLabels = new string[] { "Off", "Final", "Final With Details",
					  "Iterative", "Iterative With Details" },
					  ExpressionAllowed = false)]
		public DesignXplorer.MetaModelManager.enumLevelDisplayType DisplayLevel;

		/// <summary>
		/// An indication if the response surface is converged.
		/// </summary>
		[Spec(Label = "Converged", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Considered,
			Group = "Refinement", Exposure = ExposureLevel.Primary,
			IsPersistent = false)]
		public bool? Converged
		{
			get
			{
				// This is always either true or false, never null, even though the type is
				// nullable. It is true only when the solver setting equals 1.
				return ((int) AdaptedObject.get_Setting("ID_Converged") == 1);
			}
		}

		/// <summary>
		/// The absolute pathname of the log file.
		/// </summary>
		[Spec(Label = "Log", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Considered,
			Group = "Log File", Exposure = ExposureLevel.Standard,
			ExpressionAllowed = false)]
		public string LogFile;

		/// <summary>
		/// The type of refinement.
		/// </summary>
		[Spec(Label = "Refinement Type", Default = enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL,
			Group = "Refinement", Exposure = ExposureLevel.Primary,
			OptionLabels = new string[] { "None", "Interactive",
										  "Auto", "Manual"})]
		public enumResponseSurfaceRefinementType RefinementType;

		/// <summary>
		/// The maximum number of refinements points.
		/// </summary>
		[Spec(Label = "Maximum Number of Refinement Points", DeprecatedAlias = "MaxNumberRefinementPoints",
					  Default = 5,
					  Min = 1,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public int MaxNumberRefinementPointsKriging;

		/// <summary>
		/// The maximum number of refinements points.
		/// </summary>
		[Spec(Label = "Maximum Number of Refinement Points",
					  Default = 200,
					  Min = 1,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public int MaxNumberRefinementPointsGA;

		/// <summary>
		/// The number of refinements points.
		/// </summary>
		[Spec(Label = "Number of Refinement Points", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Considered,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public int NumberRefinementPoints;

		/// <summary>
		/// The maximum predicted relative error (%).
		/// </summary>
		[Spec(Label = "Maximum Predicted Relative Error (%)", Default = 5d,
					  Min = 0.001,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public double MaxPredictedRelativeError;

		/// <summary>
		/// The current predicted relative error (%).
		/// </summary>
		[Spec(Label = "Predicted Relative Error (%)", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Considered,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public double PredictedRelativeError;

		/// <summary>
		/// The maximum relative error (%).
		/// </summary>
		[Spec(Label = "Maximum Relative Error (%)", Default = 5d,
					  Min = 0.1,
					  Max = 99d,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public double MaximumRelativeErrorSparseGrid;

		/// <summary>
		/// The maximum depth of the sparse grid.
		/// </summary>
		[Spec(Label = "Maximum Depth", Default = 4,
					  Min = 2, Max = 10,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public int MaximumDepth;

		/// <summary>
		/// The current relative error (%).
		/// </summary>
		[Spec(Label = "Current Relative Error (%)", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Considered,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public double CurrentRelativeError;

		/// <summary>
		/// The maximum number of refinements points.
		/// </summary>
		[Spec(Label = "Maximum Number of Refinement Points", Default = 1000,
					  Min = 1,
					  Group = "Refinement", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public int MaxNumberRefinementPointsSparseGrid;

		/// <summary>
		/// The convergence state.
		/// </summary>
		[Spec(Label = "Convergence State", Access = SpecAccess.ReadOnly, Usage = SpecUsage.Considered,
					Group = "Refinement", Exposure = ExposureLevel.Primary,
					OptionLabels = new string[] { "Unknown", "Not Converged",
					"Not Converged: Maximum Number of Points reached", "Not Converged: Stopped by User",
					"Converged" },
					IsPersistent = false)]
		public DesignXplorer.MetaModelManager.enumGARefinementStatusType ConvergenceState;

		/// <summary>
		/// The type used to compute the combinations of variables in the refinement.
		/// </summary>
		[Spec(Label = "Output Variable Combinations", Group = "Refinement", Exposure = ExposureLevel.Standard,
					  OptionLabels = new string[] { "Maximum Output", "All Outputs" })]
		public DesignXplorer.MetaModelManager.enumGARefinementOutType RefinementCombinationType;

		/// <summary>
		/// The type used to compute the combinations of variables in the refinement.
		/// </summary>
		[Spec(Label = "Output Variable Combinations", Group = "Refinement", Exposure = ExposureLevel.Standard,
			OptionLabels = new string[] { "Maximum Output", "All Outputs", "Sum of Outputs" })]

		public DesignXplorer.MetaModelManager.enumAdaptKrigOutType OutputVarCombinations;

		/// <summary>
		/// The objective function type used by Kriging to determine response points location in the adaptive multi-points refinement.
		/// </summary>
		[Spec(Label = "Error Minimization Criteria", Group = "Refinement", Exposure = ExposureLevel.Advanced,
			OptionLabels = new string[] { "Mean Square Error", "Sum of Outputs", "Product of Outputs" })]
		public DesignXplorer.MetaModelManager.enumAdaptKrigObjFuncType ErrorMinimizationCriteria;

		/// <summary>
		/// The crowding distance separation percentage used in the sequential search observation points attribution.
		/// </summary>
		[Spec(Label = "Crowding Distance Separation Percentage", Default = 2,
					  Min = 1, Max = 99,
					  Group = "Refinement", Exposure = ExposureLevel.Standard,
					  ExpressionAllowed = false)]
		public double CrowdingDistSeparationPercentage;

		/// <summary>
		/// The crowding distance separation percentage for the sequential search observation points attribution.
		/// </summary>
		[Spec(Label = "Crowding Distance Separation Percentage", Default = 2,
					  Min = 1, Max = 99,
					  Group = "Refinement", Exposure = ExposureLevel.Standard,
					  ExpressionAllowed = false)]
		public double CrowdingDistSeparationPercentageGA;

		/// <summary>
		/// Generate verification points.
		/// </summary>
		[Spec(Label = "Generate Verification Points", Default = false,
			Group = "Verification Points", Exposure = ExposureLevel.Primary)]
		public bool GenerateVerificationPoints;

		/// <summary>
		/// The number of verification points.
		/// </summary>
		[Spec(Label = "Number of Verification Points", Default = 1,
					  Min = 1,
					  Group = "Verification Points", Exposure = ExposureLevel.Primary,
					  ExpressionAllowed = false)]
		public int NumberVerificationPoints;

		/// <summary>
		/// The maximum number of refinements points per iteration.
		/// </summary>
		[Spec(Label = "Maximum Number of Refinement Points per Iteration",
					  Default = -1,
					  Min = -1,
					  Group = "Refinement", Exposure = ExposureLevel.Standard,
					  Feature = "DesignXplorer.GARSMultiPointsRefinement",
					  ExpressionAllowed = false)]
		public int MaximumNumberRefinementPointsPerIteration;

		/// <summary>
		/// List of supported chart types.
		/// </summary>
		public override System.Collections.ObjectModel.ReadOnlyCollection<Type> SupportedChartTypes
		{
			get
			{
				return new System.Collections.ObjectModel.ReadOnlyCollection<Type>(new Type[] 
				                                    {
				                                     	typeof(SpiderChartDataObject),
				                                     	typeof(LocalSensitivityChartDataObject),
				                                     	typeof(LocalSensitivityCurvesChartDataObject),
				                                     	typeof(ConvergenceCurvesChartDataObject),
				                                     	typeof(ResponseChartDataObject)
				                                    });
			}
		}

		/// <summary>
		/// Defines whether child design points are kept up to date during the analysis.
		/// </summary>
		public override bool NeedsCalculateDesignSetHelper
		{
			get { return true; }
		}

		/// <summary>
		/// Indicates whether or not the min-max search data are up-to-date regarding the current state of the model.
		/// Returns false whenever the model has not been initially update or they were outdated following
		/// an edit field or an edit DP.
		/// </summary>
		public bool MinMaxSearchDataAreUpToDate
		{
			get
			{
				// Search data count as current only when the solve is up to date or was stopped by
				// usage, the search is enabled, and the solver reports it up to date. In every
				// other case the result is false.
				if (SolveStatus == DesignXplorer.MetaModelManager.enumMMSolveStatus.eSOLVEUPTODATE || SolveStatus == DesignXplorer.MetaModelManager.enumMMSolveStatus.eSOLVESTOPPEDBYUSAGE)
				{
					if ((bool) AdaptedObject.get_Setting("ID_MinMaxSearchEnabled"))
					{
						return (bool) AdaptedObject.get_Setting("ID_MinMaxSearchUpToDate");
					}
				}
				return false;
			}
		}

		private readonly List<ISheetInfo> _mypresentationsheets = new List<ISheetInfo>();

		/// <summary>
		/// The absolute pathname of the log file
		/// </summary>
		string _logFile = string.Empty;

		/// <summary>
		/// The kernel variation type.
		/// </summary>
		[Spec(OptionLabels = new string[] { "Variable", "Constant" })]
		public enum enumKernelVariationType
		{
			/// <summary>
			/// The kernel function is different from one output parameter to another.
			/// </summary>
			eVARIABLE = 0,

			/// <summary>
			/// The kernel function remains identical for all output parameters.
			/// </summary>
			eCONSTANT = 1
		}

		/// <summary>
		/// The refinement type of a response surface.
		/// </summary>
		public enum enumResponseSurfaceRefinementType
		{
			/// <summary>
			/// No refinement.
			/// </summary>
			eREFINEMENT_NONE = 0,

			/// <summary>
			/// Automatic refinement.
			/// </summary>
			eREFINEMENT_AUTO = 2,

			/// <summary>
			/// Manual refinement.
			/// </summary>
			eREFINEMENT_MANUAL = 3,
			AUTO = eREFINEMENT_AUTO, MANUAL = eREFINEMENT_MANUAL, Manual = eREFINEMENT_MANUAL, Custom = eREFINEMENT_MANUAL, Refinement = eREFINEMENT_MANUAL
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ResponseSurfaceModelDataObject(string name, DataObjectContainer owningContainer) : base(name, owningContainer) { }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="metaModel">The meta model from which the data object is built</param>
		/// <param name="owningContainer">The container to which this data object is being added</param>
		/// <param name="name">The data object name</param>
		/// <param name="dxContextName">The DX context name</param>
		public ResponseSurfaceModelDataObject(Melmedex.DesignXplorer.MetaModelManager.IDXMetaModel metaModel, DataObjectContainer owningContainer,
			string name, string dxContextName) : base(metaModel, name, dxContextName, owningContainer)
		{
			// Both set-up steps are done only in this constructor. The name-based constructor
			// relies on ProcessAugmentedPersistedData to connect to design point solve settings
			// after loading.
			OptimizeUpdateOrder = true;
			ConnectToDesignPointSolveSettingsChanges();
		}

		/// <summary>
		/// Looks for a property value as identified by the specified key.
		/// </summary>
		/// <param name="propertyName">The property key</param>
		/// <param name="propertyValue">The property value</param>
		/// <returns>True if found, false otherwise</returns>
		protected override bool DoPropertyLookup(string propertyName, out object propertyValue)
		{
			switch (propertyName)
			{
				case "FittingType":
					propertyValue = FittingType;
					break;

				case "KernelVariationType":
					propertyValue = KernelVariationType;
					break;

				case "NumberOfCells":
          propertyValue = NumberOfCells;
          break;

				case "ScreeningMode":
					propertyValue = ScreeningMode;
				  break;

				case "RandomGeneratorSeed":
					propertyValue = RandomGeneratorSeed;
				  break;

				case "RefinementType":
					propertyValue = RefinementType;
					break;

				case "MaxNumberRefinementPointsKriging":
					propertyValue = MaxNumberRefinementPointsKriging;
					break;

				case "MaxNumberRefinementPointsGA":
					propertyValue = MaxNumberRefinementPointsGA;
					break;

				case "MaxPredictedRelativeError":
					propertyValue = MaxPredictedRelativeError;
					break;

				case "PredictedRelativeError":
					propertyValue = PredictedRelativeError;
					break;

				case "MaximumRelativeErrorSparseGrid":
					propertyValue = MaximumRelativeErrorSparseGrid;
					break;

				case "NumberRefinementPoints":
					// These values are read live from the solver under Addin.Locker. They are not
					// read from the cached fields.
					lock (Addin.Locker)
					{
						propertyValue = (int) AdaptedObject.get_Setting("ID_NumRefinementPoints");
					}
					break;

				case "MaximumDepth":
					propertyValue = MaximumDepth;
					break;

				case "CurrentRelativeError":
					propertyValue = CurrentRelativeError;
					break;

				case "MaxNumberRefinementPointsSparseGrid":
					propertyValue = MaxNumberRefinementPointsSparseGrid;
					break;

				case "Converged":
					propertyValue = Converged;
					break;

				case "ConvergenceState":
					lock (Addin.Locker)
					{
						propertyValue = (DesignXplorer.MetaModelManager.enumGARefinementStatusType) AdaptedObject.get_Setting("ID_GARefinementStatusType");
					}
					break;

				case "ErrorMinimizationCriteria":
					propertyValue = ErrorMinimizationCriteria;
					break;

				case "OutputVarCombinations":
					propertyValue = OutputVarCombinations;
					break;

				case "RefinementCombinationType":
					propertyValue = RefinementCombinationType;
					break;

				case "CrowdingDistSeparationPercentage":
					propertyValue = CrowdingDistSeparationPercentage;
					break;

				case "CrowdingDistSeparationPercentageGA":
					propertyValue = CrowdingDistSeparationPercentageGA;
					break;

				case "GenerateVerificationPoints":
					propertyValue = GenerateVerificationPoints;
					break;

				case "NumberVerificationPoints":
					propertyValue = NumberVerificationPoints;
					break;

				case "LogFile":
					propertyValue = GetLogFile();
					break;

				case "MaximumNumberOfGenerations":
					propertyValue = MaximumNumberOfGenerations;
					break;

				case "DisplayLevel":
					propertyValue = DisplayLevel;
					break;

				case "MaximumNumberRefinementPointsPerIteration":
					propertyValue = MaximumNumberRefinementPointsPerIteration;
					break;

				default:
					return base.DoPropertyLookup(propertyName, out propertyValue);
			}
			return true;
		}

		/// <summary>
		/// Changes a property identified by the specified key with the specified value.
		/// </summary>
		/// <param name="propertyName">The property identifier</param>
		/// <param name="propertyValue">The property value</param>
		protected override bool DoPropertyChange(string propertyName, object propertyValue)
		{
			switch (propertyName)
			{
				case "FittingType":
					FittingType = (Utils.enumFittingType) propertyValue;
					break;

				case "KernelVariationType":
					KernelVariationType = (enumKernelVariationType) propertyValue;
					break;

				case "NumberOfCells":
					// Most setters are gated on the current FittingType. When a gated value
					// arrives for another fitting type, it is dropped silently, yet the method
					// still reports true.
					if (FittingType == Utils.enumFittingType.eFITTING_NEURAL_NETWORK)
					{
						NumberOfCells = (int) propertyValue;
					}
					break;

				case "ScreeningMode":
					if (FittingType == DesignXplorer.Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
					{
						ScreeningMode = (bool) propertyValue;
					}
					break;

				case "RandomGeneratorSeed":
					if (FittingType == DesignXplorer.Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
					{
						RandomGeneratorSeed = (int) propertyValue;
					}
					break;

				case "RefinementType":
					RefinementType = (enumResponseSurfaceRefinementType) propertyValue;
					break;

				case "MaxNumberRefinementPointsKriging":
					MaxNumberRefinementPointsKriging = (int) propertyValue;
					break;

				case "MaxNumberRefinementPointsGA":
					MaxNumberRefinementPointsGA = (int) propertyValue;
					break;

				case "MaxPredictedRelativeError":
					MaxPredictedRelativeError = (double) propertyValue;
					break;

				case "MaximumRelativeErrorSparseGrid":
					if (FittingType == Utils.enumFittingType.eFITTING_SPARSE_GRID)
					{
						MaximumRelativeErrorSparseGrid = (double) propertyValue;
					}
					break;

				case "MaximumDepth":
					if (FittingType == Utils.enumFittingType.eFITTING_SPARSE_GRID)
					{
						MaximumDepth = (int) propertyValue;
					}
					break;

				case "MaxNumberRefinementPointsSparseGrid":
					if (FittingType == Utils.enumFittingType.eFITTING_SPARSE_GRID)
					{
						MaxNumberRefinementPointsSparseGrid = (int) propertyValue;
					}
					break;

				case "ErrorMinimizationCriteria":
					if (FittingType == Utils.enumFittingType.eFITTING_KRIGING && RefinementType == enumResponseSurfaceRefinementType.eREFINEMENT_AUTO)
					{
						ErrorMinimizationCriteria = (DesignXplorer.MetaModelManager.enumAdaptKrigObjFuncType) propertyValue;
					}
					break;

				case "OutputVarCombinations":
					if (FittingType == Utils.enumFittingType.eFITTING_KRIGING && RefinementType == enumResponseSurfaceRefinementType.eREFINEMENT_AUTO)
					{
						OutputVarCombinations = (DesignXplorer.MetaModelManager.enumAdaptKrigOutType) propertyValue;
					}
					break;

				case "RefinementCombinationType":
					if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
					{
						RefinementCombinationType = (DesignXplorer.MetaModelManager.enumGARefinementOutType) propertyValue;
					}
					break;

				case "CrowdingDistSeparationPercentage":
					if (FittingType == Utils.enumFittingType.eFITTING_KRIGING && RefinementType == enumResponseSurfaceRefinementType.eREFINEMENT_AUTO)
					{
						CrowdingDistSeparationPercentage = (double) propertyValue;
					}
					break;

				case "CrowdingDistSeparationPercentageGA":
					if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
					{
						CrowdingDistSeparationPercentageGA = (double) propertyValue;
					}
					break;

				case "GenerateVerificationPoints":
					GenerateVerificationPoints = (bool) propertyValue;
					break;

				case "NumberVerificationPoints":
					// This value is accepted only while GenerateVerificationPoints is already
					// true. When both properties change together, the order in which they are
					// applied decides whether it takes effect.
					if (GenerateVerificationPoints)
					{
						NumberVerificationPoints = (int) propertyValue;
					}
					break;

				case "MaximumNumberOfGenerations":
					if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
					{
						MaximumNumberOfGenerations = (int) propertyValue;
					}
					break;

				case "DisplayLevel":
					if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
					{
						DisplayLevel = (DesignXplorer.MetaModelManager.enumLevelDisplayType) propertyValue;
					}
					break;

				case "MaximumNumberRefinementPointsPerIteration":
					if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
					{
						MaximumNumberRefinementPointsPerIteration = (int) propertyValue;
					}
					break;

				// Read-only members report that they were handled but ignore the value, so a write
				// never reaches the base class.
				case "NumberRefinementPoints":
				case "PredictedRelativeError":
				case "CurrentRelativeError":
				case "Converged":
				case "LogFile":
				case "ConvergenceState":
					// Read-only properties
					break;

				default:
					return base.DoPropertyChange(propertyName, propertyValue);
			}
			return true;
		}

		/// <summary>
		/// Updates the model in accordance with the property changes in the specified collection.
		/// Properties under consideration are the read-write properties that affect the solution of the model.
		/// </summary>
		/// <param name="propertyChanges">Collection of property changes</param>
		protected override void ProcessMemberChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			if (propertyChanges.Count > 0)
			{
				DesignXplorer.Utils.enumDOEType doeType = ParentDOEType();

				object value;
				// A changed value takes precedence over the current field, so the checks run
				// against the state as it will be once the change is applied.
				bool typeHasBeenModified = propertyChanges.TryGetValue("FittingType", out value);
				object respSurfaceType = (typeHasBeenModified) ? value : FittingType;

				bool refinementHasBeenModified = propertyChanges.TryGetValue("RefinementType", out value);
				object refinementType = (refinementHasBeenModified) ? value : RefinementType;

				// The sample-count checks treat enabled continuous, usability and random-variable
				// parameters together as one count of continuous inputs.
				int nContinuous = _dxContext.ParameterDataCache.EnabledContinuousCount +
					_dxContext.ParameterDataCache.EnabledUsabilityCount + _dxContext.ParameterDataCache.EnabledRandomVariableCount;
				int minDpsPerSurface;
				bool hasDOEWIthFixedInputParameter;
				lock (Addin.Locker)
				{
					minDpsPerSurface = (int) AdaptedObject.get_Setting("ID_MinDPsPerSurface");
					hasDOEWIthFixedInputParameter = (bool) AdaptedObject.get_Setting("ID_HAS_DOE_WITH_FIXED_INPUT_PARAMETER");
				}

				if (typeHasBeenModified)
				{
					// The fitting-type checks run only when FittingType itself is in the change
					// set. Changes to other members leave the cannot-run reasons tied to the
					// fitting type as they were.
					State.CheckCannotRunReasons(CannotRunReasons.RS_SparseGridRequiresDOESparseGrid, respSurfaceType, doeType);
					State.CheckCannotRunReasons(CannotRunReasons.RS_SparseGridDoesNotSupportDiscrete, respSurfaceType, _dxContext.ParameterDataCache.HasDiscrete);
					State.CheckCannotRunReasons(CannotRunReasons.RS_QRSNotEnoughSamples, respSurfaceType, doeType, nContinuous, minDpsPerSurface);
					State.CheckCannotRunReasons(CannotRunReasons.RS_NotEnoughSamples, respSurfaceType, doeType, nContinuous, minDpsPerSurface);
					State.CheckCannotRunReasons(CannotRunReasons.RS_DOEWithFixedInputParameter, doeType, hasDOEWIthFixedInputParameter);
				}

				if (typeHasBeenModified || refinementHasBeenModified)
				{
					if ((Utils.enumFittingType) respSurfaceType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
					{
						// This applies the same derivation as in the refinement cache handler. For
						// genetic aggregation, the effective refinement type follows from the
						// outputs to refine and not from the edited value.
						refinementType = _dxContext.ParameterRefinementDataCache.HasOutputParameterToRefine(Container)
							? enumResponseSurfaceRefinementType.eREFINEMENT_AUTO : enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL;
					}
					State.CheckCannotRunReasons(CannotRunReasons.RS_RefinementDoesNotSupportDiscrete, respSurfaceType, refinementType, _dxContext.ParameterDataCache.HasDiscrete);
					State.CheckCannotRunReasons(CannotRunReasons.HasUndefinedTolerance, respSurfaceType, _dxContext.ParameterRefinementDataCache.HasUndefinedTolerance(Container));
				}
			}

			// The base class processes the changes after the checks, including when the collection
			// is empty.
			base.ProcessMemberChanges(propertyChanges);
		}

		/// <summary>
		/// Releases all resources used by this instance.
		/// </summary>
		public override void Dispose()
		{
			if (_isdisposed)
				return;

			// The base class disposes first, and then the subscription is dropped. The _isdisposed
			// guard makes a second call a no-op.
			base.Dispose();

			DisconnectFromDesignPointSolveSettingsChanges();
		}

		/// <summary>
		/// Update the min-max search state.
		/// </summary>
		public override void ExecuteFinalizeRun(IFullContext context)
		{
			base.ExecuteFinalizeRun(context);

			// The search state is set before the read-only properties are signalled. This lets
			// listeners of those signals see the final search state.
			SetMinMaxSearchState(context, MinMaxSearchDataAreUpToDate ? UpdatableEntityState.UpToDate : UpdatableEntityState.OutOfDate);
			// Only read-only outputs are signalled here, because these are the values a run can
			// change.
			using (Container.LockForWrites(context))
				SignalPropertyChanges("CurrentRelativeError", "PredictedRelativeError", "NumberRefinementPoints",
					"ConvergenceState", "Converged", "LogFile");
		}

		/// <summary>
		/// Pushes new property values to the underlying CADI model.
		/// </summary>
		/// <param name="context">The command context in which to push the property values</param>
		protected override void PushNewPropertiesValues(IFullContext context)
		{
			base.PushNewPropertiesValues(context);

			ReadOnlyDictionary<string, object> modelProperties;
			using (context.ContainerReadLock(GetDataReference().Container))
				modelProperties = (context.Project.GetProperties(GetDataReference()));

			// The list is rebuilt on every push, so it holds only the members that apply to the
			// current state. A null value is recorded as an empty string.
			_modelProperties = new List<Pair<string, string>>();
			foreach (var name in GetApplicableMembers(modelProperties))
			{
				object value = modelProperties[name];
				_modelProperties.Add(new Pair<string, string>(name,
					(System.Object.ReferenceEquals(value, null) ? string.Empty : value.ToString())));

				// Only applicable members are pushed. Settings of fitting types that are not
				// selected therefore keep their previous solver values.
				switch (name)
				{
					case "FittingType":
						AdaptedObject.put_Setting("ID_MetaModelType", FittingType);
						break;

					case "RefinementType":
						AdaptedObject.put_Setting("ID_RefinementType", RefinementType);
						break;

					case "KernelVariationType":
						AdaptedObject.put_Setting("ID_KernelVariationType", KernelVariationType);
						break;

					case "MaxNumberRefinementPointsKriging":
						AdaptedObject.put_Setting("ID_MaxNumRefinementPointsKriging", MaxNumberRefinementPointsKriging);
						break;

					case "MaxNumberRefinementPointsGA":
						AdaptedObject.put_Setting("ID_GAMaxNumRefinementPoints", MaxNumberRefinementPointsGA);
						break;

					case "MaxPredictedRelativeError":
						AdaptedObject.put_Setting("ID_MaxPredRelativeError", MaxPredictedRelativeError);
						break;

					case "ErrorMinimizationCriteria":
						AdaptedObject.put_Setting("ID_ErrorMinimizationCriteria", ErrorMinimizationCriteria);
						break;

					case "OutputVarCombinations":
						AdaptedObject.put_Setting("ID_OutputVarCombinations", OutputVarCombinations);
						break;

					case "RefinementCombinationType":
						AdaptedObject.put_Setting("ID_GARefinementOutType", RefinementCombinationType);
						break;

					case "CrowdingDistSeparationPercentage":
						AdaptedObject.put_Setting("ID_CrowdingDistSeparationPercentage", CrowdingDistSeparationPercentage);
						break;

					case "CrowdingDistSeparationPercentageGA":
						AdaptedObject.put_Setting("ID_GACrowdingDistSeparationPercentage", CrowdingDistSeparationPercentageGA);
						break;

					case "NumberOfCells":
						AdaptedObject.put_Setting("ID_NumberOfCells", NumberOfCells);
						break;

					case "RandomGeneratorSeed":
						AdaptedObject.put_Setting("ID_GRS_Seed", RandomGeneratorSeed);
						break;

					case "MaximumNumberOfGenerations":
						AdaptedObject.put_Setting("ID_GRS_MaxNumGenerations", MaximumNumberOfGenerations);
						break;

					case "DisplayLevel":
						AdaptedObject.put_Setting("ID_GRS_LevelOfDisplay", DisplayLevel);
						break;

					case "MaximumRelativeErrorSparseGrid":
						AdaptedObject.put_Setting("ID_MaximumRelativeError", MaximumRelativeErrorSparseGrid);
						break;

					case "MaximumDepth":
						AdaptedObject.put_Setting("ID_MaximumDepth", MaximumDepth);
						break;

					case "MaxNumberRefinementPointsSparseGrid":
						AdaptedObject.put_Setting("ID_MaxNumRefinementPointsSparseGrid", MaxNumberRefinementPointsSparseGrid);
						break;

					case "GenerateVerificationPoints":
						// The solver stores this flag as an integer, 1 or 0.
						// RetrievePropertiesValues reads it back by comparing to 1.
						AdaptedObject.put_Setting("ID_RunVerificationDPs", GenerateVerificationPoints ? 1 : 0);
						break;

					case "NumberVerificationPoints":
						AdaptedObject.put_Setting("ID_NumberVerificationDPs", NumberVerificationPoints);
						break;
				}
			}
			// Screening mode and points per iteration are pushed whenever the type is genetic
			// aggregation, whether or not they were among the applicable members.
			if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
			{
				AdaptedObject.put_Setting("ID_GRS_ScreeningMode", ScreeningMode);
				int nbPointsPerIter = (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.GARSMultiPointRefinement").IsEnabled
					? MaximumNumberRefinementPointsPerIteration : -1);
				AdaptedObject.put_Setting("ID_GRS_MaxNumberRefinementPointsPerIteration", nbPointsPerIter);
			}

			if (FittingType == Utils.enumFittingType.eFITTING_STANDARD_RESPONSE_SURFACE)
			{
				DesignXplorer.EvaluationManager.IDXOutputSetting_RS transformations = new DesignXplorer.EvaluationManager.DXOutputSetting_RS();
				DesignXplorer.EvaluationManager.IDXOutputSetting_RS regressionTermFiltering = new DesignXplorer.EvaluationManager.DXOutputSetting_RS();
				using (context.ContainerReadLock(Container.ContainerReference))
				{
					foreach (var outParamRef in context.Project.GetDataReferencesByType(Container.ContainerReference, "OutputParameter"))
					{
						var outputProperties = context.Project.GetProperties(outParamRef);
						// Derived outputs get no transformation or filtering entry. Only outputs
						// that are not derived appear in either setting.
						if ( ! (bool) outputProperties["IsDerived"])
						{
							string outputId = (string) outputProperties["ID"];
							DesignXplorer.EvaluationManager.enumTransType transType = (DesignXplorer.EvaluationManager.enumTransType) outputProperties["TransformationType"];
							transformations.AddItem(outputId, (int) transType);
							bool regressionTermFilterEnabled = (bool) outputProperties["FTestFiltering"];
							// Every output that is not derived gets exactly one filtering entry,
							// either eRTF or eNO_RT, so both settings list the same outputs.
							if (regressionTermFilterEnabled)
								regressionTermFiltering.AddItem(outputId, (int) DesignXplorer.EvaluationManager.enumTransType.eRTF);
							else
								regressionTermFiltering.AddItem(outputId, (int) DesignXplorer.EvaluationManager.enumTransType.eNO_RT);
						}
					}
				}
				AdaptedObject.put_Setting("ID_OutputTransformationQRS", transformations);
				AdaptedObject.put_Setting("ID_OutputRegTermFilterQRS", regressionTermFiltering);
			}

			_logFile = InitLogFile(context, (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT));

			#region Set up minimum-maximum parameter

			using (context.ContainerReadLock(Container.ContainerReference))
			{
				// First throws when the container holds no MinMaxSearch. This push therefore
				// requires that the search object exists.
				DataReference minMaxSearchRef = context.Project.GetDataReferencesByType(Container.ContainerReference,
				                                                                                        "MinMaxSearch").First();
				bool minMaxSearchEnabled = (bool) context.Project.GetProperty(minMaxSearchRef, "Enabled");
				int minMaxSearchInitialPoints = (int) context.Project.GetProperty(minMaxSearchRef, "NumberInitialPoints");
				int minMaxSearchStartPoints = (int) context.Project.GetProperty(minMaxSearchRef, "NumberStartPoints");

				AdaptedObject.put_Setting("ID_MinMaxSearchEnabled", minMaxSearchEnabled);
				if (minMaxSearchEnabled)
				{
					// The point counts are sent only when the search is enabled and at least one
					// continuous or random-variable input exists. Otherwise the solver keeps its
					// previous counts.
					if (_dxContext.ParameterDataCache.HasContinuous || _dxContext.ParameterDataCache.HasRandomVariable)
					{
						AdaptedObject.put_Setting("ID_NumberInitialPoints", minMaxSearchInitialPoints);
						AdaptedObject.put_Setting("ID_NumberStartPoints", minMaxSearchStartPoints);
					}
				}
			}

		  #endregion
		}

		/// <summary>
		/// Retrieves the values of properties that are exposed from the underlying CADI model in accordance with the specified collection.
		/// Overridden method to set the non-serializable properties.
		/// </summary>
		/// <remarks>Read-write properties must NOT be retrieved from the underlying model when the component is in Update mode!</remarks>
		protected override void RetrievePropertiesValues()
		{
		  base.RetrievePropertiesValues();

		  FittingType = (Utils.enumFittingType) AdaptedObject.get_Setting("ID_MetaModelType");
			KernelVariationType = (enumKernelVariationType) AdaptedObject.get_Setting("ID_KernelVariationType");
			NumberOfCells = (int) AdaptedObject.get_Setting("ID_NumberOfCells");
			ScreeningMode = (bool) AdaptedObject.get_Setting("ID_GRS_ScreeningMode");
			RandomGeneratorSeed = (int) AdaptedObject.get_Setting("ID_GRS_Seed");
			MaximumNumberOfGenerations = (int) AdaptedObject.get_Setting("ID_GRS_MaxNumGenerations");
			DisplayLevel = (DesignXplorer.MetaModelManager.enumLevelDisplayType) AdaptedObject.get_Setting("ID_GRS_LevelOfDisplay");
			RefinementType = (enumResponseSurfaceRefinementType) AdaptedObject.get_Setting("ID_RefinementType");
			MaxNumberRefinementPointsKriging = (int) AdaptedObject.get_Setting("ID_MaxNumRefinementPointsKriging");
			MaxNumberRefinementPointsGA = (int) AdaptedObject.get_Setting("ID_GAMaxNumRefinementPoints");
			MaxPredictedRelativeError = (double) AdaptedObject.get_Setting("ID_MaxPredRelativeError");
			PredictedRelativeError = (double) AdaptedObject.get_Setting("ID_CurrentPredictedRelativeError");
			NumberRefinementPoints = (int) AdaptedObject.get_Setting("ID_NumRefinementPoints");
			MaximumRelativeErrorSparseGrid = (double) AdaptedObject.get_Setting("ID_MaximumRelativeError");
			MaximumDepth = (int) AdaptedObject.get_Setting("ID_MaximumDepth");
			MaxNumberRefinementPointsSparseGrid = (int) AdaptedObject.get_Setting("ID_MaxNumRefinementPointsSparseGrid");
			CurrentRelativeError = (double) AdaptedObject.get_Setting("ID_CurrentRelativeError");
			ErrorMinimizationCriteria = (DesignXplorer.MetaModelManager.enumAdaptKrigObjFuncType) AdaptedObject.get_Setting("ID_ErrorMinimizationCriteria");
			OutputVarCombinations = (DesignXplorer.MetaModelManager.enumAdaptKrigOutType) AdaptedObject.get_Setting("ID_OutputVarCombinations");
			CrowdingDistSeparationPercentage = (double) AdaptedObject.get_Setting("ID_CrowdingDistSeparationPercentage");
			CrowdingDistSeparationPercentageGA = (double) AdaptedObject.get_Setting("ID_GACrowdingDistSeparationPercentage");
			GenerateVerificationPoints = ((int) AdaptedObject.get_Setting("ID_RunVerificationDPs") == 1);
			NumberVerificationPoints = (int) AdaptedObject.get_Setting("ID_NumberVerificationDPs");
			ConvergenceState = (DesignXplorer.MetaModelManager.enumGARefinementStatusType) AdaptedObject.get_Setting("ID_GARefinementStatusType");
			RefinementCombinationType = (DesignXplorer.MetaModelManager.enumGARefinementOutType) AdaptedObject.get_Setting("ID_GARefinementOutType");
			MaximumNumberRefinementPointsPerIteration = (int) AdaptedObject.get_Setting("ID_GRS_MaxNumberRefinementPointsPerIteration");
		}

		/// <summary>
		/// Retrieves the values of read-only properties that are exposed from the underlying CADI model.
		/// </summary>
		protected override void RetrieveReadOnlyPropertiesValues()
		{
			base.RetrieveReadOnlyPropertiesValues();

			CurrentRelativeError = (double) AdaptedObject.get_Setting("ID_CurrentRelativeError");
			PredictedRelativeError = (double) AdaptedObject.get_Setting("ID_CurrentPredictedRelativeError");
			NumberRefinementPoints = (int) AdaptedObject.get_Setting("ID_NumRefinementPoints");
		}

		/// <summary>
		/// Sets the writable properties from the specified properties collection.
		/// Hacky method that actually syncs up the adapter state with that of the component.
		/// </summary>
		/// <param name="context">The command context in which to set the properties</param>
		/// <param name="properties">A read-only dictionary of properties</param>
		public override void SetWritableProperties(IFullContext context, ReadOnlyDictionary<string, object> properties)
		{
			base.SetWritableProperties(context, properties);

			// The indexer throws on a missing key, so the dictionary must contain every writable
			// member named below.
			FittingType = (Utils.enumFittingType) properties["FittingType"];
			KernelVariationType = (enumKernelVariationType) properties["KernelVariationType"];
			NumberOfCells = (int) properties["NumberOfCells"];
			ScreeningMode = (bool) properties["ScreeningMode"];
			RandomGeneratorSeed = (int) properties["RandomGeneratorSeed"];
			MaximumNumberOfGenerations = (int) properties["MaximumNumberOfGenerations"];
			DisplayLevel = (DesignXplorer.MetaModelManager.enumLevelDisplayType) properties["DisplayLevel"];
			RefinementType = (enumResponseSurfaceRefinementType) properties["RefinementType"];
			MaxNumberRefinementPointsKriging = (int) properties["MaxNumberRefinementPointsKriging"];
			MaxNumberRefinementPointsGA = (int) properties["MaxNumberRefinementPointsGA"];
			MaxPredictedRelativeError = (double) properties["MaxPredictedRelativeError"];
			MaximumRelativeErrorSparseGrid = (double) properties["MaximumRelativeErrorSparseGrid"];
			MaximumDepth = (int) properties["MaximumDepth"];
			MaxNumberRefinementPointsSparseGrid = (int) properties["MaxNumberRefinementPointsSparseGrid"];
			ErrorMinimizationCriteria = (DesignXplorer.MetaModelManager.enumAdaptKrigObjFuncType) properties["ErrorMinimizationCriteria"];
			OutputVarCombinations = (DesignXplorer.MetaModelManager.enumAdaptKrigOutType) properties["OutputVarCombinations"];
			CrowdingDistSeparationPercentage = (double) properties["CrowdingDistSeparationPercentage"];
			CrowdingDistSeparationPercentageGA = (double) properties["CrowdingDistSeparationPercentageGA"];
			GenerateVerificationPoints = (bool) properties["GenerateVerificationPoints"];
			NumberVerificationPoints = (int) properties["NumberVerificationPoints"];
			RefinementCombinationType = (MetaModelManager.enumGARefinementOutType) properties["RefinementCombinationType"];
			MaximumNumberRefinementPointsPerIteration = (int) properties["MaximumNumberRefinementPointsPerIteration"];
		}

		/// <summary>
		/// Adds augmented data to the Conceptor dump file, which is complementary to serialized members.
		/// </summary>
		/// <param name="dataPairs">A collected data pairs accumulated serialized metadata.</param>
		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.AugmentPersistedData(dataPairs, context);
			string logFile = GetLogFile();
			if (!String.IsNullOrEmpty(logFile))
			{
				// Dictionary.Add throws when the key already exists, so nothing else may add a
				// LogFile pair to these data pairs first.
				dataPairs.Add("LogFile", logFile);
			}
		}

		/// <summary>
		/// Processes an augmented/legacy data pairs for complex data structures loaded from Conceptor dump file, that
		/// are not handled by XML serializer.
		/// </summary>
		/// <param name="dataPairs">Data pairs that were saved as augmentation during serialization</param>
		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.ProcessAugmentedPersistedData(dataPairs, context);

			// When the object is not loaded, the normalisation below and the restore of the log
			// file are skipped. ConnectToDesignPointSolveSettingsChanges is also not called in
			// that case.
			if (!IsLoaded)
				return;

			// Ensure that the refinement type is not NONE for a response surface.
			if (RefinementType == enumResponseSurfaceRefinementType.eREFINEMENT_NONE)
			{
				RefinementType = enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL;
			}

			// Note value for the NumberRefinementPoints
			if ((PersistedVersion < 4) && FittingType == Utils.enumFittingType.eFITTING_SPARSE_GRID)
			{
				MaxNumberRefinementPointsSparseGrid = (int) AdaptedObject.get_Setting("ID_MaxNumRefinementPointsSparseGrid");
				NumberRefinementPoints = (int) AdaptedObject.get_Setting("ID_NumRefinementPoints");
			}

			// Retrieve the augmented data
			_logFile = String.Empty;
			object val;
			if (dataPairs.TryGetValue("LogFile", out val))
			{
				_logFile = (string) val;
			}

			ConnectToDesignPointSolveSettingsChanges();

		}

		/// <summary>
		/// Cleans up model artifacts from the last softened solution.
		/// </summary>
		/// <param name="context">The context for the operation.</param>
		public override void Clean(Melmedex.Core.Commands.IFullContext context)
		{
			// The min-max data is cleared before the base class cleans the model.
			CleanMinMax(context);
			base.Clean(context);
		}

		/// <summary>
		/// Sets up the tabular data. Three tables are handled by this data object :
		/// - "DesignPoints"  : the list of refinement points (contains 0 point if there is no refinement).
		/// - "ResponsePoints"  : the list of response points.
		/// - "VerificationPoints" : the list of verification points (contains 0 point if option is not activated).
		/// </summary>
		/// <param name="context"></param>
		public override void SetupTables(IFullContext context)
		{
			DataReference thisDataRef = GetDataReference();
			EvaluationContainer evaluations = Addin.GetEvaluationContainerObject(context, thisDataRef);

			// this is to ensure that everytime SetupTables is invoked, the previously saved PresentationSheetInfoes are erased.
			_mypresentationsheets.Clear();

			// parametric table for the refinement DPs
			DataReference refinementsRef = Addin.GetParametricTable(context, thisDataRef, "DesignPoints", evaluations);
			if (refinementsRef == null)
			{
				refinementsRef = CreateParametricTableCommand.InvokeAndWait(context, thisDataRef, "DesignPoints");
			}
			var refinementsTable = context.Project.TryBind<ParametricTableDataObject>(refinementsRef);
			refinementsTable.DisplayText = Message.Format("Refinement Points");
			// Refinement rows may be edited only for manual refinement or genetic aggregation.
			// Otherwise the table is read-only, with no add or remove.
			if (RefinementType == enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL
				|| FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
			{
				refinementsTable.IsReadOnly = false;
				refinementsTable.AllowAddNewRow = true;
				refinementsTable.AllowAddNewRowLabel = Message.Format("New Refinement Point");
				refinementsTable.AllowRemoveRow = true;
			}
			else
			{
				refinementsTable.IsReadOnly = true;
				refinementsTable.AllowAddNewRow = false;
				refinementsTable.AllowAddNewRowLabel = String.Empty;
				refinementsTable.AllowRemoveRow = false;
			}
			refinementsTable.AllowPromoteRow = true;
			refinementsTable.HasUpdateOrder = true;
			//Add parametric table sheet info for GridData UI object
			AddSheet(refinementsTable);
			CreateParametricVariablesForParametricTable(context, refinementsRef, false, true);
			refinementsTable.TriggerRefreshPropertyValues();
			_mypresentationsheets.Add(refinementsTable);

			// Parametric table for exposed response DPs
			DataReference responsePointsRef = Addin.GetParametricTable(context, thisDataRef, "ResponsePoints", evaluations);
			if (responsePointsRef == null)
			{
				responsePointsRef = CreateParametricTableCommand.InvokeAndWait(context, thisDataRef, "ResponsePoints");
			}
			var responsePointsTable = context.Project.TryBind<ParametricTableDataObject>(responsePointsRef);
			responsePointsTable.DisplayText = Message.Format("Response Points");
			responsePointsTable.IsReadOnly = false;
			responsePointsTable.AllowAddNewRow = true;
			responsePointsTable.AllowAddNewRowLabel = Message.Format("New Response Point");
			responsePointsTable.AllowPromoteRow = true;
			responsePointsTable.AllowRemoveRow = true;
			responsePointsTable.HasUpdateOrder = false;
			//Add parametric table sheet info for GridData UI object.
			AddSheet(responsePointsTable);
			CreateParametricVariablesForParametricTable(context, responsePointsRef, true, false);
			responsePointsTable.TriggerRefreshPropertyValues();
			// The response points sheet is wrapped, so that the data grid and the chart share one
			// sheet. GetVariableInfoIter and GetPrimaryVariableInfo unwrap it again.
			PresentationSheetInfo presentationSheetInfo = new PresentationSheetInfo(this, responsePointsTable); //Reset the sheetinfo to share by data grid and chart.
			_mypresentationsheets.Add(presentationSheetInfo);

			// Parametric table for the verification DPs
			DataReference verificationPointsRef = Addin.GetParametricTable(context, thisDataRef, "VerificationPoints", evaluations);
			if (verificationPointsRef == null)
			{
				verificationPointsRef = CreateParametricTableCommand.InvokeAndWait(context, thisDataRef, "VerificationPoints");
			}
			var verificationPointsTable = context.Project.TryBind<ParametricTableDataObject>(verificationPointsRef);
			verificationPointsTable.DisplayText = Message.Format("Verification Points");
			verificationPointsTable.IsReadOnly = false;
			verificationPointsTable.AllowAddNewRow = true;
			verificationPointsTable.AllowAddNewRowLabel = Message.Format("New Verification Point");
			verificationPointsTable.AllowPromoteRow = true;
			verificationPointsTable.AllowRemoveRow = true;
			verificationPointsTable.HasUpdateOrder = true;
			//Add parametric table sheet info for GridData UI object
			AddSheet(verificationPointsTable);
			CreateParametricVariablesForParametricTable(context, verificationPointsRef, false, true);
			verificationPointsTable.TriggerRefreshPropertyValues();
			_mypresentationsheets.Add(verificationPointsTable);

			// Setup the minimum-maximum data table
			DataReference minMaxSearchRef = Queries.GetMinMaxSearchQuery.InvokeAndWait(context, thisDataRef);
			var minMaxSearchComp = context.Project.TryBind<MinMaxSearchDataObject>(minMaxSearchRef);
			minMaxSearchComp.SetupTables(context);

			// Setup the goodness of fit tables
			var goodnesses = new List<GoodnessOfFitDataObject>();
			// The goodness-of-fit objects are copied out under the lock, and each one's
			// SetupTables runs after the lock is released.
			using (evaluations.LockForWrites(context))
				goodnesses.AddRange(evaluations.GetDataObjectsByType<GoodnessOfFitDataObject>());
			foreach (var gof in goodnesses)
			{
				gof.SetupTables(context);
			}
		}

		/// <summary>
		/// Gets the variable info of the primary variable based upon the passed IVariableSheet
		/// </summary>
		/// <param name="sheet">The ISheetInfo interface</param>
		/// <returns>
		/// The IVariableInfo interface 
		/// </returns>
		public override IVariableInfo GetPrimaryVariableInfo(ISheetInfo sheet)
		{
			var presentationSheetInfo = sheet as PresentationSheetInfo;

			if (presentationSheetInfo != null)
				return base.GetPrimaryVariableInfo(presentationSheetInfo.WrappedSheetInfo);

			return base.GetPrimaryVariableInfo(sheet);
		}

		/// <summary>
		/// Gets the enumerator of the variable info based upon the passed IVariableSheet
		/// </summary>
		/// <param name="sheet">The ISheetInfo interface</param>
		/// <returns>
		/// The task enumerator 
		/// </returns>
		public override IVariableInfoIter GetVariableInfoIter(ISheetInfo sheet)
		{
			var presentationSheetInfo = sheet as PresentationSheetInfo;

			if (presentationSheetInfo != null)
				return (new VariableInfoIter(presentationSheetInfo.Variables.GetEnumerator()));

			return base.GetVariableInfoIter(sheet);
		}

		/// <summary>
		/// Clears the tabular data that is used by Tabular data UI object .
		/// </summary>
		public override void ClearTabularData()
		{
			base.ClearTabularData();
			// Get presentationSheetInfo should always get the last one of the same type. Clears last one to ensure all data are cleared.
			_mypresentationsheets.Clear();
		}

		/// <summary>
		/// Add Response Surface update output data.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="dataAccumulator"></param>
		internal override void AddUpdateData(IQueryContext context, DesignXplorer.Commands.Apip.DataAccumulator dataAccumulator)
		{
			base.AddUpdateData(context, dataAccumulator);
			string path = DesignXplorer.Commands.Apip.DataKeys.BuildDesignXplorerKey("Update", dataAccumulator.UpdateCounter.ToString());
			if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT &&
				_dxContext.ParameterRefinementDataCache.HasOutputParameterToRefine(Container))
			{
				dataAccumulator.AddData(DesignXplorer.Commands.Apip.DataKeys.BuildKey(path, "EnableAutoRefinement"), true, true);
			}

			if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT && SolveStatus == DesignXplorer.MetaModelManager.enumMMSolveStatus.eSOLVEUPTODATE && !Edited)
			{
				// Get the percentages of convergence for all outputs
				var outputReferences = DesignXplorer.Commands.Addin.GetOutputsFromContainerNoLock(context, Container.ContainerReference);
				foreach (DataReference outputReference in outputReferences)
				{
					// The output has to be casted as an OutputParameterDataObject to have access to all needed fields.
					var outputParameter = context.Project.Bind<OutputParameterDataObject>(outputReference);
					if ((outputParameter != null) &&
						(outputParameter.IsDerived == false))
					{
						double predictedError = outputParameter.MaximumPredictedError;
						// Get the output lower and upper bound
						double lowerBound = outputParameter.GetLowerBound(true);
						double upperBound = outputParameter.GetUpperBound(true);
						if (upperBound == lowerBound)
							continue;
						// The error is normalized with respect to the output range.
						double percentageError = predictedError / (upperBound - lowerBound);
						// Rounding
						int percentageErrorRounded = (int)Math.Round(percentageError * 100.0);
						string errorPercentagePath = DesignXplorer.Commands.Apip.DataKeys.BuildKeyForModifiedFibonacciSequence(
							DesignXplorer.Commands.Apip.DataKeys.BuildKey(path, DesignXplorer.Commands.Apip.DataKeys.GARSPredictedErrorPercentage), percentageErrorRounded);

						// Store the increment of the percentage of convergence in a stat accumulator. The stats fibonacci have to be used
						// in the sense that they agglomerate similar values with respect to a given user scale (Scales : 0 - 20%, 20 - 40% etc).
						dataAccumulator.IncrementCounter(errorPercentagePath, 1);
					}
				}
			}
		}

		/// <summary>
		/// Internal method to avoid GetSheetsByTable query as this only returns View data.
		/// </summary>
		/// <param name="tableName">The table name</param>
		/// <returns>An enumerable of ISheetInfo</returns>
		public IEnumerable<ISheetInfo> GetPresentationSheets(string tableName)
		{
			// The table name is ignored, and every sheet kept by SetupTables is returned.
			return _mypresentationsheets;
		}

		/// <summary>
		/// Deletes the response points that became invalid and recreates a default one when none is left.
		/// </summary>
		protected override void PostRunOperations(IFullContext context)
		{
			EvaluationContainer evaluations = (EvaluationContainer)Addin.GetEvaluationContainerObject(context, GetDataReference());
			if (evaluations == null)
			{
				return;
			}

			// Remove response points previously created, all at once. No need to createResponsePoint if no response point existing.
			bool deleteResponsePoint = true;
			var responsePointRefs = new List<DataReference>();
			using (evaluations.LockForReads(context))
			{
				var resPts = evaluations.GetDataObjectsByType("ResponsePoint");
				foreach (ResponsePointDataObject resPt in resPts)
				{
					// Only points that the solver flagged as removed and whose references are
					// still alive are collected. Every other point counts as a survivor.
					if (resPt.AdaptedObject.IsRemoved && resPt.GetDataReference().IsAlive)
					{
						responsePointRefs.Add(resPt.GetDataReference());
					}
					else
					{
						deleteResponsePoint = false;
					}
				}
			}
			if (responsePointRefs.Count > 0)
			{
				DeleteResponsePointCommand.InvokeAndWait(context, GetDataReference(), responsePointRefs);

				DataReference respPtRef;
				if (deleteResponsePoint)
				{
					respPtRef = CreateResponsePointCommand.InvokeAndWait(context, GetDataReference(), null, null);

					// As CreateResponsePointCommand sets IsUpToDate to false, need to set
					// the component to be up-to-date so to avoid getting a solve design points.
					using (context.ContainerWriteLock(respPtRef.Container))
					{
						context.Project.SetProperty(respPtRef, "IsUpToDate", true);
					}

					// Need to add charts manually here
					var chartBuilder = new ChartBuilder(GetDataReference());
					chartBuilder.CreateCharts(context, respPtRef);
					context.EventManager.PublishAndWait(EventBuilder.BuildStandardMessageEvent(MessageType.Info,
						"PointDeleted",
						"ModelDataObject.PostRunOperations",
						Message.Format("The range or type of input parameter(s) have been modified. Response Points becoming invalid are removed."),
						this.Container.ContainerReference));
				}
			}
		}

		/// <summary>
		/// Have to determine plot availability because Response Chart is not supported.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		public override bool CanPlot(IQueryContext context, DesignXplorer.MetaModelManager.enumChartType type)
		{
			// ResponseChart is only supported for automated refinement
			if (type == DesignXplorer.MetaModelManager.enumChartType.eResponseChart)
			{
				// The response chart depends on automated refinement and does not use the base
				// availability rule.
				return IsAutomatedRefinement();
			}
			return base.CanPlot(context, type);
		}

		/// <summary>
		/// Checks whether refinement is auto.
		/// </summary>
		public bool IsAutomatedRefinement()
		{
			// Sparse grid always counts as automated. Kriging counts only with AUTO refinement,
			// and genetic aggregation only when some output is marked for refinement.
			if ((FittingType == Utils.enumFittingType.eFITTING_SPARSE_GRID) ||
				(FittingType == Utils.enumFittingType.eFITTING_KRIGING && RefinementType == enumResponseSurfaceRefinementType.eREFINEMENT_AUTO) ||
				(FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT && _dxContext.ParameterRefinementDataCache.HasOutputParameterToRefine(Container)))
				return true;
			else
				return false;
		}

		#region Property Editor content management

		///<summary>
		/// Raise when derived parameter is added
		///</summary>
		internal override void RefreshForAddedDerivedParameter(IFullContext context, AddedDerivedParameterDataChange deriveChange)
		{
			// call base
			base.RefreshForAddedDerivedParameter(context, deriveChange);

			// min max search was missing
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				// The MinMaxSearch object is deleted and then recreated under the write lock. The
				// new instance is not kept, so the constructor is expected to attach it to
				// Container.
				Container.DeleteAndDisposeDataObjectsByType("MinMaxSearch");
				var minMaxSearchComp = new MinMaxSearchDataObject("MinMaxSearch", Container);
			}

			// retrieve the values of the parameters.
			DataReference thisDataRef = GetDataReference();
			var evaluationContainer = Addin.GetEvaluationContainerObject(context, thisDataRef);
			evaluationContainer.Setup(context, thisDataRef);
			evaluationContainer.UpdateResultsByType(context, "ParametricTable", true);

			// post an event which requests that the model should be refreshed.
			context.EventManager.PublishAndWait(new DXModelUpdatedEvent(thisDataRef, "NewParameterSet"));
		}

		/// <summary>
		/// IDxComponent's Refresh Method that takes in a IDataChange argument
		/// </summary>
		/// <param name="context"> </param>
		/// <param name="change">The change</param>
		public override bool Refresh(IFullContext context, IDataChange change)
		{
			if (change is InputParameterPropertiesDataChange)
			{
				InputParameterDataObject inputParameter = ((InputParameterPropertiesDataChange) change).InputParameter;
				List<string> modifiedProps = new List<string>(((InputParameterPropertiesDataChange) change).ModifiedProperties);
				// A manufacturable-values change makes the min-max search stale. A change to the
				// level count or to the values list matters only while manufacturable values are
				// in use.
				if (modifiedProps.Contains("UseManufacturableValues") ||
					(inputParameter.UseManufacturableValues && (modifiedProps.Contains("NumberOfLevels") || modifiedProps.Contains("ManufacturableValues"))))
				{
					if ((bool)AdaptedObject.get_Setting("ID_MinMaxSearchEnabled"))
					{
						AdaptedObject.put_Setting("ID_MinMaxSearchEdited", true);
						SetMinMaxSearchState(context, UpdatableEntityState.OutOfDate);
					}
				}
			}

			if (change is AddedDerivedParameterDataChange)
			{
				RefreshForAddedDerivedParameter(context, (AddedDerivedParameterDataChange)change);
			}

			// call base after
			if (change is DeletedDerivedParameterDataChange)
			{
				RefreshForDeletedDerivedParameter(context, (DeletedDerivedParameterDataChange)change);
			}
			// The base Refresh always runs last, after the handlers for this type.
			return base.Refresh(context, change);
		}

		public override void RefreshState_ProcessUnmanagedDataChanges(IFullContext context)
		{
			DesignXplorer.Utils.enumDOEType doeType = ParentDOEType();

			int nContinuous = _dxContext.ParameterDataCache.EnabledContinuousCount +
				_dxContext.ParameterDataCache.EnabledUsabilityCount + _dxContext.ParameterDataCache.EnabledRandomVariableCount;
			int minDpsPerSurface;
			bool hasEditedDesignPoints;
			bool hasUnsolvedEditableDesignPoints;
			bool hasDOEWIthFixedInputParameter;
			bool hasOutOfDateMinMaxSearch;
			int numberUnSolvedDPs;
			int numberUnSolvedPrevDPs;
			int numberUnSolvedDOEDPs;
			int numberUnSolvedPrevDOEDPs;
			var dxContext = _dxContext.AdaptedObject;
			lock (Addin.Locker)
			{
				minDpsPerSurface = (int) AdaptedObject.get_Setting("ID_MinDPsPerSurface");
				hasUnsolvedEditableDesignPoints = (bool) AdaptedObject.get_Setting("ID_HAS_UNSOLVED_EDITABLE_DPS");
				hasEditedDesignPoints = (bool) AdaptedObject.get_Setting("ID_DPS_EDITED");
				dxContext.DesignSetManager.GetUnSolvedDesignPointsCount(AdaptedObject, (int) DesignXplorer.MetaModelManager.enumDesignSetType.eDesignsFromRefinements, true, out numberUnSolvedDPs, out numberUnSolvedPrevDPs);
				dxContext.DesignSetManager.GetUnSolvedDesignPointsCount(AdaptedObject, (int) DesignXplorer.MetaModelManager.enumDesignSetType.eDesignsFromDOE, true, out numberUnSolvedDOEDPs, out numberUnSolvedPrevDOEDPs);
				// This reads true only when the search is enabled and not up to date. A disabled
				// search is never reported as out of date.
				hasOutOfDateMinMaxSearch = ((bool) AdaptedObject.get_Setting("ID_MinMaxSearchEnabled")) &&
																			!((bool) AdaptedObject.get_Setting("ID_MinMaxSearchUpToDate"));
				hasDOEWIthFixedInputParameter = (bool) AdaptedObject.get_Setting("ID_HAS_DOE_WITH_FIXED_INPUT_PARAMETER");
			}
			// Check for the reason Cannot Run
			State.CheckCannotRunReasons(CannotRunReasons.RS_QRSNotEnoughSamples, FittingType, doeType, nContinuous, minDpsPerSurface);
			State.CheckCannotRunReasons(CannotRunReasons.RS_NotEnoughSamples, FittingType, doeType, nContinuous, minDpsPerSurface);
			State.CheckCannotRunReasons(CannotRunReasons.RS_DOEWithFixedInputParameter, doeType, hasDOEWIthFixedInputParameter);
			State.CheckCannotRunReasons(CannotRunReasons.RS_RefinementHasUnfilledEditableOutputs, hasUnsolvedEditableDesignPoints, RefinementType);

			State.Set(ModelStateDetails.HasEditedDesignPoints, hasEditedDesignPoints);
			State.Set(ModelStateDetails.HasUnsolvedDesignPoints, (numberUnSolvedDPs > 0));

			if (GenerateVerificationPoints)
			{
				int numberUnSolvedVPs = (int) AdaptedObject.get_Setting("ID_MinVPsPerSurface");
				// The verification shortfall is set only when verification points are requested.
				// Otherwise the flag is cleared explicitly, so a stale true cannot persist.
				State.Set(ModelStateDetails.DoesNotHaveEnoughVerificationPoints, (numberUnSolvedVPs < NumberVerificationPoints));
			}
			else
			{
				State.Set(ModelStateDetails.DoesNotHaveEnoughVerificationPoints, false);
			}

			State.Set(ModelStateDetails.HasOutOfDateMinMaxSearch, hasOutOfDateMinMaxSearch);

			base.RefreshState_ProcessUnmanagedDataChanges(context);
		}

		protected override void RefreshState_OnParameterDataCacheChanged(object sender, PropertiesChangedEventArgs e)
		{
			base.RefreshState_OnParameterDataCacheChanged(sender, e);

			var dataCache = sender as ParameterDataCache;
			if (dataCache != null)
			{
				var changedProperties = e.ChangedProperties;
				// The counts are rechecked only when one of the three counts that make up
				// nContinuous has changed.
				string eccPropName = PropertiesChangedEventArgs.GetPropertyName(() => dataCache.EnabledContinuousCount);
				string eucPropName = PropertiesChangedEventArgs.GetPropertyName(() => dataCache.EnabledUsabilityCount);
				string ercPropName = PropertiesChangedEventArgs.GetPropertyName(() => dataCache.EnabledRandomVariableCount);

				if (changedProperties.ContainsKey(eccPropName) || changedProperties.ContainsKey(eucPropName) || changedProperties.ContainsKey(ercPropName))
				{
					DesignXplorer.Utils.enumDOEType doeType = ParentDOEType();
					int minDpsPerSurface;
					bool hasDOEWIthFixedInputParameter;
					lock (Addin.Locker)
					{
						minDpsPerSurface = (int) AdaptedObject.get_Setting("ID_MinDPsPerSurface");
						hasDOEWIthFixedInputParameter = (bool) AdaptedObject.get_Setting("ID_HAS_DOE_WITH_FIXED_INPUT_PARAMETER");
					}
					int nContinuous = dataCache.EnabledContinuousCount + dataCache.EnabledUsabilityCount + dataCache.EnabledRandomVariableCount;
					State.CheckCannotRunReasons(CannotRunReasons.RS_QRSNotEnoughSamples, FittingType, doeType, nContinuous, minDpsPerSurface);
					State.CheckCannotRunReasons(CannotRunReasons.RS_NotEnoughSamples, FittingType, doeType, nContinuous, minDpsPerSurface);
					State.CheckCannotRunReasons(CannotRunReasons.RS_DOEWithFixedInputParameter, doeType, hasDOEWIthFixedInputParameter);
				}
			}
		}

		protected override void RefreshState_ProcessParentSolveStatusChanges(IFullContext context)
		{
			base.RefreshState_ProcessParentSolveStatusChanges(context);

			var parentDoe = this.Parent as DOEModelDataObject;
			// This recheck runs only when the parent is a DOE model.
			if (parentDoe != null)
			{
				DesignXplorer.Utils.enumDOEType doeType = ParentDOEType();

				int minDpsPerSurface;
				bool hasDOEWIthFixedInputParameter;
				lock (Addin.Locker)
				{
					minDpsPerSurface = (int) AdaptedObject.get_Setting("ID_MinDPsPerSurface");
					hasDOEWIthFixedInputParameter = (bool) AdaptedObject.get_Setting("ID_HAS_DOE_WITH_FIXED_INPUT_PARAMETER");
				}
				int nContinuous = _dxContext.ParameterDataCache.EnabledContinuousCount + _dxContext.ParameterDataCache.EnabledUsabilityCount + _dxContext.ParameterDataCache.EnabledRandomVariableCount;
				State.CheckCannotRunReasons(CannotRunReasons.RS_SparseGridRequiresDOESparseGrid, FittingType, doeType);
				State.CheckCannotRunReasons(CannotRunReasons.RS_QRSNotEnoughSamples, FittingType, doeType, nContinuous, minDpsPerSurface);
				State.CheckCannotRunReasons(CannotRunReasons.RS_NotEnoughSamples, FittingType, doeType, nContinuous, minDpsPerSurface);
				State.CheckCannotRunReasons(CannotRunReasons.RS_DOEWithFixedInputParameter, doeType, hasDOEWIthFixedInputParameter);
			}
		}

		public override void RefreshState_OnInsert()
		{
			base.RefreshState_OnInsert();

			DesignXplorer.Utils.enumDOEType doeType = ParentDOEType();

			int nContinuous = _dxContext.ParameterDataCache.EnabledContinuousCount + _dxContext.ParameterDataCache.EnabledUsabilityCount + _dxContext.ParameterDataCache.EnabledRandomVariableCount;
			int minDpsPerSurface;
			bool hasDOEWIthFixedInputParameter;
			lock (Addin.Locker)
			{
				minDpsPerSurface = (int) AdaptedObject.get_Setting("ID_MinDPsPerSurface");
				hasDOEWIthFixedInputParameter = (bool) AdaptedObject.get_Setting("ID_HAS_DOE_WITH_FIXED_INPUT_PARAMETER");
			}

			State.CheckCannotRunReasons(CannotRunReasons.RS_QRSNotEnoughSamples, FittingType, doeType, nContinuous, minDpsPerSurface);
			State.CheckCannotRunReasons(CannotRunReasons.RS_NotEnoughSamples, FittingType, doeType, nContinuous, minDpsPerSurface);
			State.CheckCannotRunReasons(CannotRunReasons.RS_DOEWithFixedInputParameter, doeType, hasDOEWIthFixedInputParameter);
			State.CheckCannotRunReasons(CannotRunReasons.HasUndefinedTolerance, FittingType, _dxContext.ParameterRefinementDataCache.HasUndefinedTolerance(Container));
		}

		/// <summary>
		/// Gets the version of this component.
		/// </summary>
		public override int Version
		{
			get
			{
				return 5;
			}
		}

		/// <summary>
		/// Should be invoked everytime the dx context notifies of property changes related to the ParameterDataCacheChanged event.
		/// </summary>
		/// <param name="sender">The pair object sent by the DXContext corresponding to a change applid to the parameters cache.</param>
		/// <param name="e">The properties changed in the parameters cache</param>
		protected override void RefreshState_OnParameterRefinementDataCacheChanged(object sender, PropertiesChangedEventArgs e)
		{
			// This calls the refinement cache handler of the base class. The sender here is a Pair.
			base.RefreshState_OnParameterRefinementDataCacheChanged(sender, e);

			var pair = sender as Pair<ParameterRefinementDataCache, DataObjectContainer>;
			// Refinement cache notifications are raised per container, so only the notification
			// for this model's own container is handled here.
			if (pair != null && pair.First != null && pair.Second == this.Container)
			{
				var dataCache = pair.First;

				// For genetic aggregation, the stored RefinementType is not used. The effective
				// type is derived from whether any output is marked for refinement, so that the
				// checks below judge what will actually run.
				var refinementType = RefinementType;
				if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
				{
					refinementType = _dxContext.ParameterRefinementDataCache.HasOutputParameterToRefine(Container)
					                 	? enumResponseSurfaceRefinementType.eREFINEMENT_AUTO : enumResponseSurfaceRefinementType.eREFINEMENT_MANUAL;
				}
				State.CheckCannotRunReasons(CannotRunReasons.RS_RefinementDoesNotSupportDiscrete, FittingType, refinementType, dataCache.HasDiscrete(Container));
				State.CheckCannotRunReasons(CannotRunReasons.RS_SparseGridDoesNotSupportDiscrete, FittingType, dataCache.HasDiscrete(Container));
				if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
				{
					State.CheckCannotRunReasons(CannotRunReasons.HasUndefinedTolerance, FittingType, dataCache.HasUndefinedTolerance(Container));
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns a formatted string of the Response Surface Type.
		/// </summary>
		/// <returns>The formatted string of the Response Surface Type</returns>
		public string GetHeaderForDisplay(IQueryContext context)
		{
			string responseSurfaceType = String.Empty;
			if (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
			{
				// Only genetic aggregation has a header. Every other fitting type returns an empty
				// string.
				responseSurfaceType = Message.Format("Genetic Aggregation");
			}
			return responseSurfaceType;
		}

		/// <summary>
		/// Gets the absolute pathname of the log file
		/// </summary>
		/// <param name="context"></param>
		/// <returns>The absolute pathname of the log file</returns>
		public string GetLogFileFullName(IQueryContext context)
		{
			return DesignXplorer.Commands.Addin.GetLogFileFullName(context, Container.ContainerReference);
		}

		public void DuplicateSettingRS(IFullContext context, DataContainerReference fromContainer)
		{
			Dictionary<string, ReadOnlyDictionary<string, object>> oldOutputParameters = new Dictionary<string, ReadOnlyDictionary<string,object>>();
			using (context.ContainerReadLock(fromContainer))
			{
				foreach (var oref in context.Project.GetDataReferencesByType(fromContainer, "OutputParameter"))
				{
					oldOutputParameters[oref.Name] = (context.Project.GetProperties(oref));
				}
			}
			var newOutputProperties = new Dictionary<string, object>(4);

			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				foreach (var oref in context.Project.GetDataReferencesByType(Container.ContainerReference, "OutputParameter"))
				{
					newOutputProperties.Clear();
					// The indexer throws when the source container has no output of the same name.
					// Both containers are expected to hold matching output names.
					var oldOutputProperties = oldOutputParameters[oref.Name];
					newOutputProperties["TransformationType"] = oldOutputProperties["TransformationType"];
					newOutputProperties["FTestFiltering"] = oldOutputProperties["FTestFiltering"];
					newOutputProperties["InheritFromModelSettings"] = oldOutputProperties["InheritFromModelSettings"];
					newOutputProperties["MaxPredictedRelativeError"] = oldOutputProperties["MaxPredictedRelativeError"];
					newOutputProperties["EnableAutoRefinement"] = oldOutputProperties["EnableAutoRefinement"];
					newOutputProperties["Tolerance"] = oldOutputProperties["Tolerance"];
					// A copy goes from old ASP object(fromComponent) to new ASP object(toComponent) here.
					context.Project.SetProperties(oref, newOutputProperties);
				}
			}

			// Note the min max search.
			ReadOnlyDictionary<string, object> oldMinMaxSearchSettings = null;
			using (context.ContainerReadLock(fromContainer))
			{
				// When several searches exist, the last one found is the source. When none exists,
				// null is passed to SetProperties below.
				foreach (var mref in context.Project.GetDataReferencesByType(fromContainer, "MinMaxSearch"))
				{
					oldMinMaxSearchSettings = (context.Project.GetProperties(mref));
				}
			}
			using (context.ContainerWriteLock(Container.ContainerReference))
			{
				// Copy it to the new component
				foreach (var mref in context.Project.GetDataReferencesByType(Container.ContainerReference, "MinMaxSearch"))
				{
					context.Project.SetProperties(mref, oldMinMaxSearchSettings);
				}
			}
		}

		/// <summary>
		/// Modifies the state of the min-max model. The new state is force-used even when the new state causes an
		/// unexpected behavior.
		/// </summary>
		/// <param name="context">The command context</param>
		/// <param name="newState">The new state to be applied</param>
		public void SetMinMaxSearchState(IFullContext context, UpdatableEntityState newState)
		{
			DataReference minMaxSearchRef = Queries.GetMinMaxSearchQuery.InvokeAndWait(context, GetDataReference());
			if ((minMaxSearchRef != null) && minMaxSearchRef.IsAlive)
			{
				var minMaxSearchComp = context.Project.TryBind<MinMaxSearchDataObject>(minMaxSearchRef);
				// The state is assigned directly, with no transition rules. A missing or dead
				// reference leaves it unchanged.
				if (minMaxSearchComp != null)
					minMaxSearchComp.State = newState;
			}
		}

		/// <summary>
		/// Determines whether the tolerance table is made editable in the property editor.
		/// </summary>
		/// <returns>True when the tolerance table is made editable.</returns>
		/// <remarks>The tolerance table is only created for the adaptive multi-point approximation.</remarks>
		public bool HasToleranceTable()
		{
			return (FittingType == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT);
		}

		/// <summary>
		/// Gets an enumerable of property names that are active at the current state of the component.
		/// </summary>
		/// <param name="data">Property values</param>
		/// <returns>An enumerable of property names</returns>
		protected override IEnumerable<string> GetActiveProperties(IDictionary<string, object> data)
		{
			return this.GetApplicableMembers(data);
		}

		internal override IEnumerable<string> GetApplicableMembers(IDictionary<string, object> data)
		{
			#region first set yours

			yield return "FittingType";

			// The members are yielded in display order. The first region holds this type's own
			// members, and the second region holds the shared refinement and verification members.
			if ((Utils.enumFittingType)data["FittingType"] == Utils.enumFittingType.eFITTING_KRIGING)
			{
				yield return "KernelVariationType";
			}
			else if ((Utils.enumFittingType)data["FittingType"] == Utils.enumFittingType.eFITTING_NEURAL_NETWORK)
			{
				yield return "NumberOfCells";
			}
			else if ((Utils.enumFittingType)data["FittingType"] == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
			{
				bool screeningMode = false;
				// When the screening feature is off, screening mode is treated as false, so the
				// seed and generations remain visible.
				if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.GARSScreeningMode").IsEnabled)
				{
					screeningMode = (bool)data["ScreeningMode"];
					yield return "ScreeningMode";
				}
				if (!screeningMode)
				{
					yield return "RandomGeneratorSeed";
					yield return "MaximumNumberOfGenerations";
				}
				yield return "DisplayLevel";
				var displayLevel = (DesignXplorer.MetaModelManager.enumLevelDisplayType)data["DisplayLevel"];
				if (displayLevel != DesignXplorer.MetaModelManager.enumLevelDisplayType.eLEVEL_DISPLAY_OFF)
				{
					string logFileName = (string)data["LogFile"];
					if (!String.IsNullOrEmpty(logFileName))
					{
						yield return "LogFile";
					}
				}
			}

			#endregion first set yours

			#region next go up the inheritance chain

			// Genetic aggregation hides RefinementType, because its refinement is derived from the
			// outputs to refine.
			if ((Utils.enumFittingType) data["FittingType"] != Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT)
			{
				yield return "RefinementType";
			}
			if ((Utils.enumFittingType) data["FittingType"] == Utils.enumFittingType.eFITTING_KRIGING)
			{
				if ((enumResponseSurfaceRefinementType) data["RefinementType"] == enumResponseSurfaceRefinementType.eREFINEMENT_AUTO)
				{
					yield return "MaxNumberRefinementPointsKriging";
					yield return "NumberRefinementPoints";
					yield return "MaxPredictedRelativeError";
					yield return "OutputVarCombinations";
					yield return "CrowdingDistSeparationPercentage";
					double predictedRelativeError = (double) data["PredictedRelativeError"];
					// A negative error means none has been computed yet. In that case the error
					// and Converged stay hidden.
					if (predictedRelativeError >= 0)
					{
						yield return "PredictedRelativeError";
						yield return "Converged";
					}
				}
			}
			else if ((Utils.enumFittingType)data["FittingType"] == Utils.enumFittingType.eFITTING_SPARSE_GRID)
			{
				yield return "MaximumRelativeErrorSparseGrid";
				yield return "MaximumDepth";
				yield return "MaxNumberRefinementPointsSparseGrid";
				yield return "NumberRefinementPoints";
				double currentRelativeError = (double) data["CurrentRelativeError"];
				if (currentRelativeError >= 0)
				{
					yield return "CurrentRelativeError";
					yield return "Converged";
				}
			}
			else if ((Utils.enumFittingType)data["FittingType"] == Utils.enumFittingType.eFITTING_ADAPTIVE_MULTI_POINT &&
				_dxContext.ParameterRefinementDataCache.HasOutputParameterToRefine(Container))
			{
				yield return "MaxNumberRefinementPointsGA";
				yield return "NumberRefinementPoints";
				yield return "RefinementCombinationType";
				yield return "CrowdingDistSeparationPercentageGA";
				if (Melmedex.Utilities.Features.Current.GetFeatureState("DesignXplorer.GARSMultiPointRefinement").IsEnabled)
				{
					yield return "MaximumNumberRefinementPointsPerIteration";
				}
				var refinementStatus = (DesignXplorer.MetaModelManager.enumGARefinementStatusType) data["ConvergenceState"];
				// ConvergenceState is hidden until the solver reports some status other than
				// unset.
				if (refinementStatus != DesignXplorer.MetaModelManager.enumGARefinementStatusType.eREFINEMENT_STATUS_UNSET)
				{
					yield return "ConvergenceState";
				}
			}
			yield return "GenerateVerificationPoints";
			if ((bool) data["GenerateVerificationPoints"])
			{
				yield return "NumberVerificationPoints";
			}

			#endregion next go up the inheritance chain
		}

		/// <summary>
		/// Returns the name of the log file when it has been written, an empty string otherwise.
		/// </summary>
		/// <returns>The name of the log file.</returns>
		private string GetLogFile()
		{
			// A path is returned only while the solver flags the log as edited. Otherwise an empty
			// string is returned, which also keeps LogFile out of the applicable members and out
			// of the persisted data.
			if (String.IsNullOrEmpty(_logFile))
				return string.Empty;

			// Even if the log file is not empty, make sure it is up to date.
			bool logFileEdited = (bool) AdaptedObject.get_Setting("ID_LogFileEdited");
			if (logFileEdited)
				return _logFile;
			else
				return string.Empty;
		}

		/// <summary>
		/// Returns the parent DOE type or DOE_NONE if there is no DOE parent.
		/// </summary>
		///
		/// <returns>The parent DOE type.</returns>
		private DesignXplorer.Utils.enumDOEType ParentDOEType()
		{
			// This defaults to eDOE_NONE when there is no parent or the parent is not a DOE model.
			var doeType = Utils.enumDOEType.eDOE_NONE;

			var parent = this.Parent as DOEModelDataObject;
			if (parent != null)
				doeType = (Utils.enumDOEType)parent.DOEType;

			return doeType;
		}

		/// <summary>
		/// Called when the internal container for this data object raises the EntityModified event.
		/// </summary>
		protected override void owningContainer_EntityModified(IDataContainer sender, TypeNamePair id,
																													 string[] propertyNames, string[] memberPaths,
																													 Dictionary<string, SpecUsage> propChangeUsages,
																													 Dictionary<string, SpecUsage> memberPathChangeUsages,
																													 bool isUnderlyingDataModified)
		{
			// If the modified object isn't one we're interested in, return.
			// If the affected property isn't one with an effect on results, return.
			if (id.Type == "OutputParameter"
				&& propertyNames.Any(name => name == "InheritFromModelSettings"
					|| name == "MaxPredictedRelativeError"
					|| name == "EnableAutoRefinement"
					|| name == "Tolerance"
					|| name == "TransformationType"
					|| name == "FTestFiltering"))
			{
				Edited = true;
				State.Set(ModelStateDetails.IsEdited);

				base.SignalPropertyChanges("Edited");
				this.SignalPropertyChangesForState_nolock();

				UpdateStateWithRespectToDesignPointSettings();
			}
			else if (id.Type == "MinMaxSearch")
			{
				// An edit limited to IsUpToDate does not mark the model as edited. Any other
				// MinMaxSearch property does.
				if (propertyNames.Any(name => name != "IsUpToDate"))
				{
					Edited = true;
					State.Set(ModelStateDetails.IsEdited);

					base.SignalPropertyChanges("Edited");
					this.SignalPropertyChangesForState_nolock();

					UpdateStateWithRespectToDesignPointSettings();
				}

				if (propertyNames.Contains("Enabled"))
				{
					bool enabled = (bool) sender.GetProperty(id, "Enabled");
					Melmedex.Core.Commands.IProtectedContext thiscontext = Melmedex.Core.Commands.CurrentContext.AsCommandContext;
					// FirstOrDefault may yield null, which then reaches TryBind. The state
					// assignments below dereference min_max_component without a check.
					DataReference ref_ms = thiscontext.Project.GetDataReferencesByType(this.Container.ContainerReference, "MinMaxSearch").FirstOrDefault( );
					MinMaxSearchDataObject min_max_component = thiscontext.Project.TryBind<MinMaxSearchDataObject>(ref_ms);
					if (enabled)
					{
						bool minMaxSearchEnabledOnModel = (bool) AdaptedObject.get_Setting("ID_MinMaxSearchEnabled");
						// Re-enabling the search restores UpToDate only when the solver data is
						// still current. Disabling the search leaves its state Unknown.
						if (minMaxSearchEnabledOnModel && MinMaxSearchDataAreUpToDate)
                        {
							min_max_component.State = UpdatableEntityState.UpToDate;
                        } else
                        {
							min_max_component.State = UpdatableEntityState.OutOfDate;
						}
                    }
                    else
                    {
						min_max_component.State = UpdatableEntityState.Unknown;
					}
				}
			}
		}

		private void CleanMinMax(IFullContext context)
		{
			DataReference minMaxSearchRef = Queries.GetMinMaxSearchQuery.InvokeAndWait(context, GetDataReference());
			if (minMaxSearchRef != null)
			{
				var minMaxData = context.Project.TryBind<IDXTabularData>(minMaxSearchRef);
				if (minMaxData != null)
				{
					minMaxData.ClearTabularData();
				}
				var minMaxComponent = context.Project.TryBind<MinMaxSearchDataObject>(minMaxSearchRef);
				// A disabled search keeps its state. Only an enabled one is marked out of date
				// after its table is cleared.
				if ( ( minMaxComponent != null ) && ( minMaxComponent.Enabled ) )
                {
					// Minmax search result is now out of date
					minMaxComponent.State = UpdatableEntityState.OutOfDate;
				}
			}
		}
	}
}
