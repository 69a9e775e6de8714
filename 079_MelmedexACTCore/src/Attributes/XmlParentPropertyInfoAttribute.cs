using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining the "Parent" property of SimData.Entity.
    /// </summary>   
    /// <remarks>Note the a SimData.Entity's parent property knows the XML parent but not the SimData.Entity.</remarks>
    public class XmlParentPropertyInfoAttribute : Attribute
    {
    }
}
