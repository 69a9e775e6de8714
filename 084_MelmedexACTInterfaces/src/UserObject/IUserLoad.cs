using System;

using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// This is a type of user object used in analyses for loads and supports.  Derivative
    /// classes inherit from this interface.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("Mechanical")]
    public interface IUserLoad : IUserObject, IDataModelObject
    {
        /// <summary>
        /// Gets and sets the integer value (color) for this load or support.  This value is the same as the (X &lt;&lt; 16) + (Y &lt;&lt; 8) + Z
        /// where X, Y and Z are the RGB values.  (R == X, G == Y, B == Z)
        /// </summary>
        [PublishedAttribute]
        Int32 Color { get; set; }
        /// <summary>
        /// Gets whether or not this load is a load or support
        /// </summary>
        [PublishedAttribute]
        Boolean IsLoad { get; }
        /// <summary>
        /// Gets whether or not this load is a load or suppot.
        /// </summary>
        [PublishedAttribute]
        Boolean IsSupport { get; }
        /// <summary>
        /// Gets and sets whether or not this load or suppot object is currently suppressed.
        /// </summary>
        [PublishedAttribute]
        Boolean Suppressed { get; set; }
        /// <summary>
        /// Creates a new child object of the passed name.
        /// </summary>
        /// <param name="name">The name of the object to create</param>
        /// <returns>The interface of the object created.</returns>
        [PublishedAttribute]
        IUserLoad CreateChild(String name);
    }
}
