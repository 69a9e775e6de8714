// Stand-in of the host framework's tabular data table model (see README): the helpers its subclasses in the
// Engineering Data GUI (031) call, written from those calls.
using System.Collections.Generic;
using Melviren.TabularData;

namespace Melmedex.UI.Views
{
    public abstract partial class TabularDataTableModel
    {
        /// <summary>Whether the value is the tabular data's mark of a missing value.</summary>
        protected virtual bool IsUndefinedValue(double value)
        {
            return Melmedex.EngineeringData.Core.Util.IsUndefinedValue(value);
        }

        protected static class Utils
        {
            /// <summary>The qualifiers of a sheet (name, qualification), or null where it has none.</summary>
            public static Dictionary<string, string> GetQualifiersDictionary(ISheetInfo sheet)
            {
                return ToDictionary(sheet.QualifierList);
            }

            /// <summary>The qualifiers of a variable (name, qualification), or null where it has none.</summary>
            public static Dictionary<string, string> GetQualifiersDictionary(IVariableInfo variable)
            {
                return ToDictionary(variable.QualifierList);
            }

            /// <summary>The name that tells the variable from the sheet's others: its name, with its qualifiers where
            /// another variable of the sheet has that name.</summary>
            public static string GetUniqueName(ITabularData data, ISheetInfo sheet, IVariableInfo variable)
            {
                int sameName = 0;
                IVariableInfoIter variables = data.GetVariableInfoIter(sheet);
                while (variables != null && variables.MoveNext())
                    if (variables.Current.Name == variable.Name)
                        sameName++;
                Dictionary<string, string> qualifiers = GetQualifiersDictionary(variable);
                if (sameName <= 1 || qualifiers == null || qualifiers.Count == 0)
                    return variable.Name;
                List<string> parts = new List<string>();
                foreach (KeyValuePair<string, string> qualifier in qualifiers)
                    parts.Add(qualifier.Key + "=" + qualifier.Value);
                return variable.Name + " [" + string.Join(", ", parts) + "]";
            }

            private static Dictionary<string, string> ToDictionary(IQualifierIter qualifiers)
            {
                if (qualifiers == null)
                    return null;
                var dictionary = new Dictionary<string, string>();
                qualifiers.Reset();
                while (qualifiers.MoveNext())
                    dictionary[qualifiers.Current.Name] = qualifiers.Current.Qualification;
                return dictionary;
            }
        }
    }
}
