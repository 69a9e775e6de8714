using Melmedex.Addins.Infrastructure;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using System;

namespace Melmedex.AQWA.Core.Migration
{
	/// <summary>
	/// Persistence migration class: renames "Hydrodynamic Time Response" to "Hydrodynamic Response" in stored projects.
	/// </summary>
	internal class HydrodynamicResponseMigrator : MigrationHandlerBase
	{
		/// <summary>
		/// Creates the migration handler.
		/// </summary>
		/// <param name="name">name of migration</param>
		/// <param name="description">the description</param>
		/// <param name="scope">scope of migration activity</param>
		/// <param name="version">version of migration</param>
		/// <param name="fwversion">version of framework</param>
		public HydrodynamicResponseMigrator(string name, string description, PersistenceScope scope, Version version, Version fwversion) :
			base(name, description, scope)
		{
			base.TargetPersistableModelVersion = version;
			base.TargetFrameworkVersion = fwversion;
		}

		/// <summary>
		/// Rewrites the project reference list and the schematic system data that name the old analysis type.
		/// </summary>
		/// <param name="xmlStorage">storage object being visited</param>
		/// <param name="context">visitor context</param>
		/// <returns>whether the children of the storage object are visited</returns>
		public override bool Visit(IStorageObjectWriter xmlStorage, XmlStorageVisitorContext context)
		{
			// Both root levels are entered so the project and container nodes below are reached.
			if (xmlStorage.Name == "Storage" || xmlStorage.Name == "Containers")
				return true;

			if (xmlStorage.Name == "Project")
			{
				IStorageObjectReader project = xmlStorage;
				foreach (var child in project.Objects)
				{
					if (child.Name != "ReferenceCache")
						continue;

					foreach (var cachechild in child.Objects)
					{
						if (cachechild.Name != "ProjectReferenceList")
							continue;

						MethodResult<string> oldreference = cachechild.TryReadString("ReferenceList");
						if (!oldreference.Success)
							continue;

						string updatedreference = oldreference.ResultObject;
						// Replaced only when the list names the old schematic template, but the
						// replacement covers every occurrence of the old name in the list.
						if (oldreference.ResultObject.Contains("/Schematic/Template:Hydrodynamic Time Response"))
							updatedreference = oldreference.ResultObject.Replace("Hydrodynamic Time Response", "Hydrodynamic Response");

						// Readers that cannot write are left untouched, silently.
						if(cachechild is IStorageObjectWriter)
							(cachechild as IStorageObjectWriter).WriteString("ReferenceList", updatedreference);
					}
				}
			}

			// Container nodes always return false, so their children are not visited again after
			// the in-place edit.
			if (xmlStorage.Name == "Container")
			{
				// Only the schematic container holds system objects; other containers are returned
				// from unchanged.
				if (xmlStorage.SubName == "Schematic")
				{
					IStorageObjectReader cont = xmlStorage;
					foreach (var child in cont.Objects)
					{
						// Example: a child named "Object" with SubName "/Schematic/System:SYS" is
						// processed; other names or prefixes are skipped.
						if (child.Name != "Object" || !child.SubName.StartsWith("/Schematic/System:"))
							continue;

						MethodResult<string> data = child.TryReadString("member-data");
						if (!data.Success)
							continue;

						string updatedData = string.Empty;
						// Written back even when the old name is absent, leaving the data
						// unchanged.
						updatedData = data.ResultObject.Replace("Hydrodynamic Time Response", "Hydrodynamic Response");
						WriteData(child, updatedData);
					}
				}
				return false;
			}
			// No match for standard. Default processing
			return base.Visit(xmlStorage, context);
		}

		/// <summary>
		/// Writes the migrated member data back to the storage object.
		/// </summary>
		/// <param name="areader">storage object to write to</param>
		/// <param name="migratedSystemProperties">migrated member data</param>
		private void WriteData(IStorageObjectReader areader, string migratedSystemProperties)
		{
			// write migrated system properties.
			var awriter = areader as IStorageObjectWriter;
			if (awriter != null)
			{
				awriter.WriteString("member-data", migratedSystemProperties);
			}
		}
	}
}
