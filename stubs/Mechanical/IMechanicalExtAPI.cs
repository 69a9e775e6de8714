// Stand-in of the structural editor's extension API interfaces (see README): the members 096/097 call.
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Interfaces.Mechanical
{
    /// <summary>The structural editor's data model as the extensions see it.</summary>
    public interface IMechanicalDataModel : IGeoDataModel, IMeshDataModel, IAnalysisDataModel, IUserObjectDataModel
    {
    }

    public partial interface IMechanicalExtAPI : IExtAPI
    {
        IMechanicalDataModel DataModel { get; }
    }

    public partial interface IMechanicalUserLoad : IUserLoad
    {
    }

    public partial interface IMechanicalUserObject : IUserObject
    {
    }

    /// <summary>The custom solver object of an analysis.</summary>
    public partial interface IMechanicalUserSolver : IUserSolver
    {
        IAnalysis Analysis { get; }
    }
}
