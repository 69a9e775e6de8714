/*
 * Builds localized display strings for graph generation by passing fixed message keys, or a key
 * plus a row identifier, to Message.Format; variable display names are forwarded to the
 * engineering data utilities' lookup.
 */
using Melmedex.Core.Locale;

namespace Melmedex.EngineeringData.GraphGeneration
{
    public sealed class Locale
    {

        /// <summary>
        /// The private constructor keeps the class from being instantiated, so its members are used
        /// only statically.
        /// </summary>
        private Locale() { }

        /// <summary>
        /// One argument array shared by every key that takes no caller-supplied value, so no array
        /// is allocated per call.
        /// </summary>
        private static readonly object[] EmptyArgArray = new object[] { "" };

        internal static string LocalizeString(string name)
        {
            return Message.Format(name, EmptyArgArray);
        }

        internal static string CannotLoadGraphComponent
        {
            get
            {
                return Message.Format("Unable able to load graphing assemblies", EmptyArgArray);
            }
        }

        internal static string EDChart
        {
            get
            {
                return Message.Format( "Engineering Data Chart", EmptyArgArray );
            }
        }

        /// <summary>The name a variable is shown under.</summary>
        internal static string GetDisplayVariableName(string name)
        {
            return Melmedex.EngineeringData.Utilities.Locale.GetDisplayVariableName(name);
        }

        internal static string ChartTitle( string rowID )
        {
            // The row identifier is passed as the single argument for the key's {0} placeholder.
            return Message.Format( "Chart of Properties Row {0}: ", rowID );
        }

    }

}
