/*
 * Builds identifiers from extension and definition names by replacing every non-word character
 * with an underscore. It picks a type name or a journal variable name depending on whether a
 * definition's ObjectType is exactly SimLoad or SimResult, and returns null for anything else.
 * ObjectLocationDescriptor pairs an object identifier with a location and compares both.
 */
using System.Text.RegularExpressions;
using Melmedex.ACT.Core.SimData;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core
{
    public class NamingHelper
    {
        public static string ConvertName(string name)
        {
            // In .NET, \W matches any character that is not a Unicode letter, digit or underscore.
            // Each character is replaced on its own, so "a  b" becomes "a__b", and a null name
            // throws ArgumentNullException.
            const string unsupported = @"\W";
            return Regex.Replace(name, unsupported, "_");
        }

        public static string ConvertLoadName(string extensionName, string loadName)
        {
            // For extension "My Ext" and load "Force-1", the result is "My_Ext_load_Force_1".
            return ConvertName(extensionName + "_load_" + loadName);
        }

        public static string ConvertResultName(string extensionName, string resultName)
        {
            return ConvertName(extensionName + "_result_" + resultName);
        }

        public static string GetTypeName(SimDataDefinition definition)
        {
            // An exact type comparison, so a subclass of SimLoad or SimResult gets null.
            if (definition.ObjectType == typeof(SimLoad))
            {
                return ConvertLoadName(definition.Extension.Name, definition.Name);
            }
            else if (definition.ObjectType == typeof(SimResult))
            {
                return ConvertResultName(definition.Extension.Name, definition.Name);
            }

            return null;
        }

        public static string GetJournalVariableName(SimDataDefinition definition)
        {
            if (definition.ObjectType == typeof(SimLoad))
            {
                return "boundary";
            }
            else if (definition.ObjectType == typeof(SimResult))
            {
                return "result";
            }

            return null;
        }
    }

    public class ObjectLocationDescriptor
    {
        public Application.Model.ObjectIdentifier ObjectIdentifier { get; private set; }
        public ObjectLocationEnum ObjectLocation { get; private set; }

        public ObjectLocationDescriptor(ObjectTypeEnum type, ObjectLocationEnum location = ObjectLocationEnum.ApplicationChild, string name = null)
            : this(new Application.Model.ObjectIdentifier(type, name), location)
        {

        }

        public ObjectLocationDescriptor(Application.Model.ObjectIdentifier identifier, ObjectLocationEnum location = ObjectLocationEnum.ApplicationChild)
        {
            ObjectIdentifier = identifier;
            ObjectLocation = location;
        }

        public bool AreEqual(ObjectLocationDescriptor other)
        {
            // Both the identifier and the location must match.
            if (!ObjectIdentifier.AreEqual(other.ObjectIdentifier))
            {
                return false;
            }

            if (other.ObjectLocation!=ObjectLocation)
            {
                return false;
            }

            return true;
        }

        public bool IsValidLocation(Application.Model.IApplicationObject parent, ObjectLocationEnum location)
        {
            if (parent == null)
            {
                return false;
            }

            // Builds a descriptor from the parent's identifier and the requested location, then
            // compares it with this one.
            return AreEqual(new ObjectLocationDescriptor(parent.ObjectIdentifier, location));
        }

        /// <summary>
        /// A shared static instance for the Application type under ApplicationChild.
        /// </summary>
        public static ObjectLocationDescriptor Unknown = new ObjectLocationDescriptor(ObjectTypeEnum.Application, ObjectLocationEnum.ApplicationChild);
    }
}
