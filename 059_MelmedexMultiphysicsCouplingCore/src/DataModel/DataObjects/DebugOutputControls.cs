/*
 * Holds one debug level for each phase of a coupling run, covering startup, connection,
 * initialization, data transfers with their mesh and data sub-items, convergence checks and
 * shutdown, together with the static tables a user interface needs to show them.
 * VisibleProperties, PropertyLabels and PropertyGroups are all keyed by the exact field names, so
 * renaming a field means updating all three. The seven data-transfer fields are grouped under
 * "DataTransfers" and the rest have an empty group. GlobalLevel defaults to None and every other
 * field defaults to Default, which the label tables show as "Use Global Level" or, for
 * data-transfer items, "Use Data Transfers Level".
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Units;
using Melmedex.MultiphysicsCoupling.Core.Rules;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using System.Collections.Generic;
namespace Melmedex.MultiphysicsCoupling.Core.DataModel.DataObjects
{
	/// <summary />
	[DataEntity("DebugOutputControls", Exposure = ExposureLevel.None, Usage = SpecUsage.Hidden)]
	public class DebugOutputControls : DataObject
	{
		#region Data Fields

		/// <summary />
		[Spec(Default = DebugLevel.None)]
		public DebugLevel GlobalLevel;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel Startup;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel ParticipantConnection;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel AnalysisInitialization;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel SolutionInitialization;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel DataTransfersLevel;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel SourceMeshCoordinates;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel SourceMeshTopology;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel SourceData;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel TargetMeshCoordinates;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel TargetMeshTopology;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel TargetData;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel ConvergenceChecks;

		/// <summary />
		[Spec(Default = DebugLevel.Default)]
		public DebugLevel Shutdown;
		#endregion

		#region Constructors and Finalizers
		/// <summary />
		public DebugOutputControls(string name, DataObjectContainer container)
			: base(name, container)
		{

		}

		#endregion

		#region DataEntity Method Overrides

		/// <summary />
		protected override void HandlePropertyChanges(ReadOnlyDictionary<string, object> propertyChanges)
		{
			// Edits do not validate this entity itself; they revalidate the first
			// AnalysisSettingsEntity that ListOperations.First takes from the analysis settings
			// objects in the same container, so debug level changes are rechecked together with
			// the analysis settings.
			AnalysisSettingsEntity analysisSettings = ListOperations.First(Container.GetDataObjectsByType<AnalysisSettingsEntity>());
			// The same validation call follows edits in ExpertSettingsEntity and in the data
			// transfer entities.
			SCRulesManager.GetInstance().Validate(analysisSettings.GetDataReference());
		}
		#endregion

		#region Translatable Strings
		/// <summary />
		public static readonly List<string> VisibleProperties = new List<string>
		{
			"GlobalLevel",
			"Startup",
			"ParticipantConnection",
			"AnalysisInitialization",
			"SolutionInitialization",
			"DataTransfersLevel",
			"SourceMeshCoordinates",
			"SourceMeshTopology",
			"SourceData",
			"TargetMeshCoordinates",
			"TargetMeshTopology",
			"TargetData",
			"ConvergenceChecks",
			"Shutdown"
		};

		/// <summary />
		public static readonly Dictionary<string, string> PropertyLabels = new Dictionary<string, string>
		{
			{ "GlobalLevel", Message.Format("Global Level") },
			{ "Startup", Message.Format("Startup") },
			{ "ParticipantConnection", Message.Format("Participant Connection") },
			{ "AnalysisInitialization", Message.Format("Analysis Initialization") },
			{ "SolutionInitialization", Message.Format("Solution Initialization") },
			{ "DataTransfersLevel", Message.Format("Data Transfers Level") },
			{ "SourceMeshCoordinates", Message.Format("Source Mesh Coordinates") },
			{ "SourceMeshTopology", Message.Format("Source Mesh Topology") },
			{ "SourceData", Message.Format("Source Data") },
			{ "TargetMeshCoordinates", Message.Format("Target Mesh Coordinates") },
			{ "TargetMeshTopology", Message.Format("Target Mesh Topology") },
			{ "TargetData", Message.Format("Target Data") },
			{ "ConvergenceChecks", Message.Format("Convergence Checks") },
			{ "Shutdown", Message.Format("Shutdown") },
		};

		/// <summary />
		public static readonly Dictionary<string, string> PropertyGroups = new Dictionary<string, string>
		{
			{ "GlobalLevel", string.Empty },
			{ "Startup", string.Empty },
			{ "ParticipantConnection", string.Empty },
			{ "AnalysisInitialization", string.Empty },
			{ "SolutionInitialization", string.Empty },
			{ "DataTransfersLevel", Message.Format("DataTransfers") },
			{ "SourceMeshCoordinates", Message.Format("DataTransfers") },
			{ "SourceMeshTopology", Message.Format("DataTransfers") },
			{ "SourceData", Message.Format("DataTransfers") },
			{ "TargetMeshCoordinates", Message.Format("DataTransfers") },
			{ "TargetMeshTopology", Message.Format("DataTransfers") },
			{ "TargetData", Message.Format("DataTransfers") },
			{ "ConvergenceChecks", string.Empty },
			{ "Shutdown", string.Empty },
		};

		/// <summary />
		public static readonly Dictionary<DebugLevel, string> DebugLevelStrings = new Dictionary<DebugLevel, string>
		{
			{ DebugLevel.Default, Message.Format("Use Global Level") },
			{ DebugLevel.None, Message.Format("None") },
			{ DebugLevel.Level1, Message.Format("Level 1") },
			{ DebugLevel.Level2, Message.Format("Level 2") },
			{ DebugLevel.Level3, Message.Format("Level 3") },
			{ DebugLevel.Level4, Message.Format("Level 4") },
			{ DebugLevel.Level5, Message.Format("All Levels") }
		};

		/// <summary />
		public static readonly Dictionary<DebugLevel, string> DataTransferDebugLevelStrings = new Dictionary<DebugLevel, string>
		{
			{ DebugLevel.Default, Message.Format("Use Data Transfers Level") },
			{ DebugLevel.None, Message.Format("None") },
			{ DebugLevel.Level1, Message.Format("Level 1") },
			{ DebugLevel.Level2, Message.Format("Level 2") },
			{ DebugLevel.Level3, Message.Format("Level 3") },
			{ DebugLevel.Level4, Message.Format("Level 4") },
			{ DebugLevel.Level5, Message.Format("All Levels") }
		};
		#endregion
	}
}
