// Stand-in of the Melviren tabular data interop (see README): written from the EngineeringData chart generators.
namespace Melviren.TabularData
{
    public partial interface IVariableInfo
    {
        bool Dependent { get; }
        string Unit { get; }
        string QuantityType { get; }
    }
}
