using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melviren.FEModeler.RemoteItf;

namespace Melmedex.FEModeler.Core.DataModel
{
	/// <summary>
	/// A TypeSpecApplicabilityHandler for handling the member visibility of an input mesh part's TypeSpec.
	/// </summary>
	public class UserInputMeshObjectMemberApplicabilityHandler
	{
		/// <summary>
		/// Dynamically determine the visible members by Type Spec member name.
		/// </summary>
		/// <param name="typeSpec"></param>
		/// <param name="obj">The object or data reference to determine the visible members for.</param>
		/// <param name="data">A dictionary captuing the data the user has already entered in the dialog.</param>
		/// <param name="context"></param>
		/// <returns>An array of strings specifying the visible members.</returns>
		public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
		{
			List<string> visibleMembers = new List<string>();

			// File Reference
			visibleMembers.Add("FileReference");

			// File Format
			visibleMembers.Add("FileFormat");

			// Unit System (ACMO)
			visibleMembers.Add("UnitSystem");

			// Body Grouping (Generic Assemblies)
			ModelType modelType = (ModelType)data["FileFormat"];
			// Body grouping is shown only for the Abaqus, MechAPDL CDB and Nastran formats. The
			// "FileFormat" entry must be present in data or the indexer throws.
			if ((modelType == ModelType.Abaqus) || (modelType == ModelType.MechAPDLCDB) || (modelType == ModelType.Nastran))
				visibleMembers.Add("BodyGrouping");

			// IDHandling
			visibleMembers.Add("IDHandling");

			// Return the list of visible members.
			return visibleMembers.ToArray();
		}
	}

	/// <summary>
	/// Builds the link file path as the add-in directory of the entity's system, then
	/// "Connections", then fileName. It then registers the file, attaches it to the entity's
	/// container, and stores it in the dataType property.
	/// </summary>
	public static class FileReferenceCreator
	{
		/// <summary>
		/// Register a link file inside the WB database which will be added as a
		/// DataReference attached to the passed data container during the
		/// next project save.
		/// </summary>
		/// <param name="context">Context used to invoke the command.</param>
		/// <param name="fileTypeReference">The file type of the registered file.</param>
		/// <param name="entity">File is attached to this entity's container</param>
		/// <param name="dataType">Name of the entity property receiving the registered file.</param>
		/// <param name="fileName">Name of link file received from kernel -- without extension</param>
		internal static void Create(IFullContext context, DataReference fileTypeReference, DataReference entity, string dataType, string fileName)
		{
			string sDirectoryInProject = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, entity.Container);
			string path = context.Project.FileManager.GetActiveAddinDirectoryPath(sDirectoryInProject, Exposed.AddinName);
			path = System.IO.Path.Combine(path, "Connections");
			path = System.IO.Path.Combine(path, fileName);
			// The file is registered under this path; the path is not checked to exist here.
			DataReference linkFile = RegisterFileCommand.InvokeAndWait(context, path, null, fileTypeReference);
			AssociateFileWithContainerCommand.InvokeAndWait(context, linkFile, entity.Container);
			DataModelHelper.SetProperty(context, entity, dataType, linkFile);
		}
	}
}
