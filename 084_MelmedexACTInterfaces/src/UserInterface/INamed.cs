using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Object which can be referenced by its name.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("All")]
    public interface INamed
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        [PublishedAttribute]
        string Name
        {
            // The key used when looking this object up in an INamedCollection.
            get;
        }
    }
}
