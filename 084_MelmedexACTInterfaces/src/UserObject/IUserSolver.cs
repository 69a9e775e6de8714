using System;

using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserObject
{
    /// <summary>
    /// This interface describes a user solver object.  It is the primary interface used to communicate
    /// from a script (or the svb.xml file) to the object itself.
    /// </summary>
    [PublishedAttribute]
    [PublishedApplication("Mechanical")]
    public interface IUserSolver : IUserObject, IDataModelObject
    {
        /// <summary>
        /// Gets the analysis type associated with this solver.  Analysis types include MSUP, Transient etc.
        /// </summary>
        [PublishedAttribute]
        String AnalysisType { get; }
        /// <summary>
        /// Gets the physics type associated with this solver.
        /// </summary>
        [PublishedAttribute]
        String PhysicsType { get; }
    }
}
