using System.Collections.Generic;
using System.Collections.ObjectModel;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// Exposes a list of instances with a name associated.
    /// </summary>
    [PublishedAttribute]
    [Melmedex.ACT.Interfaces.System.PublishedApplication("All")]
    public interface INamedCollection<T> : IList<T>
    {
        /// <summary>
        /// Gets the object instance associated with the given name.
        /// </summary>
        /// <param name="name">The name.</param>
        [PublishedAttribute]
        T this[string name]
        {
            // Looks up by name, alongside the integer index that comes from IList.
            get;
        }

        /// <summary>
        /// Gets all the names associated with each instance in the collection.
        /// </summary>
        /// <value>The names.</value>
        [PublishedAttribute]
        ReadOnlyCollection<string> Names {
            // A read-only snapshot, so callers cannot rename entries through it.
            get;
        }
    }
}
