using Melmedex.Core.Locale;

namespace Melmedex.EngineeringData.DataModel
{
    #pragma warning disable 1591

    /// <summary>
    /// Locale strings.
    /// </summary>
    internal sealed class Locale
    {
        private Locale()
        {
        }

        internal static string LocalizeString(string name)
        {
            // The whole name is used as the message format, with braces in it escaped so they
            // are not read as placeholders.
            return Message.Format(name.Replace("{", "{{").Replace("}", "}}"), EmptyArgArray);
        }

        internal static string MaterialAlreadyExists(string name)
        {
            return Message.Format("A material called {0} already exists.", new object[] { name });
        }

        internal static string DuplicateKeyOfMaterial
        {
            get { return Message.Format("Duplicate key found in material dictionary.", EmptyArgArray); }
        }

        internal static string NoKeyOfMaterial
        {
            get { return Message.Format("Key not found in material dictionary.", EmptyArgArray); }
        }

        internal static string PropertyIDNotFound
        {
            get { return Message.Format("Property ID not found in materialProperty dictionary.", EmptyArgArray); }
        }

        internal static string DuplicateKeyOfMaterialProperty
        {
            get { return Message.Format("Duplicate key found in material property dictionary.", EmptyArgArray); }
        }

        internal static string NoKeyOfMaterialProperty
        {
            get { return Message.Format("Key not found in material property dictionary.", EmptyArgArray); }
        }

        internal static string PropertyDataIDNotFound
        {
            get { return Message.Format("PropertyData ID not found in materialPropertyData dictionary.", EmptyArgArray); }
        }

        internal static string DuplicateKeyOfVariableTable
        {
            get { return Message.Format("Duplicate key found in  property data dictionary.", EmptyArgArray); }
        }

        internal static string NoKeyOfVariableTable
        {
            get { return Message.Format("Key not found in property data dictionary.", EmptyArgArray); }
        }

        internal static string VariableIDNotFound
        {
            get { return Message.Format("Variable ID not found in Variable dictionary.", EmptyArgArray); }
        }

        internal static string DuplicateKeyOfMaterialVariable
        {
            get { return Message.Format("Duplicate key found in material variable dictionary.", EmptyArgArray); }
        }

        internal static string NoKeyOfMaterialVariable
        {
            get { return Message.Format("Key not found in material variable dictionary.", EmptyArgArray); }
        }

        internal static string InsufficientPrecisionWarning(string variableName, double parameterValue, double originalValue, double computedValue)
        {
            string label = Locale.LocalizeString(variableName);
            // Arguments follow the order of the parameters, and the variable name is localized
            // before it is inserted.
            return Message.Format("For variable {0} the difference between the requested parameter value of {1} and the original value of {2} exceeds the computer precision to be represented accurately. The value used by the solver will be {3}, and so futher usage of this parameter could result in invalid results. Verify that this is an acceptable difference.", new object[] { label, parameterValue, originalValue, computedValue });
        }

        internal static string FailedToImportFile(string reason)
        {
            return Message.Format("Failed to import file: {0}", new object[] { reason });
        }

        internal static string InvalidFormat
        {
            get { return Message.Format("Invalid format"); }
        }

        internal static string UnableToParse(string what)
        {
            return Message.Format("Unable to read in value \"{0}\" as number", new object[] { what });
        }

        internal static string InvalidDataMatPropData
        {
            get { return Message.Format("Unable to create the data provider, because the MaterialPropertyData reference is not valid.", EmptyArgArray); }
        }

        internal static string InvalidColumnNameOrUnit(string name, string unit)
        {
            return Message.Format("Invalid column name or unit: Name {0}, Unit {1}", new object[] { name, unit });
        }

        internal static string DuplicateVariable(string name)
        {
            return Message.Format("File contains duplicate variables: {0}", new object[] { name });
        }

        #region Field Variable Messages

        /// <summary>
        /// String given in specification in Manage toolbox.
        /// </summary>
        /// <param name="name">Field variable name.</param>
        /// <returns>String where <c>{0}</c> has been replaced with the variable name.</returns>
        public static string CannotChangeName(string name)
        {
            return Message.Format("Unable to change field variable name to \"{0}\", field variable with given name already exists", new object[] { name });
        }

        /// <summary>
        /// String given when trying to change a field variable quantity.
        /// </summary>
        /// <returns>The string.</returns>
        public static string CannotChangeQuantityType()
        {
            return Message.Format("Unable to change quantity type, only the quantity types of unused field variables can be altered.");
        }

        public static string FieldVariableDoesNotExist(string name)
        {
            return Message.Format("Unable to create data object. Field variable \"{0}\" does not exist", new object[] { name });
        }

        public static string QuantityConflict(string name, string givenQuantity, string usedQuantity)
        {
            // Only the name and the used quantity fill the message. givenQuantity is accepted but
            // not shown.
            return Message.Format("Unable to create data object. Field variable with name \"{0}\" is defined with quantity type \"{1}\"", new object[] { name, usedQuantity });
        }

        /// <summary>
        /// String given when a variable is renamed to avoid conflict with existing toolbox data. Used to construct string for standard message event.
        /// </summary>
        /// <param name="oldName">The field variable name.</param>
        /// <param name="newName">The field variable name after it has been renamed.</param>
        /// <returns>The string.</returns>
        public static string FieldVariableRenamed(string oldName, string newName)
        {
            return Message.Format("Imported variable \"{0}\" conflicts with existing field variable and has been renamed to \"{1}\"", new object[] { oldName, newName });
        }
        #endregion

        #region Custom Model Messages

        /// <summary>
        /// String given when a custom model is renamed to avoid conflict with existing toolbox data. Used to construct string for standard message event.
        /// </summary>
        /// <param name="oldName">The custom model name.</param>
        /// <param name="newName">The custom model name after it has been renamed.</param>
        /// <returns>The string.</returns>
        public static string CustomModelRenamed(string oldName, string newName)
        {
            return Message.Format("Imported custom model \"{0}\" conflicts with existing custom model and has been renamed to \"{1}\"", new object[] { oldName, newName });
        }

        /// <summary>
        /// String given when a custom model conflicts with a custom model defined in the users AppData and has been renamed.
        /// </summary>
        /// <param name="oldName">The custom model name.</param>
        /// <param name="newName">The custom model name after it has been renamed.</param>
        /// <returns>The string.</returns>
        public static string CustomModelRenamedAppData(string oldName, string newName)
        {
            return Message.Format("Custom model \"{0}\" conflicts with existing custom model (defined in users AppData) and has been renamed to \"{1}\"", new object[] { oldName, newName });
        }
        #endregion

        /// <summary>
        /// Arguments used for messages without placeholders.
        /// </summary>
        private static readonly object[] EmptyArgArray = new object[] { string.Empty };
    }

    #pragma warning restore 1591
}
