// Stand-in of the design exploration extension API (see README): written from its callers.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>What an extension's optimizer tells of its convergence criteria: groups of curves, their labels and axes.</summary>
    public interface IConvergenceDescription
    {
        int NumberOfGroups { get; }

        string Unit { get; }

        string Quantity { get; }

        string XAxisLabel { get; }

        string YAxisLabel { get; }

        int get_NumberOfCurves(int idxGroup);

        string get_GroupLabel(int idxGroup);

        string get_CurveLabel(int idxCurve);

        enumCurveType get_CurveType(int idxCurve);

        Melviren.ComponentSystem.IListCpp IndexOfCurvesSupportingFeasibility { get; }
    }
}
