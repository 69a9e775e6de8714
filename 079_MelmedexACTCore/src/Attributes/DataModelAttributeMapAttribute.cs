using System;


namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// Attribute used to identify which attribute of the simEntity the property corresponds to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DataModelAttributeMapAttribute : Attribute
    {
        /// <summary>
        /// Name of the simEntity attribute this property maps to.
        /// </summary>
        public string PropertyName { get; set; }

        public DataModelAttributeMapAttribute(string propertyName)
        {
            // Stored as given. Callers decide on case.
            this.PropertyName = propertyName;
        }
    }
}
