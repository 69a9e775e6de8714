using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Melmedex.ACT.Interfaces.UserInterface
{
    /// <summary>
    /// A panel built from XML, whose components are looked up by name or by path.
    /// </summary>
    public interface IPanel
    {
        IContainer Container
        {
            // The container in which this panel is shown.
            get;
        }

        string Layout
        {
            // The layout name from the panel's definition.
            get;
        }

        /// <summary>
        /// Get a component by its name.
        /// </summary>
        /// <param name="name">The name.</param>
        IComponentRenderer GetComponent(string name);

        /// <summary>
        /// Gets a component from its path relative to the current root component.
        /// </summary>
        /// <param name="path">The path.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        IComponentRenderer GetComponent(IEnumerable<string> path);
    }
}
