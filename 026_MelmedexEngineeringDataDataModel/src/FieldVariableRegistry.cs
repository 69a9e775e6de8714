using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.DataModel
{
    using ToolboxFieldVariableCollection = List<FieldVariableData>;

    /// <summary>
    /// Registry containing the default field variables directly available in the toolbox.
    /// When adding data to the toolbox, or following restart of EngineeringData, this registry is loaded. If settings XML
    /// does not exist or cannot be read, it will be reinitialized.
    /// </summary>
    public class FieldVariableRegistry
    {
        /// <summary>
        /// Guards creation of the singleton and every access to ToolboxFieldVariables that goes
        /// through Load, SerializeToXml and AddFieldVariableToToolbox. Save and GetQuantityType do
        /// not take it.
        /// </summary>
        private static readonly object Classlock = new object();
        private static FieldVariableRegistry registry = null;
        /// <summary>
        /// Stays null until Load runs. GetQuantityType and AddFieldVariableToToolbox dereference it
        /// without a check, so an instance made with the public constructor must be loaded first.
        /// </summary>
        public ToolboxFieldVariableCollection ToolboxFieldVariables;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldVariableRegistry"/> class.
        /// </summary>
        public FieldVariableRegistry()
        {
        }

        /// <summary>
        /// Gets a singleton instance of FieldVariableRegistry.
        /// </summary>
        /// <returns>The FieldVariableRegistry singleton instance.</returns>
        public static FieldVariableRegistry Instance()
        {
            // Instance and Load both lock Classlock. The nested lock taken by Load is reentrant on
            // the same thread, so it does not deadlock.
            lock (Classlock)
            {
                if (registry == null)
                {
                    registry = new FieldVariableRegistry();
                    
                    // A fresh instance always has a null collection, so the first call to Instance
                    // always loads from user settings.
                    if (registry.ToolboxFieldVariables == null)
                    {
                        registry.Load();
                    }
                }

                return registry;
            }
        }

        /// <summary>
        /// Load the registry from the designated configuration directory. The directory is obtained from the EngineeringData user settings standard.
        /// If the configured OwnerDocument is not valid or no field variables exists in the OwnerDocument then initialize using the known collection of field variables.
        /// </summary>
        public void Load()
        {
            lock (Classlock)
            {
                // The built-in defaults are built on every call. They are used when the settings
                // have no FieldVariables node, when deserialization returns null, or when reading
                // throws.
                var data = new ToolboxFieldVariableCollection
                {
                    new FieldVariableData("Temperature", "Temperature", 22d, "C"),
                    new FieldVariableData("Frequency", "Frequency", 100d, "Hz"),
                    new FieldVariableData("Shear Angle", "Angle", 0d, "degree"),
                    new FieldVariableData("Degradation Factor", "Dimensionless", 1d, null),
                };

                try
                {
                    var userConfigure = Melmedex.EngineeringData.Core.Preference.Instance.UserConfigureRoot;
                    // A missing node means the variables were never saved. The defaults are then
                    // used without touching the XML.
                    var fieldVariables = userConfigure.SelectSingleNode("FieldVariables");
                    if (fieldVariables == null)
                    {
                        this.ToolboxFieldVariables = data;
                        return;
                    }

                    // If the wrapper node exists but has no ArrayOfFieldVariableData child, this
                    // returns null. The reader or Deserialize then throws, and the catch falls
                    // back to the defaults.
                    var fieldVariableNode = fieldVariables.SelectSingleNode("ArrayOfFieldVariableData");
                    XmlReader fieldVariablesReader = new XmlNodeReader(fieldVariableNode);

                    var xmlSerializer = new XmlSerializer(typeof(ToolboxFieldVariableCollection));
                    // The stored list replaces the defaults completely. Built-in variables deleted
                    // from the saved XML are not added back.
                    this.ToolboxFieldVariables = xmlSerializer.Deserialize(fieldVariablesReader) as ToolboxFieldVariableCollection ?? data;
                }
                catch (Exception)
                {
                    // The stored data cannot be read, use the defaults
                    this.ToolboxFieldVariables = data;
                }
            }
        }

        /// <summary>
        /// Save registry field variables to user settings file. The field variables are serialized to XML and added to the root element of the
        /// XML corresponding to user settings.
        /// </summary>
        public void Save()
        {
            // Before Load there is nothing to write. Returning here leaves any existing settings
            // node untouched.
            if (this.ToolboxFieldVariables == null)
            {
                return;
            }

            var userConfigure = Melmedex.EngineeringData.Core.Preference.Instance.UserConfigureRoot;

            // Delete existing information and add it again
            var fieldVariables = userConfigure.SelectSingleNode("FieldVariables");
            if (fieldVariables == null)
            {
                // The new element can only be created through the owner document. Without one
                // there is nowhere to store the data, so the save is dropped.
                if (userConfigure.OwnerDocument != null)
                {
                    fieldVariables = userConfigure.OwnerDocument.CreateElement("FieldVariables");
                    userConfigure.AppendChild((XmlNode)fieldVariables);
                }
                else
                {
                    return;
                }
            }

            // The old content is cleared before the new list is appended. This keeps at most one
            // ArrayOfFieldVariableData child, which is the single child Load reads back.
            fieldVariables.RemoveAll();
            var registryDocument = this.SerializeToXml();
            var node = registryDocument.SelectSingleNode("ArrayOfFieldVariableData");
            if (userConfigure.OwnerDocument != null && node != null)
            {
                // The serialized node belongs to a separate XmlDocument. It has to be imported
                // into the settings document before it can be appended.
                var importNode = userConfigure.OwnerDocument.ImportNode(node, true);
                fieldVariables.AppendChild((XmlNode)importNode);
            }
        }

        /// <summary>
        /// Serializes the registry to an XmlDocument. First the registry is serialized to XML in a memory stream
        /// and then the stream content is loaded as an XmlDocument.
        /// </summary>
        /// <returns>The XmlDocument corresponding to the registry field variables.</returns>
        public XmlDocument SerializeToXml()
        {
            lock (Classlock)
            {
                var xmlDocument = new XmlDocument();
                var memoryStream = new MemoryStream();

                XmlSerializerNamespaces xmlNamespaces = new XmlSerializerNamespaces();
                // An empty prefix and namespace stop the default xsi/xsd declarations from being
                // written on the root element.
                xmlNamespaces.Add(string.Empty, string.Empty);
                new XmlSerializer(typeof(ToolboxFieldVariableCollection)).Serialize(memoryStream, this.ToolboxFieldVariables, xmlNamespaces);
                // This writer writes nothing. It only hands back the same memory stream, so the
                // buffer read below is exactly what the serializer produced.
                var textWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
                memoryStream = (MemoryStream)textWriter.BaseStream;
                // The serializer writes UTF-8 with a byte-order mark. Decoding turns the mark into
                // a leading U+FEFF character, which LoadXml accepts as whitespace before the root.
                xmlDocument.LoadXml(new UTF8Encoding().GetString(memoryStream.ToArray()));

                return xmlDocument;
            }
        }

        /// <summary>
        /// Gets the quantity type given a field variable name. First the toolbox field variables are examined,
        /// and then the field variables added to registry during loading of materials into the toolbox.
        /// </summary>
        /// <param name="fieldVariableName">Name of the field variable.</param>
        /// <returns>Best known guess to the quantity type, or null if not found.</returns>
        public string GetQuantityType(string fieldVariableName)
        {
            // Names are compared exactly, with case and spaces significant. The toolbox list wins
            // over variables recorded while materials were loaded.
            var registryField = ToolboxFieldVariables.FirstOrDefault(data => data.VariableName == fieldVariableName);
            if (registryField != null)
            {
                return registryField.QuantityType;
            }

            // Entries whose key is no longer alive are skipped, so data from collected owners is
            // never used.
            foreach (var reference in Addin.FieldVariableDict)
            {
                FieldVariableDataObject dataObject;
                if (reference.Key.IsAlive && reference.Value.TryGetValue(fieldVariableName, out dataObject))
                {
                    return dataObject.QuantityType;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds a field variable from the registry if not already included in the registry. To ensure unique in the registry, 
        /// the field variable is also validated such that no identical name with different quantity type exists.
        /// </summary>
        /// <param name="variable">The field variable.</param>
        /// <returns>Success indication.</returns>
        public bool AddFieldVariableToToolbox(FieldVariableClass variable)
        {
            lock (Classlock)
            {
                var registryData = new FieldVariableData(variable);
                // The lookup also looks at variables recorded during material loading, not just
                // the toolbox list.
                var quantityType = this.GetQuantityType(variable.TypeName);
                // The variable is added only when the name is unknown everywhere.
                if (quantityType == null)
                {
                    // No field variable with the given name in registry
                    this.ToolboxFieldVariables.Add(registryData);
                }
                else if (quantityType != registryData.QuantityType && !Util.UnitsManagerWrapper.GetQuantityNamesForUnit(variable.FieldUnit).Contains(quantityType))
                {
                    // A field variable with the given name exists, but the quantity type is different.
                    // This will be solved by the calling function, in order to give feedback when loading material to toolbox
                    return false;
                }
            }

            // True also covers an existing name with a compatible quantity type. In that case
            // nothing is added.
            return true;
        }

        /// <summary>
        /// Adds a field variable from the registry if not already included in the registry. To ensure unique in the registry, identical
        /// field variables get renamed, by appending a number at the end of the name. A multiple of one
        /// variables can then get names like <c>Temperature2015</c>.
        /// </summary>
        /// <param name="variable">The field variable.</param>
        /// <returns>Success indication.</returns>
        public bool AddVariableUsage(FieldVariableClass variable)
        {
            // Each failed attempt replaces the previous numeric suffix. For example "Temp" becomes
            // "Temp1", then "Temp2", and after nine failures "Temp10". The length of the last
            // counter's digits decides how many characters are removed.
            int counter = 1;
            string originalVariableName = variable.TypeName;
            while (!this.AddFieldVariableToToolbox(variable))
            {
                if (counter > 1)
                {
                    // This removes exactly the characters that the previous pass appended. A name
                    // that already ended in digits keeps them as part of its base.
                    variable.TypeName = variable.TypeName.Remove(variable.TypeName.Length - (counter - 1).ToString().Count());
                }

                // The loop only ends when AddFieldVariableToToolbox accepts a name. Each attempt
                // also looks at every name the previous attempts added.
                variable.TypeName += counter;
                counter++;
            }

            // False here means the variable was stored under a new name, not that it failed. The
            // user is warned with both names, and callers must read TypeName again.
            if (originalVariableName != variable.TypeName)
            {
                var standardMessageEvent = new StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, "Add Field Variable", "EngineeringData", Locale.FieldVariableRenamed(originalVariableName, variable.TypeName), null);
                // Publishes and waits, so the warning is delivered before the method returns.
                EventManager.FrameworkInstance.PublishAndWait(standardMessageEvent);
                return false;
            }

            return true;
        }
    }
}
