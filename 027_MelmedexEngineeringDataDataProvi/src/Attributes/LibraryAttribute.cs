/*
 * Records a unique ID and an optional display name on a class; several may be attached to one
 * class, and the one-argument constructor leaves DisplayName empty.
 */
using System;

namespace Melmedex.EngineeringData.DataProvider.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple=true, Inherited = true)]
    public sealed class LibraryAttribute :Attribute
    {
        public readonly string UniqueID;
        public readonly string DisplayName;

        public LibraryAttribute(string uniqueID, string displayName)
        {
            this.UniqueID = uniqueID;
            this.DisplayName = displayName;
        }

        public LibraryAttribute(string uniqueID)
        {
            this.UniqueID = uniqueID;
            this.DisplayName=string.Empty;
        }
    }
}
