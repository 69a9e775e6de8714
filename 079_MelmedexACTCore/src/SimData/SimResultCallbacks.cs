using System.Collections.Generic;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Core.SimData
{
    /// <summary>
    /// The callbacks a result's controller class implements to give the values of the result.
    /// </summary>
    public interface SimResultCallbacks
    {
        /// <summary>
        /// The values of the result on a mesh entity (node or element) of the id.
        /// </summary>
        IEnumerable<double> getvalue(IUserObject entity, int meshId);
    }
}
