using Melmedex.ACT.Interfaces.UserObject;
using System;


namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining TargetObjects.
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TargetObjectAttribute : Attribute
    {
        /// <summary>
        /// Gets the type of the target object.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public ObjectTypeEnum Type { get; private set; }

        /// <summary>
        /// Gets the possible location of the target object.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        public ObjectLocationEnum Location { get; private set; }

        /// <summary>
        /// Leaves the location unspecified.
        /// </summary>
        public TargetObjectAttribute(ObjectTypeEnum type)
            : this(type, ObjectLocationEnum.Default)
        {
        }

        /// <summary>
        /// Not a default target, and ApplyTo is unset, unless they are given as named arguments.
        /// </summary>
        public TargetObjectAttribute(ObjectTypeEnum type, ObjectLocationEnum location)
        {
            this.Type = type;
            this.Location = location;
            this.IsDefault = false;
            this.ApplyTo = null;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="TargetObjectAttribute"/> is default.
        /// </summary>
        /// <value>
        ///   <c>true</c> if default; otherwise, <c>false</c>.
        /// </value>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Gets or sets the apply to.
        /// </summary>
        /// <value>
        /// The apply to.
        /// </value>
        public string ApplyTo { get; set; }
    }
}
