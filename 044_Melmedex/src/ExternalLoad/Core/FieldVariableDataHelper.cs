namespace Melmedex.ExternalLoad.Core
{
	using System.Collections.Generic;
	using System.Linq;
	using Melmedex.ExternalLoad.Core;
	using Melmedex.Core.Commands;

	/// <summary>
	/// Utility class to get field variable information
	/// </summary>
	public static class FieldVariableDataHelper
	{
        /// <summary>
        /// FieldVariable and QuantityType collection 
        /// </summary>
	    public static Dictionary<string, string> FieldVariableColl
	    {
            // Every read runs a new blocking query, so callers in a loop re-query each time.
            get { return GetFieldVariables(); }
        }

        /// <summary>
        /// Gets field variable and quantity type collection
        /// </summary>
        /// <returns></returns>
        private static Dictionary<string, string> GetFieldVariables()
        {
            ArgumentDictionary arguments = new ArgumentDictionary
            {
                { "DataReturn", null }
            };

            var output = new Output<Dictionary<string, string>>();
            arguments.Add("FieldVariableColl", output);

            CommandAsyncResult task = CurrentContext.AsQueryContext.InvokeWithValidArgs("EngineeringData.GetFieldVariablesQuery", arguments);
            // Must complete before output.Get() below, since the query fills output
            // asynchronously.
            task.Wait(); // Blocks current thread until the query completes
            return output.Get();
        }

        /// <summary>
        /// Get the quantity type for the field variable
        /// </summary>
        /// <param name="fieldVariable"></param>
        /// <returns>Quantity type for the field variable</returns>
        public static string GetFieldVariableQuantityType(string fieldVariable)
        {
            // Returns null when the variable is absent, because the default pair has a null Value.
            return FieldVariableColl.FirstOrDefault(kv => kv.Key == fieldVariable).Value;
        }

        /// <summary>
        /// Gets the field variable unit in the current unit system when user defined unit system is disabled. In case, user enables user defined unit system,
        /// default unit for the quantity type is returned.
        /// </summary>
        /// <param name="fieldVariable"></param>
        /// <returns>unit for the field variable in the current unit system</returns>
        public static string GetFieldVariableUnit(string fieldVariable)
        {
            string fieldDataDimension = GetFieldVariableQuantityType(fieldVariable);

            // Unknown variables yield null rather than being passed on to the unit lookup.
            if (fieldDataDimension != null)
            {
                return Addin.GetUnitForUnitSystem(fieldDataDimension, null);
            }
            return null;
        }

        /// <summary>
        /// Checks whether field is in the list of field data type
        /// </summary>
        /// <param name="fieldVariable"></param>
        /// <returns>True if the field variable is supported</returns>
        public static bool IsFieldVariableDataType(string fieldVariable)
        {
            // Key comparison is ordinal and case-sensitive, and a null argument simply matches no
            // key.
            return FieldVariableColl.Any(kvFieldData => fieldVariable == kvFieldData.Key);            
        }

        /// <summary>
        /// Checks whether field is unitless, i.e. quantity type is dimensionless
        /// </summary>
        /// <param name="fieldVariable"></param>
        /// <returns>True if field variable is unitless</returns>
        public static bool IsFieldVariableUnitless(string fieldVariable)
        {
            // Null means unsupported, while an empty string marks a dimensionless quantity type.
            string fieldDataUnit = GetFieldVariableUnit(fieldVariable);
            // The null check keeps unsupported variables from counting as unitless and avoids
            // dereferencing null.
            return fieldDataUnit != null && fieldDataUnit.Length == 0;
        }
    }
}
