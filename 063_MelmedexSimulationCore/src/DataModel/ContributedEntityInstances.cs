using System.Collections.Generic;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;



using Melmedex.ACT.Interfaces.Common;
using Melmedex.Simulation.Core.DataModel;
using System.Runtime.Remoting.Contexts;
using Melmedex.Simulation.Core.Commands;
using System.IO;
using Melmedex.UI.Toolkit;
using System.Windows;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.DataModel
{
/// <summary>This enumeration represents Body Grouping Options for CDB Transfer</summary>
public enum BodyGroupingType
{
///<summary>Grouped by material.</summary>
	MaterialNumber, 
///<summary>Grouped by material and thickness.</summary>
	MaterialNumberAndThickness, 
///<summary>No grouping.</summary>
	NoGrouping, 
}

/// <summary>EntityProperties for general mesh data</summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static class GeneralMeshEntityProperties
{
	public const string TransferFile = "TransferFile";
	public const string UnitSystem = "UnitSystem";
}

#region ModelLevelDataObjectEntityProperties
/// <summary>EntityProperties for the ModelLevelDataObject type</summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static class ModelLevelDataObjectEntityProperties
{
	public const string Caption = "Caption";
	public const string File = "File";
	public const string MeshFile = "MeshFile";
	public const string EdaFile = "EdaFile";
	public const string AcpRenumberingInformation = "AcpRenumberingInformation";
	public const string ModelConversionAssociativityMap = "ModelConversionAssociativityMap";
	public const string ModelId = "ModelId";
	public const string PrototypeId = "PrototypeId";
	public const string PrototypeUnitSystem = "PrototypeUnitSystem";
	public const string ModelHash = "ModelHash";
	public const string GeometryHash = "GeometryHash";
	public const string IsResetNotRequired = "IsResetNotRequired";
	public const string AllowMeshing = "AllowMeshing";
	public const string TransferFiles = "TransferFiles";
	public const string UnconsumedUpstreamDataForModelAssembly = "UnconsumedUpstreamDataForModelAssembly";
}
#endregion

/// <summary>
/// EntityProperties for the LegacyDataBaseResumeData type.
/// </summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static class LegacyDataBaseResumeDataEntityProperties
{
	public const string NameDictionary = "NameDictionary";
	public const string createdMasterSystems = "createdMasterSystems";
	public const string createdSlaveSystems = "createdSlaveSystems";
	public const string processedContainers = "processedContainers";
}

public interface IUpdateFileReferenceDuringDesignPointChange
{ 
    void Update(IFullContext context);
}

/// <summary> Enumeration for the bits of Geometry that are attached to the Mechanical analysis. </summary>
public enum GeometryAttachType
{
    /// <summary> Three-dimensional geometry. </summary>
	ThreeDimensional, 
   /// <summary> Two-dimensional geometry. </summary>
	TwoDimensional, 
   /// <summary> The geometry type could not be determined. </summary>
	Unknown, 
}

/// <summary>EntityProperties for the geometry attach type data object</summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static class GeometryAttachTypeDataObjectEntityProperties
{
	public const string AttachType = "AttachType";
}

/// <summary>EntityProperties for container connections</summary>
[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public static class ContainerConnectionsEntityProperties
{
	public const string Connections = "Connections";
}

internal interface IFileReferenceHolder
{
    List<DataReference> GetFileReferences();

    bool ShouldDeleteFiles();
}
}
