using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ACT.WorkBench
{
	/// <summary>
	/// Handles Migration for OBRITEC namespace to ACT namespace
	/// </summary>
	internal class OBRITECToACTNamespaceMigrationHandler : MigrationHandlerBase
	{
		const string FullyQualifiedMigrationHandlerID = @"Melmedex.OBRITEC.Core.Addin:OBRITECToACTNamespaceMigrationHandler";

		private string _oldNamespace = @"Melmedex.OBRITEC.Core";
		private string _newNamespace = @"Melmedex.ACT.WorkBench";

		internal OBRITECToACTNamespaceMigrationHandler() : base(FullyQualifiedMigrationHandlerID, Melmedex.Core.Persistence.PersistenceScope.ProjectOptions)
		{
			this.TargetFrameworkVersion = new Version(17, 0, 191, 0);
			this.TargetPersistableModelVersion = new Version(3, 1);
		}

		public override bool Visit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
		{
			//this check to determine the points when OBRITEC Container is about to get migrated to ACT Container.
			// After this point the migration from OBRITEC namespace to ACT namespace happens
			if (obj.Name == "Addins")
			{
				// The addin list is stored as one string, so each entry is renamed here and the
				// whole string is rewritten afterwards.
				string printmsgs = obj.ReadString("addin-list");
				System.Collections.IList AddinList = ScriptSyntaxHelper.ConvertStringToList(printmsgs);
				foreach (string oldaddin in AddinList)
				{
					string newaddin = ConvertAddinAndContainerName(oldaddin);
					// Only entries that actually contain the old namespace are renamed, so
					// unchanged add-ins keep their sub-objects untouched.
					if(oldaddin != newaddin)
						obj.RenameSubObject("Addin", oldaddin, "Addin", newaddin);
				}
				// Replace acts on every occurrence, so all old-namespace entries in the stored
				// list change at once.
				printmsgs = ConvertAddinAndContainerName(printmsgs);
				obj.WriteString("addin-list", printmsgs);
				// Returning false stops the base visit for the Addins object after it has been
				// rewritten here.
				return false;
			}
			return base.Visit(obj, context);
		}

		internal string ConvertAddinAndContainerName(string originalName)
		{
			// A name without the old namespace comes back unchanged, for example "Other.Addin"
			// stays as it is.
			if (originalName.Contains(_oldNamespace))
			{
                        originalName = originalName.Replace(_oldNamespace, _newNamespace);
			}

			return originalName;
		}
	}
}
