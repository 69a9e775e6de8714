using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining a property as the default property.
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class XmlDefaultAttribute : Attribute
    {
    }
}
