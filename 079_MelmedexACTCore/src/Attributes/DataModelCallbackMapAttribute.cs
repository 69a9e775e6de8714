using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// Attribute used to identify which callback of the simEntity the property corresponds to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class DataModelCallbackMapAttribute : Attribute
    {
        /// <summary>
        /// Callback name as written in the data model. AttributeHelper compares it in lower case.
        /// </summary>
        public string PropertyName { get; set; }

        public DataModelCallbackMapAttribute(string propertyName)
        {
            // AllowMultiple lets one field answer to several callback names.
            this.PropertyName = propertyName;
        }
    }
}
