using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
    public static class ExtensionHelper
    {
        /// <summary>
        /// Extensions the definitions.
        /// </summary>
        /// <param name="manager">The manager.</param>
        public static IEnumerable<IExtensionDefinition> ExtensionDefinitions(this IExtensionManager manager)
        {
            return manager.ExtensionDefinitionCollection.AsEnumerable();
        }

        /// <summary>
        /// Gets the license definitions.
        /// </summary>
        /// <param name="definition">The definition.</param>
        public static IEnumerable<LicenseDefinition> LicenseDefinitions(this IExtensionDefinition definition)
        {
            if (!string.IsNullOrEmpty(definition.Licenses))
            {
                // Licenses is a semicolon-separated list of name@value entries, and empty entries
                // such as one from a trailing ';' are skipped. For example, "A@1;B@2;" yields (A,
                // "1") and (B, "2").
                var licenses = definition.Licenses.Split(';').Where(license => !string.IsNullOrEmpty(license));
                foreach (var license in licenses)
                {
                    // An entry without '@' makes parts[1] throw ArgumentOutOfRangeException during
                    // enumeration. Any text after a second '@' is dropped.
                    var parts = license.Split('@').ToList();
                    yield return new LicenseDefinition { Name = parts[0], Value = parts[1] };
                }
            }
        }

        /// <summary>
        /// Haves the capabilities.
        /// </summary>
        /// <param name="definition">The definition.</param>
        public static bool HasCapabilities(this IExtensionDefinition definition)
        {
            // True when no license is declared at all, since the sequence is then empty.
            return !MissingCapabilities(definition).Any();
        }

        /// <summary>
        /// Missings the capabilities.
        /// </summary>
        /// <param name="definition">The definition.</param>
        public static  IEnumerable<LicenseDefinition> MissingCapabilities(this IExtensionDefinition definition)
        {
            foreach (var license in definition.LicenseDefinitions())
            {
                int value;
                // A license counts as available only when its value parses as an int and the
                // validator accepts it. A non-numeric value is always reported as missing.
                if (int.TryParse(license.Value, out value) && Melmedex.Core.Components.Validation.Validator.Check(value)) continue;
                yield return license;
            }
        }

        /// <summary>
        /// Ases the enumerable.
        /// </summary>
        /// <param name="collection">The collection.</param>
        public static IEnumerable<IExtensionDefinition> AsEnumerable(this IExtensionDefinitionCollection collection)
        {
            for (var i = 0; i < collection.Count; i++)
            {
                // The collection is indexed from 1, so i maps 0..Count-1 to Item(1)..Item(Count).
                // Count is reread on every iteration.
                yield return collection.Item(i + 1);
            }
        }

        /// <summary>
        /// Filters the specified collection.
        /// </summary>
        /// <param name="collection">The collection.</param>
        /// <param name="format">The format.</param>
        public static IEnumerable<IExtensionDefinition> Filter(this IExtensionDefinitionCollection collection, string format)
        {
            // This is an ordinal, case-sensitive match against format strings such as "xml".
            return collection.AsEnumerable().Where(definition => definition.Format == format);
        }


        /// <summary>
        /// Checks if an identifier already exist in a list.
        /// </summary>
        /// <param name="identifiers">The identifiers in list.</param>
        /// <param name="identifier">The identifier to check</param>
        /// <returns><c>true</c> if this identifier has already an entry, <c>false</c> otherwise.</returns>
        public static bool ContainsEqual(this IEnumerable<IDefinitionIdentifier> identifiers, IDefinitionIdentifier identifier)
        {
            // By default both format and version take part in the comparison.
            return identifiers.ContainsEqual(identifier, true, true);
        }

        /// <summary>
        /// Checks if an identifier already exist in a list.
        /// </summary>
        /// <param name="identifiers">The identifiers in list.</param>
        /// <param name="identifier">The identifier to check</param>
        /// <param name="matchFormat">If true check format when comparing</param>
        /// <param name="matchVersion">If true check version when comparing</param>
        /// <returns><c>true</c> if this identifier has already an entry, <c>false</c> otherwise.</returns>
        public static bool ContainsEqual(this IEnumerable<IDefinitionIdentifier> identifiers, IDefinitionIdentifier identifier, bool matchFormat, bool matchVersion)
        {
            return identifiers.Any(other => other.IsEqual(identifier, matchFormat, matchVersion));
        }

        /// <summary>
        /// Removes an entry from a list if an identifier equals it.
        /// </summary>
        /// <param name="identifiers">The identifiers in list.</param>
        /// <param name="identifier">The identifier to remove.</param>
        /// <returns><c>true</c> if this identifier existed and has been removed, <c>false</c> otherwise.</returns>
        public static bool RemoveEqual(this List<IDefinitionIdentifier> identifiers, IDefinitionIdentifier identifier)
        {
            return identifiers.RemoveEqual(identifier, true, true);
        }

        /// <summary>
        /// Removes an entry from a list if an identifier equals it.
        /// </summary>
        /// <param name="identifiers">The identifiers in list.</param>
        /// <param name="identifier">The identifier to remove</param>
        /// <param name="matchFormat">If true check format when comparing</param>
        /// <param name="matchVersion">If true check version when comparing</param>
        /// <returns><c>true</c> if this identifier existed and has been removed, <c>false</c> otherwise.</returns>
        public static bool RemoveEqual(this List<IDefinitionIdentifier> identifiers, IDefinitionIdentifier identifier, bool matchFormat, bool matchVersion)
        {
            // Only the first matching entry is removed; later duplicates stay.
            var index = identifiers.FindIndex(other => other.IsEqual(identifier, matchFormat, matchVersion));
            if (index < 0) return false;
            identifiers.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Format the format name to write in xml definition
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <exception cref="System.FormatException"></exception>
        public static string FormatName(this IDefinitionIdentifier identifier)
        {
            // This is the reverse of ExtensionFormat.GetFromString, but it is case-sensitive, so
            // "XML" throws FormatException.
            switch (identifier.Format)
            {
                case "xml":
                    return "Scripted";
                case "wbex":
                    return "Binary";
                default:
                    throw new FormatException();
            }
        }

        /// <summary>
        /// Format version to build string attribute
        /// </summary>
        /// <param name="stringVersion">string attribute version to parse</param>
        /// <returns>Parsed stringVersion into DefinitionVersion or major/minor set to 0 if stringVersion cannot be parsed </returns>
        public static DefinitionVersion VersionFromString(string stringVersion)
        {
            var version = new DefinitionVersion
            {
                Major = 0,
                Minor = 0
            };
            // Any part that fails to parse stays 0. For example, "3.x" gives 3.0, "abc" gives 0.0,
            // and "2.5.1" gives 2.5 because parts beyond the second are ignored.
            if (stringVersion == null)
            {
                return version;
            }
            int major;
            var parts = stringVersion.Split('.');
            if (parts.Length >= 1 && int.TryParse(parts[0], out major))
            {
                version.Major = major;
            }
            if (parts.Length >= 2 && int.TryParse(parts[1], out major))
            {
                version.Minor = major;
            }
            return version;
        }

        /// <summary>
        /// As the string.
        /// </summary>
        /// <param name="version">The version.</param>
        public static string AsString(this DefinitionVersion version)
        {
            // Major 2 and Minor 5 give "2.5", which VersionFromString reads back to the same
            // values.
            return string.Format("{0}.{1}", version.Major, version.Minor);
        }

    }
}
