// Missing from the first commit: members of the GUI's Util that its detail model calls, written from those calls.
// They hand on to the command assembly's and the core's helpers of the same name.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Gui
{
	public abstract partial class Util
	{
		/// <summary>The "Data Set Information" qualifier of a table (the core's reading of it).</summary>
		internal static class DataSetInformation
		{
			internal static string Name(Melviren.TabularData.IQualifier qualifier)
			{
				return Core.Util.DataSetInformation.Name(qualifier);
			}
		}

		/// <summary>Whether the event is a data event of an Engineering Data container.</summary>
		internal static bool IsStandardEventForEDContainer(Melmedex.Core.Events.IEvent eventInfo, out Melmedex.Core.Events.StandardDataEvent dataEvent, bool includeLibraries)
		{
			return Commands.Util.IsStandardEventForEDContainer(eventInfo, out dataEvent, includeLibraries);
		}

		/// <summary>The property that holds a property data (by its container and ID, or by its reference).</summary>
		internal static DataReference GetOwnerProperty(IQueryContext context, DataContainerReference container, uint propertyDataId)
		{
			return Commands.Util.GetOwnerProperty(context, container, propertyDataId);
		}

		internal static DataReference GetOwnerProperty(IQueryContext context, DataReference propertyData)
		{
			return Commands.Util.GetOwnerProperty(context, propertyData);
		}

		/// <summary>The sheet name of a table and its active qualifiers, as the tabular-data commands take them.</summary>
		internal static string GetSheetNameAndQualifiers(IQueryContext context, IVariableTable table, DataReference ownerProperty,
			out Dictionary<string, string> qualifiers)
		{
			return Commands.Util.GetSheetNameAndQualifiers(context, table, ownerProperty, out qualifiers);
		}

		/// <summary>A name without the number its append format adds.</summary>
		internal static string GetTrimmedString(string input, string appendFormat, out string digit)
		{
			return Melmedex.EngineeringData.Core.Util.GetTrimmedString(input, appendFormat, out digit);
		}

		/// <summary>Whether the table is shown as tabular data only (no chart of its own).</summary>
		internal static bool ShowAsTabularDataOnly(IVariableTable varTable)
		{
			return Melmedex.EngineeringData.Core.Util.ShowAsTabularDataOnly(varTable);
		}
	}

	/// <summary>The GUI's Util helpers its operations call on a view.</summary>
	internal static class UtilViewExtensions
	{
		internal static DataContainerReference GetSelectedEDContainer(this Melmedex.UI.Views.View view)
		{
			return Util.GetSelectedEDContainer(view);
		}

		/// <summary>Whether a parameter exposes one of the table's variables.</summary>
		internal static bool GetPropertyIsParameterized(this Melmedex.EngineeringData.Material.IMaterialPropertyData data)
		{
			foreach (IDataVariable variable in data.Variables)
				if (Util.IsParameterized(CurrentContext.AsQueryContext, variable))
					return true;
			return false;
		}
	}
}
