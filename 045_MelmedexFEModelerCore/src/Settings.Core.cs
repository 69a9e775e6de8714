/*
 * Holds the string constants shared by the FE modeler core: data entity names, the add-in name,
 * file type names with display descriptions, icon names, and a few internal values. Every class
 * here carries only constants or static fields, so none of these values is reassigned at run time.
 */
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.FEModeler.Core
{
	/// <summary>
	/// Registered data entity names. UpstreamConnectionsObject and UpstreamInputMeshObject take
	/// theirs from here in their DataEntity attributes, while UserInputMeshObject repeats the
	/// FEMUserInputMesh literal.
	/// </summary>
	public class DataEntityInternal
	{
		public const string InputMeshObject = "FEMInputMesh";
		public const string UserInputMeshObject = "FEMUserInputMesh";
		public const string UpstreamInputMeshObject = "FEMUpstreamInputMesh";
		public const string InternalModelObject = "FEMInternalModel";
		public const string DownstreamConnectionsObject = "FEMDownstreamConnections";
		public const string UpstreamConnectionsObject = "FEMUpstreamConnections";
		public const string EditorConnectionObject = "FEMEditorConnection";
		public const string ParameterHandlerObject = "FEMParameterHandler";
	}

	public class Exposed
	{
		/// <summary>
		/// Used as the add-in name when FileReferenceCreator builds the add-in directory path for
		/// connection files.
		/// </summary>
		public const string AddinName = "FEModeler";
	}

	/// <summary>
	/// File type names grouped into internal, input and results types; FileTypeDescription repeats
	/// the same class and member names with display text.
	/// </summary>
	public class FileTypeNames
	{
		public FileTypeNames() { }

		public class Internal
		{
			public const string FEModeler = "FEModelerFileType";
			public const string ParaMesh = "ParaMeshFileType";
		}

		public class Input
		{
			public const string Cfx = "CFXInput";

			public const string Stl = "STLInput";

			public const string Icem = "ICEMInput";

			public const string Fluent = "FluentInput";

			public const string Abaqus = "ABAQUSInput";

			public const string Nastran = "NASTRANBulkData";

			public const string MechAPDL = "MechAPDLCDB";

			public const string Cmdb = "CMDBInput";

			public const string Acmo = "ACMOInput";

			/// <summary>
			/// This is the same string as the entity type that UpstreamConnectionsObject renames to
			/// MechanicalSetup when loading data older than version 6.
			/// </summary>
			public const string Simulation = "SimulationSetupData";
		}

		public class Results
		{
			public const string MechAPDL = "MechAPDLRST";
			public const string Nastran = "NASTRANResults";
			public const string Abaqus = "ABAQUSResults";
			public const string Samcef = "SAMCEFResults";
		}
	}

	/// <summary>
	/// Display descriptions, one for each member of FileTypeNames under the same class and member
	/// name.
	/// </summary>
	public class FileTypeDescription
	{
		public FileTypeDescription() { }

		public class Internal
		{
			public const string FEModeler = "FEModeler Database";
			public const string ParaMesh = "Geometry Synthesis Database";
		}

		public class Input
		{
			public const string Cfx = "CFX Input";

			public const string Stl = "STL Input";

			public const string Icem = "ICEM Input";

			public const string Fluent = "Fluent Input";

			public const string Abaqus = "ABAQUS Input";

			public const string Nastran = "NASTRAN Bulk Data Input";

			public const string MechAPDL = "Mechanical APDL Input";

			public const string Cmdb = "Mesh Input";

			public const string Acmo = "ACMO Input";

			public const string Simulation = "Mechanical Input";
		}

		public class Results
		{
			public const string MechAPDL = "Mechanical APDL Results";
			public const string Nastran = "NASTRAN Results";
			public const string Abaqus = "ABAQUS Results";
			public const string Samcef = "SAMCEF Results";
		}
	}

	/// <summary>
	/// Icon base names, each paired with a WithExtension form that appends .png.
	/// UpstreamInputMeshObject returns Simulation, CMDB, ACMO or FEModeler from here as its icon.
	/// </summary>
	public class ImageNames
	{
		public const string FEModeler = "fe";
		public const string ParaMesh = "rsx";
		public const string FEModelerWithExtension = "fe.png";
		public const string ParaMeshWithExtension = "rsx.png";

		public const string Abaqus = "import_abaqus";
		public const string Fluent = "import_fluent";
		public const string MechAPDLCDB = "import_ansyscdwrite";
		public const string CFX = "import_cfx";
		public const string Icem = "import_icem";
		public const string Nastran = "import_nastran";
		public const string STL = "import_stl";
		public const string ACMO = "import_acmo";
		public const string Simulation = "import_ds";
		public const string CFXWithExtension = "import_cfx.png";
		public const string AbaqusWithExtension = "import_abaqus.png";
		public const string FluentWithExtension = "import_fluent.png";
		public const string MechAPDLCDBWithExtension = "import_ansyscdwrite.png";
		public const string IcemWithExtension = "import_icem.png";
		public const string NastranWithExtension = "import_nastran.png";
		public const string STLWithExtension = "import_stl.png";
		public const string ACMOWithExtension = "import_acmo.png";
		public const string SimulationWithExtension = "import_ds.png";

		// Nastran other
		public const string NastranResults = "import_acmo";
		/// <summary>
		/// Every results entry in this class reuses the ACMO image name, in both its base and .png
		/// forms.
		/// </summary>
		public const string NastranResultsWithExtension = "import_acmo.png";

		// MELMEDEX Res
		public const string MechAPDLResults = "import_acmo";
		public const string MechAPDLResultsWithExtension = "import_acmo.png";

		// Abaqus Fil
		public const string AbaqusResults = "import_acmo";
		public const string AbaqusResultsWithExtension = "import_acmo.png";

		// Samcef Res
		public const string SamcefResults = "import_acmo";
		public const string SamcefResultsWithExtension = "import_acmo.png";
		public const string CMDB = "import_meshing";
		public const string CMDBWithExtension = "import_meshing.png";
	}

	public class Internal
	{
		public const string ModelCellString = "Model";

		public const string DefaultUnitSystem = "NMM_STANDARD";

		/// <summary>
		/// Created once when the class is first used, so every reader gets the same ContainerKey
		/// instance.
		/// </summary>
		public static readonly ContainerKey szMagicKey = new ContainerKey();
	}

	public class RecentFiles
	{
		public const string InputFileType = "FEModelerInputFileType";
	}

	public class TransferCells
	{
		public const string SetupData = "SetupData";
		public const string GeometryData = "GeometryData";
	}

	public class MigrationDefinitionsFor121
	{
		public const string FEMSetupOldType = "FEMSetupObject";
	}
}
