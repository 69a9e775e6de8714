/*
 * Holds the fixed strings shared by the DesignModeler add-in: data-container and add-in directory
 * names, system-type abbreviations, parameter property names and key prefixes. All members are
 * static, so callers read them without creating an instance.
 */
namespace Melmedex.DesignModeler.Core.Commands
{
	/// <summary>
	/// Helper for all DesignModeler String constants.
	/// </summary>
	/// <exclude/>
	public class DesignModelerStringConstants
	{
		/// <summary>
		/// Unlike the const members, this field and ModelerSystemTypeAbbr are mutable static
		/// fields, so any assignment changes the value for every reader in the process.
		/// </summary>
		public static string geometrySystemTypeAbbr = "Geom";
		public const string szMagicKey = "DesignModelerMagicKey";
		public const string szDataContainerName = "Melmedex.DesignModeler.Core.Addin:Geometry";
		public const string szParaContainerName = "Melmedex.DesignModeler.Core.Addin:ParamContainer";
		public const string szTransferDataName = "TransferData";
		/// <summary>
		/// Folder name that WriteTransferFile appends under a system's design-point directory
		/// before writing the transfer file.
		/// </summary>
		public const string szAddinDirectoryName = "DM";
		public const string geometryString = "Geometry";
		public const string componentSystemString = "Component Systems";
		public const string ModelerString = "Modeler";
		public static string ModelerSystemTypeAbbr = "Modl";
		public const string paramNameProperty = "ParameterName";
		public const string paramDescriptionProperty = "Description";
		public const string paramDisplayTextProperty = "DisplayText";
		public const string paramAccessProperty = "Access";
		public const string quantityNameProperty = "QuantityName";
		public const string paramValueProperty = "Value";
		public const string ParameterObjectEntity = "DesignModelerParameter";
		public const string teamCenterKeyPrefix = "%";
		public const string osdmKeyPrefix = "OSDM:";
		public const string intralinkKey = "||";
		public const string intralinkKey2 = "wtws:";
		public const string intralinkKey3 = "wtpub:";
		public const string intralinkKey4 = "ilcs:";
		public const string intralinkKey5 = "ilws:";
		public const string intralinkKey6 = "wpp:";
		public const string repository = "/Repository";
	}
}
