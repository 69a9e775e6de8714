using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// Attribute used to explicitly ignore some children of SimEntities.Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    class XmlIgnoreChildAttribute : Attribute
    {
        /// <summary>
        /// Name of the child tag to skip.
        /// </summary>
        public string ChildName { get; set; }

        public XmlIgnoreChildAttribute(string childName)
        {
            // Only internal code can apply this attribute.
            this.ChildName = childName;
        }
    }
}
