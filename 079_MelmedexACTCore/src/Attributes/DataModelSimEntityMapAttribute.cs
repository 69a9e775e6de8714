using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// Attribute used to identify which SimEntity the SimData.SimEntity corresponds to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    class DataModelSimEntityMapAttribute : Attribute
    {
        /// <summary>
        /// Name of the mapped SimEntity class.
        /// </summary>
        public string ClassName { get; set; }

        public DataModelSimEntityMapAttribute(string className)
        {
            // Only internal code can apply this attribute.
            this.ClassName = className;
        }
    }
}
