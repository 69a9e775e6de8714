using System;
using Melmedex.ACT.Core.Xml;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining Xml tags.
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    /// <remarks>A few notes. The Property itself is an instance of a C# Class.
    /// </remarks>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class XmlTagAttribute : Attribute
    {
        /// <summary>
        /// Public with no description and no ValueName unless named arguments set them.
        /// </summary>
        public XmlTagAttribute(string name)
        {
            this.Name = name;
            this.ValueName = null;
            this.Public = true;
            this.Description = "";
        }

        #region Properties
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the value.
        /// </summary>
        /// <value>
        /// The name of the value.
        /// </value>
        public string ValueName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="XmlTagAttribute"/> is public.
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
