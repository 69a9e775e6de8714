// Missing from the first commit: the licence capabilities a model needs, read as the Meshing add-in (054) reads them.
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Simulation.Core
{
	/// <summary>
	/// Helper methods for license validation.
	/// </summary>
	internal static class LicenseHelper
	{
		/// <summary>
		/// Returns each distinct non-empty validation code string once, in the order the components
		/// are listed; returns an empty list when the query yields nothing.
		/// </summary>
		internal static List<string> GetRequiredLicenseCapabilites(IFullContext context, DataContainerReference modelContainer)
		{
			var validationList = new List<string>();

			// The flag is never set, so the collection block below always runs.
			bool bLicenseCheckFailed = false;

			if (!bLicenseCheckFailed)
			{
				// Collect validation codes from all import actions/physics zones (templates)
				var dataReferenceCollection = GetComponentsForContainerQuery.InvokeAndWait(context, modelContainer, true);

				if (dataReferenceCollection != null)
				{
					foreach (var metaDataReference in dataReferenceCollection)
					{
						var dataReference = DataModelHelper.GetProperty<DataReference>(context, metaDataReference, "Template");
						var codes = DataModelHelper.GetProperty<string>(context, dataReference, "ValidationCodes");
						// Duplicates are compared as whole strings, so two templates that list the
						// same codes in a different order both get added.
						if (!string.IsNullOrEmpty(codes) && !validationList.Contains(codes))
						{
							validationList.Add(codes);
						}
					}
				}
			}
			return validationList;
		}

		/// <summary>The capabilities the model needs and those its setup needs, each once.</summary>
		internal static List<string> GetRequiredLicenseCapabilites(IFullContext context, DataContainerReference modelContainer, DataContainerReference setupContainer)
		{
			var validationList = GetRequiredLicenseCapabilites(context, modelContainer);
			if (setupContainer != null)
				foreach (string codes in GetRequiredLicenseCapabilites(context, setupContainer))
					if (!validationList.Contains(codes))
						validationList.Add(codes);
			return validationList;
		}

	}
}
