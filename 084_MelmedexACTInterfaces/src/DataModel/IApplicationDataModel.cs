using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Interfaces.DataModel
{
    /// <summary>
    /// Application level interface to the datamodel
    /// </summary>
    public interface IApplicationDataModel
    {
        /// <summary>
        /// Application name, something like "Mechanical"
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Collection of UserObjects in the datamodel
        /// </summary>
        IList<IUserObject> UserObjects { get; }
    }
}
