using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melviren.ComponentSystem;

namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Basic implementation of builtin classes for field variable data.
    /// </summary>
    public static class FieldVariableHelper
    {
        /// <summary>
        /// The value marking program controlled data.
        /// </summary>
        private const double DefaultDataValue = 7.888609052210118e-31;

        /// <summary>
        /// The text shown for program controlled data.
        /// </summary>
        private const string ProgramControlled = "Program Controlled";

        /// <summary>
        /// Converts data to a list of key-value pairs.
        /// </summary>
        /// <param name="data">The field variable data.</param>
        /// <returns>List of key value pairs.</returns>
        public static Dictionary<string, string> Qualifiers(IFieldVariableData data)
        {
            // Keys are fixed labels consumed elsewhere. Values are written with the invariant
            // culture, so "." is the decimal separator regardless of the user's locale.
            return new Dictionary<string, string>
            {
                { "Field Variable", Alias(data) },
                { "Field Units", data.Unit ?? string.Empty },
                { "Default Data", Util.DBL_Equal(data.Data, DefaultDataValue) ? ProgramControlled : data.Data.ToString(CultureInfo.InvariantCulture) },
                { "Lower Limit", Util.DBL_Equal(data.LowerLimit, DefaultDataValue) ? ProgramControlled : data.LowerLimit.ToString(CultureInfo.InvariantCulture) },
                { "Upper Limit", Util.DBL_Equal(data.UpperLimit, DefaultDataValue) ? ProgramControlled : data.UpperLimit.ToString(CultureInfo.InvariantCulture) }
            };
        }

        /// <summary>
        /// Converts data to an alias. Predefined field variables keep their name, all others get a prefix
        /// and have their whitespace removed.
        /// </summary>
        /// <param name="data">The field variable data.</param>
        /// <returns>An alias of the name.</returns>
        public static string Alias(IFieldVariableData data)
        {
            // Names in the predefined table pass through unchanged. Any other name gets the _FV
            // prefix and all whitespace removed, for example "Shear Angle" becomes
            // "_FVShearAngle". Two names that differ only in whitespace therefore share one alias.
            return MaterialVariableTypeName.DefinedFieldVariables.ContainsKey(data.VariableName)
                ? data.VariableName
                : "_FV" + Regex.Replace(data.VariableName, @"\s", string.Empty);
        }

        /// <summary>
        /// Converts data to a dictionary of custom data items. The dictionary contains values needed by the solver when using the
        /// field variable, i.e, the quantity type and if it is indepedent or not.
        /// </summary>
        /// <param name="data">The field variable data.</param>
        /// <returns>The dictionary.</returns>
        public static Dictionary<string, string> CustomData(IFieldVariableData data)
        {
            var result = new Dictionary<string, string>
            {
                { "Independent", "True" },
                { "Quantity Type", data.QuantityType }
            };

            return result;
        }

        /// <summary>
        /// Updates the data where in case the user has changed the data model it is returned to the <paramref name="propData"/>.
        /// </summary>
        /// <param name="propData">The property data where the original field variables are stored.</param>
        /// <param name="drMat">The Material Reference.</param>
        public static void SyncPropertyData(IVariableTable propData, Melmedex.Core.DataModel.DataReference drMat)
        {
            // The loop runs inside try so that the enumerator is disposed even if a sync throws.
            IEnumeratorCpp propEnum = propData.Variables.GetEnumerator();

            try
            {
                while (propEnum.MoveNext())
                {
                    IDataVariable baseVariable = (IDataVariable)propEnum.Current;
                    var variable = baseVariable as FieldVariableClass;
                    // Entries that are not field variables are left untouched.
                    if (variable == null)
                    {
                        continue;
                    }

                    var fieldVariableData = Addin.GetFieldVariableDataObject(drMat, baseVariable.TypeName);
                    // Variables with no matching data object for this material keep their current
                    // values.
                    if (fieldVariableData != null)
                    {
                        SyncData(variable, fieldVariableData.AdaptedObject);
                    }
                }
            }
            finally
            {
                var disposable = propEnum as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Updates the data for the variable given a data object.
        /// </summary>
        /// <param name="variable">The field variable.</param>
        /// <param name="data">The field variable data.</param>
        public static void SyncData(FieldVariableClass variable, IFieldVariableDataManager data)
        {
            // The unit is written first. The three DatumClass values are all built with that same
            // unit.
            variable.FieldUnit = data.Unit;
            // Data and limits come from the manager, so an empty group writes the
            // program-controlled marker into all three.
            variable.DefaultData = new DatumClass(data.Data, data.Unit);
            variable.LowerLimit = new DatumClass(data.LowerLimit, data.Unit);
            variable.UpperLimit = new DatumClass(data.UpperLimit, data.Unit);
        }
    }
}
