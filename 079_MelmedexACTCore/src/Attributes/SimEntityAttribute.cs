using System;

namespace Melmedex.ACT.Core.Attributes
{
    /// <summary>
    /// An attribute defining SimEntities.
    /// Note: Used on the properties in the SpecificationX.cs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class SimEntityAttribute : XmlTagAttribute
    {
        /// <summary>
        /// Data definition type for the entity. It defaults to SimData.SimDataDefinition.
        /// </summary>
        public Type SimDataDefinitionType { get; set; }

        public SimEntityAttribute(string name) : base(name)
        {
            // The default is set here, and a named argument can override it.
            this.SimDataDefinitionType = typeof(SimData.SimDataDefinition);
        }
    }
}
