using System.Runtime.CompilerServices;
using Melmedex.Utilities;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.EngineeringData.Utilities
{
    /// <summary>
    /// Static class to localize string tokens and
    /// messages shown for engineering data.
    /// </summary>
    public sealed class Locale
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        private Locale()
        {
        }

        /// <summary>
        /// Gets the localized string from the resource file.
        /// </summary>
        /// <param name="name">The string to localize.</param>
        /// <returns>The string.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string LocalizeString(string name)
        {
            // The argument array holds one empty string rather than no elements, so braces in the
            // name are escaped to keep them from being read as placeholders.
            return Message.Format(name.Replace("{", "{{").Replace("}", "}}"), EmptyArgArray);
        }

        /// <summary>
        /// Retrieves the displayed name of a material property.
        /// </summary>
        /// <param name="name">Name of material property.</param>
        /// <returns>The displayed name.</returns>
        public static string GetDisplayMaterialPropertyName(string name)
        {
            // Display names are the localized internal name. A name with no translation comes back
            // as given.
            return LocalizeString(name);
        }

        /// <summary>
        /// Retrieves the displayed name of a variable.
        /// </summary>
        /// <param name="name">Name of variable.</param>
        /// <returns>The displayed name.</returns>
        public static string GetDisplayVariableName(string name)
        {
            return LocalizeString(name);
        }

        /// <summary>
        /// Retrieves the displayed name of a variable table.
        /// </summary>
        /// <param name="name">Name of table.</param>
        /// <returns>The displayed name.</returns>
        public static string GetDisplayVariableTableName(string name)
        {
            return LocalizeString(name);
        }

        /// <summary>
        /// Retrieves the displayed name for the definition method.
        /// </summary>
        /// <param name="name">Stored name, sometimes with an "_" character.</param>
        /// <returns>The displayed name.</returns>
        public static string GetDefinitionMethodName(string name)
        {
            return LocalizeString(name);
        }

        /// <summary>
        /// Retrieves the displayed name for the behavior.
        /// </summary>
        /// <param name="name">Stored name, sometimes with an "_" character.</param>
        /// <returns>The displayed name.</returns>
        public static string GetBehaviorName(string name)
        {
            return LocalizeString(name);
        }

        /// <summary>
        /// Retrieves the displayed name for "under-defined".
        /// </summary>
        /// <param name="name">Under-defined property.</param>
        /// <returns>The displayed string.</returns>
        public static string UnderDefined(string name)
        {
            // The placeholder is filled after the text is looked up for translation, so
            // translators see "{0}" as part of the message.
            return Message.Format("{0} is under-defined, please assign data.", name);
        }
        /// <summary>
        /// Retrieves the string to display when a table related to another table don't match.
        /// </summary>
        /// <param name="table1">The first table.</param>
        /// <param name="table2">The second table.</param>
        /// <returns>A string.</returns>
        public static string MissingTable(string table1, string table2)
        {
            // "{1}" appears twice, so the second table's name fills both places.
            return Message.Format("To use table \"{0}\", table \"{1}\" must be defined.\nAdd \"{1}\" now?", table1, table2);
        }

        /// <summary>
        /// If failure criteria initial damage is specified after switching from Progressive damage to Continuum Damage Mechanics,
        /// show the message.
        /// </summary>
        /// <returns>A string.</returns>
        public static string InvalidFailureCriterion()
        {
            return Message.Format("Only Hashin initial damage criteria are allowed when using Continuum Damage Mechanics.");
        }

        /// <summary>
        /// Retrieves the fix now string.
        /// </summary>
        public static string FixNow
        {
            get
            {
                return Message.Format("Do you want the software to make this change for you?");
            }
        }

        /// <summary>
        /// Retrieves the add now string.
        /// </summary>
        public static string AddNow                                                                      
        {
            get
            {
                return Message.Format("Add missing property now?");
            }
        }

        /// <summary>
        /// Retrieves the missing property. It is used when a property missing is causing the structural 
        /// solution to show cells in red.
        /// </summary>
        /// <param name="option">The name of the option that was changed or possibly red.</param>
        /// <param name="property">The name of the option that needs to be changed.</param>
        /// <returns>A string.</returns>
        public static string MissingProperty(string option, string property)
        {
            // Both names are localized before they are inserted, unlike the raw name passed to
            // UnderDefined.
            return Message.Format("The option {0} can only be used in conjunction with {1}", Locale.LocalizeString(option), Locale.LocalizeString(property));
        }

        /// <summary>
        /// Do not remove below calls to translate some important words from raw string
        /// to translated ones, below does not make actual sense since it is meant to 
        /// capture the msgid strings and to be used later from the locale file.
        /// </summary>
        /// <returns>Don't care the return value.</returns>
        internal static string CaptureDictionaryStrings()
        {
            // Each call only lists a literal so that string extraction records it for the locale
            // file. The return values are discarded, and removing a line drops that word's
            // translation.
            string translated = string.Empty;

            // The same single-empty-string arguments are used as in LocalizeString, so these
            // literals are looked up exactly as they are at run time.
            translated = Message.Format("Isotropic", EmptyArgArray);
            translated = Message.Format("Orthotropic", EmptyArgArray);
            translated = Message.Format("Anisotropic", EmptyArgArray);
            translated = Message.Format("Reversals to Failure, 2N", EmptyArgArray);
            translated = Message.Format("Strain Amplitude", EmptyArgArray);
            translated = Message.Format("Total Strain-Life", EmptyArgArray);
            translated = Message.Format("Plastic Strain-Life", EmptyArgArray);
            translated = Message.Format("Elastic Strain-Life", EmptyArgArray);

            return translated;
        } 

        /// <summary>
        /// EmptyArgArray used by Message functions.
        /// </summary>
        private static readonly object[] EmptyArgArray = new object[] { "" };
    }
}
