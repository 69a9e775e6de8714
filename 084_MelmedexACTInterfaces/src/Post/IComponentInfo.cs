using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Post
{
    /// <summary>
    /// Information about a component of a result.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("Mechanical")]
    public interface IComponentInfo
    {
        /// <summary>
        /// Gets the name of the component.
        /// </summary>
        /// <value>The name.</value>
        [PublishedAttribute]
        string Name
        {
            // The key used when selecting components and when calling GetComponentInfo.
            get;
        }

        /// <summary>
        /// Gets the name of the quantity.
        /// </summary>
        /// <value>The name of the quantity.</value>
        [PublishedAttribute]
        string QuantityName
        {
            // Names the physical quantity that Unit is expressed in.
            get;
        }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>The unit.</value>
        [PublishedAttribute]
        string Unit
        {
            // Returned as a label string, not as a conversion factor.
            get;
        }
    }
}
