using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ExternalConnectionAddin
{
	#region EntityPropertyWithBlanksMigrationHandler
	/// <summary>
	/// This migration handler is used to rename entity properties
	/// This migration hanler assumes a one to one old name to new name property rename mapping
	/// This migration hanler is based on EntityPropertyRenameMigrationHandler but can rename
	/// persisted property names which include blanks. It should be sbuclassed for containers
	/// which have regular expression rendering of parameters
	/// For example:
	/// the leading and trialing blanks are form Name [        in     ]
	/// </summary>
	public class EntityPropertyWithBlanksMigrationHandler : MigrationHandlerBase
	{
		/// <summary>
		/// Each handler serves one set of container types and one entity type, both fixed by the
		/// subclass constructor.
		/// </summary>
		string _targetContainerType;
		string _entityType;
		Dictionary<string, string> _propertyRenameMap;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="name">Name of the migration handler</param>
		/// <param name="description">Description of the migration handler</param>
		/// <param name="scope">Scope of the migration handler</param>
		/// <param name="targetContainerType">Target container type that the migration handler is working on</param>
		/// <param name="entityType">Entity type that the migration hanlder is working on</param>
		public EntityPropertyWithBlanksMigrationHandler(string name,
			string description,
			PersistenceScope scope,
			string targetContainerType,
			string entityType)
			: base(name, description, scope)
		{
			_targetContainerType = targetContainerType;
			_entityType = entityType;
			_propertyRenameMap = new Dictionary<string, string>();
		}
		/// <summary>
		/// Adds a property name mapping from new name to old name
		/// </summary>
		/// <param name="oldPropertyName">Old property name</param>
		/// <param name="newPropertyName">New property name</param>
		public void AddPropertyToRename(string oldPropertyName, string newPropertyName)
		{
			if (string.IsNullOrEmpty(oldPropertyName))
			{
				throw new MigrationException(Message.Format("Old property name can not be null"));
			}
			if (string.IsNullOrEmpty(newPropertyName))
			{
				throw new MigrationException(Message.Format("New property name can not be null"));
			}
			// Each old name may be mapped only once; a second mapping throws instead of
			// overwriting.
			if (_propertyRenameMap.ContainsKey(oldPropertyName))
			{
				throw new MigrationException(
							Message.Format("The property name {0} has been set to be renamed to {1}", oldPropertyName, _propertyRenameMap[oldPropertyName]));
			}
			_propertyRenameMap[oldPropertyName] = newPropertyName;
		}

		/// <summary>
		/// The implementation of IStorageVisitor.Visit which is called for each storage as it is read.
		/// The method must be implemented by inheritors but should call the base to ensure that all
		/// other visitors are called.
		/// </summary>
		/// <param name="storage">The storage being visited.</param>
		/// <param name="context">The context of the applicable storage visitor.</param>
		/// <returns>Returns true to continue to visit child storages, or false to skip visiting children.</returns>
		public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
		{
			if (storage.Name == "Containers")
			{
				return true;
			}
			if (storage.Name == "Container")
			{
				// Get the container type
				MethodResult<string> mr = storage.TryReadString("container-type");
				if (mr.Success)
				{
					string containerType = mr.ResultObject;
					// This is a substring test, so the target type string may list several
					// container types.
					if (this._targetContainerType.Contains(containerType))
					{
						foreach (IStorageObjectWriter obj in storage.Objects)
						{
							if (obj.Name.Equals("Object"))
							{
								string objName = obj.ReadString("object-name");
								// entity type is hard coded in individual constructors
								if (objName.Contains(this._entityType))
								{
									XmlStorageObject xmlobj = obj as XmlStorageObject;
									if (this._propertyRenameMap.Count > 0)
									{
										DoRenameProperties(xmlobj);
									}
								} //end if
							}//end if
						}//end foreach
					}
				}
				// Returning false keeps the visitor out of containers it has already handled here,
				// whether or not they matched.
				return false;
			}
			return base.Visit(storage, context);
		}

		/// <summary>
		/// Performs the actual work to rename the entity properties
		/// </summary>
		/// <param name="storage">Metadata that contains the properties which need renaming</param>
		internal void DoRenameProperties(XmlStorageObject storage)
		{
			Dictionary<string, string> propertyChanges = new Dictionary<string, string>();
			MethodResult<string> mr = storage.TryReadString("member-data");
			if (mr.Success)
			{
				string content = storage.ReadString("member-data");

				foreach (KeyValuePair<string, string> kvp in this._propertyRenameMap)
				{
					if (content.Contains(kvp.Key))
					{
						// Blanks are stripped from the old name wherever it occurs in the data,
						// e.g. "Name [ in ]" becomes "Name[in]"; the new name in the map is only
						// reported, not written.
						content = removeBlanksForProperty(content, kvp.Key);
						storage.WriteString("member-data", content);
						propertyChanges[kvp.Key] = kvp.Value;
					}
				}
			}
			mr = storage.TryReadString("type-spec");
			if (mr.Success)
			{
				string content = mr.ResultObject;
				foreach (KeyValuePair<string, string> kvp in this._propertyRenameMap)
				{
					if (content.Contains(kvp.Key))
					{
						content = removeBlanksForProperty(content, kvp.Key);
						// The type spec is rewritten the same way, but not reported as a property
						// change.
						storage.WriteString("type-spec", content);
					}
				}
			}
			if (propertyChanges.Count > 0)
			{
				DataIdentifier id = DataIdentifier.Parse(storage.SubName);
				// Only member-data changes are signalled, so other handlers can follow the rename.
				this.MigrationManager.SignalPersistedEntityPropertiesRenamed(DataReference.CreateUnbound(id), propertyChanges);
			}

		}
		internal string removeBlanksForProperty(string contents, string propertyToReplace)
		{
			string fixedname = propertyToReplace.Replace(" ", "");
			return contents.Replace(propertyToReplace, fixedname);
		}
	}
	#endregion // EntityPropertyWithBlanksMigrationHandler


}
