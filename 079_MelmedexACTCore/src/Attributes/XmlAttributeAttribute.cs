using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Melmedex.ACT.Core.Utilities;
using Melmedex.ACT.Core.XmlDataModel;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining Xml attributes.
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    /// <remarks>A few notes. The Property itself is an instance of a C# Class.</remarks>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class XmlAttributeAttribute : Attribute
    {
        /// <summary>
        /// Defaults: optional, public, single-valued, no value restrictions or mapping, and no
        /// default value.
        /// </summary>
        public XmlAttributeAttribute(string name)
        {
            this.Name = name;
            this.Mandatory = false;
            this.DefaultValue = null;
            this.DataDefinition = false;
            this.AllowedValues = null;
            this.MappedValues = null;
            this.MultipleValue = false;
            this.Public = true;
            this.Description = "";
        }

        /// <summary>
        /// Checks the value against the allowed values and casts it to the wanted type.
        /// </summary>
        /// <param name="stringValue">The value to set.</param>
        /// <param name="wantedType">Type of the wanted.</param>
        public object CheckAndCastValue(string stringValue, Type wantedType)
        {
            // Returns 0 when AllowedValues is null, so with MappedValues alone the first mapped
            // value would be used. That case is rejected below.
            int index = GetIndexInAllowedValues(stringValue);

            // The match ignores case. For example, "yes" passes when AllowedValues holds "Yes".
            if (this.AllowedValues != null && index == -1)
            {
                throw new Exception(string.Format("'{0}' isn't allowed for the attribute : '{1}'. Allowed values : ( '{2}' )",
                                                  stringValue,
                                                  this.Name,
                                                  string.Join("', '", this.AllowedValues)));
            }

            object valueToSet;
            // MappedValues is read by position. With AllowedValues {"a","b"} and MappedValues
            // {1,2}, "B" gives 2. It must be at least as long as AllowedValues.
            if (this.MappedValues != null)
            {
                if (this.AllowedValues == null)
                {
                    throw new Exception(string.Format("'MappedValue' should be use with 'AllowedValue' for the attribute '{0}'",
                                                      this.Name));
                }

                valueToSet = this.MappedValues[index];
            }
            // We don't use the regular Converter for Enumerations, because we want them to be case insensitive
            else if (wantedType.BaseType == typeof(System.Enum))
            {
                // The name Parse is misguiding, the function converts 'String' to 'Enumeration type'
                valueToSet = System.Enum.Parse(wantedType, stringValue, true);
            }
            else
            {
                // If the stringValue is empty then the default value will be assigned by creating an instance with Activator
                // Only for value types, for classes this would be very risky
                try
                {
                    // An empty string gives the type's default. For example, "" for int becomes 0.
                    // A reference type gets no default and is converted from the string as is.
                    if (string.IsNullOrEmpty(stringValue) && wantedType.IsValueType)
                    {
                        valueToSet = Activator.CreateInstance(wantedType);
                    }
                    else
                    {
                        // Parsing uses the invariant culture, so "1.5" reads as one and a half on
                        // every machine.
                        valueToSet = Convert.ChangeType(stringValue, wantedType, CultureInfo.InvariantCulture);
                    }
                }
                catch (Exception)
                {
                    // The original exception is dropped, and only the attribute name and value are
                    // reported.
                    throw new Exception(string.Format("Invalid value for the attribute '{0}' : '{1}'",
                                                      this.Name,
                                                      stringValue));
                }
            }

            return valueToSet;
        }

        /// <summary>
        /// Gets the index of the value in the allowed values.
        /// </summary>
        /// <param name="value">The value to set.</param>
        /// <returns>
        /// The index of value in selected AllowedValues.
        /// </returns>
        public int GetIndexInAllowedValues(string value)
        {
            // With no restriction every value is accepted and reported at index 0.
            if (this.AllowedValues == null)
            {
                return 0;
            }

            for (int i = 0; i < this.AllowedValues.Length; i++)
            {
                string allowedValue = this.AllowedValues[i];
                // Compares ignoring case with the current culture, unlike the invariant parsing.
                if (string.Compare(allowedValue, value, true) == 0)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Sets the associated property value.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="property">The property.</param>
        /// <param name="stringValue">The value to set.</param>
        public void SetAssociedPropertyValue(Tag obj, PropertyInfo property, string stringValue)
        {
            // Multiple values are split on '|' and trimmed. For example, "a | b" gives ["a","b"].
            if (this.MultipleValue)
            {
                if (!property.PropertyType.IsArray)
                    throw new Exception(string.Format("To use MultipleValue on an attribute you have to use an array with it. Attribute '{0}' isn't an array",
                                                      this.Name));

                // Split all the value
                string[] stringValues = stringValue.Split('|');
                string[] trimedValues = stringValues.Select(s => s.Trim()).ToArray();

                Type typeElement = property.PropertyType.GetElementType();
                // The array is filled through Array.SetValue, so value-type elements such as
                // int[] work as well as reference-type elements.
                Array convertedValues = Array.CreateInstance(typeElement, trimedValues.Count());
                // Each element is checked and cast on its own, so one bad element rejects the
                // whole list.
                for (int i = 0; i < trimedValues.Count(); i++)
                {
                    object convertedValue = CheckAndCastValue(trimedValues[i], typeElement);
                    convertedValues.SetValue(convertedValue, i);
                }

                property.SetValue(obj, convertedValues, null);
                return;
            }

            object valueToSet = CheckAndCastValue(stringValue, property.PropertyType);
            property.SetValue(obj, valueToSet, null);
        }

        #region Properties
        

        /// <summary>
        /// What are the possible values for this attribute ? If this is null, there are not any possible restriction.
        /// </summary>
        /// <value>
        /// The allowed values.
        /// </value>
        public string[] AllowedValues { get; set; }

        /// <summary>
        /// Gets or sets the mapped values.
        /// </summary>
        /// <value>
        /// The mapped values.
        /// </value>
        public object[] MappedValues { get; set; }
        /// <summary>
        /// When true, the property must be an array and the XML value holds '|'-separated items.
        /// </summary>
        public bool MultipleValue { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Is this attribute mandatory ?
        /// </summary>
        /// <value>
        /// The mandatory.
        /// </value>
        public bool Mandatory { get; set; }

        /// <summary>
        /// What is the default value for this attribute ?
        /// </summary>
        /// <value>
        /// The default value.
        /// </value>
        public object DefaultValue { get; set; }

        ///<summary>
        /// Does contain a DataDefinition that have to be fetch in the xml node
        ///</summary>  
        public bool DataDefinition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="XmlAttributeAttribute"/> is public.
        /// </summary>
        /// <value>
        ///   <c>true</c> if public; otherwise, <c>false</c>.
        /// </value>
        public bool Public { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }
        #endregion
    }
}
