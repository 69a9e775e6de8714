using System;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.Application.Model
{
    /// <summary>
    /// Names an object of the host application: its type, and its name where the type alone
    /// does not tell which object.
    /// </summary>
    [Serializable]
    public class ObjectIdentifier
    {
        public ObjectIdentifier(ObjectTypeEnum objectType, string name = null)
        {
            ObjectType = objectType;
            Name = name;
        }

        public ObjectTypeEnum ObjectType { get; private set; }

        public string Name { get; private set; }

        public bool AreEqual(ObjectIdentifier other)
        {
            return other != null && other.ObjectType == ObjectType && string.Equals(other.Name ?? "", Name ?? "", StringComparison.Ordinal);
        }
    }
}
