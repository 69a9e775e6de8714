using System.Collections.Generic;
using Melmedex.Utilities.Sdk;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Interfaces.DataModel
{
    /// <summary>
    /// Interface for data model UserObjects
    /// </summary>
    public interface IUserObjectDataModel
    {
        /// <summary>
        /// Returns the user objects
        /// </summary>
        [Published]
        IEnumerable<IUserObject> UserObjects { get; }
    }
}
