// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.CodeGeneration
{
    /// <summary>Marks a generated property as one the entity system exposes, with its access.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EntitySystemPropertyAttribute : Attribute
    {
        public EntitySystemPropertyAttribute(EntitySystemPropertyAccess access)
        {
            Access = access;
        }

        public EntitySystemPropertyAccess Access { get; }
    }

    public enum EntitySystemPropertyAccess
    {
        Editable
    }
}
