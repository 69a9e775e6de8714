using System;

namespace Melmedex.ACT.AppBuilder.Attributes
{
    /// <summary>
    /// Declares the default name and image of an entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class IDEEntityAttribute : Attribute
    {
        /// <summary>
        /// An omitted image is stored as an empty string, not null.
        /// </summary>
        public IDEEntityAttribute(string defaultName, string defaultImage = "")
        {
            DefaultName = defaultName;
            DefaultImage = defaultImage;
        }

        public string DefaultName { get; private set; }

        public string DefaultImage { get; private set; }
    }
}
