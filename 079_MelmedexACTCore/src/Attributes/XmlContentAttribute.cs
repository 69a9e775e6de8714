using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining Xml content in a Xml node.
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    /// <remarks>A few notes. The Property itself is an instance of a C# Class.
    /// </remarks>
    public class XmlContentAttribute : Attribute
    {
    }
}
