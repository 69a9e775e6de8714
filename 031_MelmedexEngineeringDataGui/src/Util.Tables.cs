// Missing from the first commit: members of the GUI's Util that its detail model calls, written from those calls.
// They hand on to the command assembly's and the core's helpers of the same name.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Gui.Models;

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

		/// <summary>The suppression column of a property data's row: whether it (or its property) is suppressed.</summary>
		internal static string DetermineEntitySuppressionStatus(IQueryContext context, Material.IMaterialPropertyData data, string propertyName)
		{
			return (data != null && data.DataReference != null && Commands.Util.IsEntitySuppressed(context, data.DataReference, true)).ToString();
		}

		/// <summary>Whether the qualifier is one of the table's own.</summary>
		internal static bool IsOwnedQualifier(Melviren.TabularData.IQualifier qualifier, IVariableTable data)
		{
			return data.QualifierColl != null && data.QualifierColl.GetByName(qualifier.Name) != null;
		}

		/// <summary>Whether the property's qualifiers are all shown (those still at their default too): the preference
		/// to reveal each table.</summary>
		internal static bool ExtractQualifiersVisibilityFlags(IVariableTable data)
		{
			return Melmedex.EngineeringData.Core.Preference.Instance.RevealIndividualTableData;
		}

		/// <summary>The "Derive from" cell of a table: the option it derives from.</summary>
		internal static Melmedex.UI.Views.TableCellInfo CreateNodeForDeriveFrom(IQueryContext context, Melmedex.EngineeringData.SelectionTag tag)
		{
			return new Melmedex.UI.Views.TableCellInfo(new Melmedex.Core.DataSpecs.StringSpec(), tag) { Tag = tag, Value = Models.QualifierTypeDefinitionMethodHelper.GetActiveTableName(tag.Qualifier) };
		}

		/// <summary>Whether a fitted curve is checked against its data before its rows are shown.</summary>
		internal static bool DataCurveRequiresValidationTest(Material.IMaterialPropertyData data)
		{
			return data != null && data.FitStatus == Models.FitStatus.Fitted;
		}

		/// <summary>Whether a qualifier chooses a response function.</summary>
		internal static bool IsResponseFunctionDependent(IList<Melviren.TabularData.IQualifier> qualifiers)
		{
			foreach (Melviren.TabularData.IQualifier qualifier in qualifiers)
				if (qualifier.Qualification != null && qualifier.Qualification.IndexOf("Response Function", System.StringComparison.OrdinalIgnoreCase) >= 0)
					return true;
			return false;
		}

		internal static string GetString(IList<string> values)
		{
			return string.Join(",", values);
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
