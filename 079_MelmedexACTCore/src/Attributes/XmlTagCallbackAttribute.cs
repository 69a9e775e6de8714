using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining Xml callbacks.
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    /// <remarks>A notes. The Property itself is an instance of a C# Class.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class XmlTagCallbackAttribute : XmlChildrenTagsAttribute
    {

        /// <summary>
        /// Gets or sets the type of the callback.
        /// </summary>
        /// <value>
        /// The type of the callback.
        /// </value>
        public Type CallbackType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="XmlTagCallbackAttribute"/> is public.
        /// </summary>
        /// <value>
        ///   <c>true</c> if public; otherwise, <c>false</c>.
        /// </value>
        public bool Public { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="XmlTagCallbackAttribute"/> is obsolete.
        /// </summary>
        /// <value>
        ///   <c>true</c> if obsolete; otherwise, <c>false</c>.
        /// </value>
        public bool Obsolete { get; set; }

        /// <summary>
        /// Gets or sets the obsolete message.
        /// </summary>
        /// <value>
        /// The obsolete message.
        /// </value>
        public string ObsoleteMessage { get; set; }

        /// <summary>
        /// Callback tags are always parented under XmlDataModel.Callbacks.
        /// </summary>
        public XmlTagCallbackAttribute(string name)
        {
            // This Name hides any inherited one. AttributeHelper matches controller members on it,
            // lowered.
            this.Name = name;
            this.RealParent = typeof(XmlDataModel.Callbacks);
            this.Obsolete = false;
            this.ObsoleteMessage = "";
            // Optional and unbounded, from the base constructor.
            this.Public = true;
        }
    }
}
