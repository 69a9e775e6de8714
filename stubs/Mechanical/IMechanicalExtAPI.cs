// Stand-in of the structural editor's extension API interfaces (see README): the members 096/097 call.
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.Analysis;
using Melmedex.ACT.Interfaces.DataModel;
using Melmedex.ACT.Interfaces.Graphics;
using Melmedex.ACT.Interfaces.UserObject;

namespace Melmedex.ACT.Interfaces.Mechanical
{
    /// <summary>The structural editor's data model as the extensions see it.</summary>
    public interface IMechanicalDataModel : IGeoDataModel, IMeshDataModel, IAnalysisDataModel, IUserObjectDataModel
    {
        string CurrentUnitFromQuantityName(string quantityName);
        dynamic Project { get; }
    }

    public partial interface IMechanicalExtAPI : IExtAPI
    {
        IMechanicalDataModel DataModel { get; }
        IMechanicalApplication Application { get; }
        IGraphics Graphics { get; }
        ISelectionManager SelectionManager { get; }
        bool UsesStandaloneResultReaderImplementation { get; set; }
    }

    public partial interface IMechanicalUserLoad : IUserLoad
    {
        IAnalysis Analysis { get; }
        void SetDefaultSelection(ISelectionInfo selection, bool notify);
    }

    public partial interface IMechanicalUserObject : IUserObject
    {
        IAnalysis Analysis { get; }
    }

    /// <summary>The custom solver object of an analysis (an object of the analysis, as 096's controllers take it).</summary>
    public partial interface IMechanicalUserSolver : IUserSolver, IMechanicalUserObject
    {
    }
}
