// Stand-in of the host framework's tabular data table model (see README): the helpers its subclasses in the
// Engineering Data GUI (031) call, written from those calls.
using System.Collections.Generic;
using Melviren.TabularData;

namespace Melmedex.UI.Views
{
    public abstract partial class TabularDataTableModel
    {
        /// <summary>Whether the value is the tabular data's mark of a missing value.</summary>
        protected static bool IsUndefinedValue(double value)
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
