using System.CodeDom.Compiler;


//
// WARNING: This code was generated.
//          It will be overwritten the next time this file is generated.
//          To change, edit the metadata and regenerate.
//

namespace Melmedex.FEModeler.Core.DataModel
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class SetupObjectEntityProperties
	{
		public const string FEModelerFile = "FEModelerFile";
		public const string MELMEDEXInputFile = "MELMEDEXInputFile";
		public const string ParasolidFile = "ParasolidFile";
		public const string FiniteElementModelMaterials = "FiniteElementModelMaterials";

	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class GeometryObjectEntityProperties
	{
		public const string ACMOFile = "ACMOFile";
		public const string FacetedGeometry = "FacetedGeometry";
		public const string CompositeSections = "CompositeSections";
		public const string EngineeringData = "EngineeringData";

	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ParameterHandlerObjectEntityProperties
	{
		public const string Parameter = "Parameter";
		public const string Entity = "Entity";
		public const string CurrentStoredValue = "CurrentStoredValue";
		public const string Parameters = "Parameters";

	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class MeshObjectEntityProperties
	{
		public const string ACMOFile = "ACMOFile";

	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class UpstreamInputMeshObjectEntityProperties
	{
		public const string ConnectionKey = "ConnectionKey";

	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class EditorConnectionEntityProperties
	{
		public const string ModelHash = "ModelHash";

	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class ModelObjectEntityProperties
	{
		public const string InputMeshes = "InputMeshes";
		public const string FEMFilePath = "FEMFilePath";
		public const string FEMFile = "FEMFile";
		public const string RSXFilePath = "RSXFilePath";
		public const string RSXFile = "RSXFile";
		public const string FEMHash = "FEMHash";
		public const string AvailableGeometries = "AvailableGeometries";
		public const string UnitSystem = "UnitSystem";
		public const string UsedUnitSystem = "UsedUnitSystem";
		public const string CompositeDataFiles = "CompositeDataFiles";
		public const string EngineeringDataFiles = "EngineeringDataFiles";

	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class InputMeshObjectEntityProperties
	{
		public const string FilePath = "FilePath";
		public const string FileReference = "FileReference";
		public const string UnitSystem = "UnitSystem";
		public const string UsedUnitSystem = "UsedUnitSystem";
		public const string UsedBodyGrouping = "UsedBodyGrouping";
		public const string UsedIDHandling = "UsedIDHandling";
		public const string DeleteFileWhenRemoved = "DeleteFileWhenRemoved";

	}

	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public static class InternalModelObjectEntityProperties
	{
		public const string EditRequired = "EditRequired";
		public const string IncompatibleWithDPs = "IncompatibleWithDPs";
		public const string NeedsUpdate = "NeedsUpdate";
		public const string UserFileImported = "UserFileImported";

	}

} // end namespace Melmedex.FEModeler.Core.DataModel
