/*
 * Captures an entity type's IDEEntityAttribute together with its default name and image, read once
 * when the info is built.
 */
using System;
using System.Linq;
using Melmedex.ACT.AppBuilder.Attributes;

namespace Melmedex.ACT.AppBuilder
{
    public class IDEEntityInfo
    {
        public Type EntityType { get; private set; }

        public IDEEntityAttribute Attribute { get; private set; }

        public string DefaultName { get; private set; }

        public string DefaultImage { get; private set; }

        /// <summary>
        /// Constructor for IDEEntityInfo
        /// </summary>
        /// <param name="entityType">entity type to consider</param>
        public IDEEntityInfo(Type entityType)
        {
            EntityType = entityType;

            // Passing false counts only an attribute declared on the type itself. If there is
            // none, Attribute is null and the next line throws NullReferenceException.
            Attribute = (IDEEntityAttribute)entityType.GetCustomAttributes(typeof(IDEEntityAttribute), false).FirstOrDefault();

            DefaultName = Attribute.DefaultName;
            DefaultImage = Attribute.DefaultImage;
        }
    }
}
