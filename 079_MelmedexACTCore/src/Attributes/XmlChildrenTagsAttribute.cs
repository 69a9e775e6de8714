using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining an Xml node.
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    /// <remarks>A few notes. The Property itself is an instance of a C# Class.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class XmlChildrenTagsAttribute : Attribute
    {
        /// <summary>
        /// Gets the type of the child.
        /// </summary>
        /// <value>
        /// The type of the child.
        /// </value>
        public Type ChildType { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="XmlChildrenTagsAttribute"/> is mandatory.
        /// </summary>
        /// <value>
        ///   <c>true</c> if mandatory; otherwise, <c>false</c>.
        /// </value>
        public bool Mandatory
        {
            // Mandatory means MinOccurence is above zero.
            get { return (MinOccurence > 0); }
            // Assigning true sets MinOccurence to 1; assigning false sets it to 0.
            set { MinOccurence = value ? 1 : 0; }
        }

        /// <summary>
        /// Gets or sets the min occurence.
        /// </summary>
        /// <value>
        /// The min occurence.
        /// </value>
        /// <remarks>If the value is -1 then there is not any specified min.</remarks>
        public int MinOccurence { get; set; }

        /// <summary>
        /// Gets or sets the max occurence.
        /// </summary>
        /// <value>
        /// The max occurence.
        /// </value>
        /// <remarks>If the value is -1 then there is not any specified max.</remarks>
        public int MaxOccurence { get; set; }

        /// <summary>
        /// Gets or sets the real parent.
        /// </summary>
        /// <value>
        /// The real parent.
        /// </value>
        /// <remarks>By default, the parent is the xmlTag in which the attribute is defined</remarks>
        public Type RealParent { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlChildrenTagsAttribute"/> class.
        /// </summary>
        public XmlChildrenTagsAttribute() : this(null) { }

        /// <summary>
        /// Defaults: optional (min 0) and unbounded (max -1).
        /// </summary>
        public XmlChildrenTagsAttribute(Type type)
        {
            this.ChildType = type;
            this.MinOccurence = 0;
            this.MaxOccurence = -1;
            this.RealParent = null;
        }
    }
}
