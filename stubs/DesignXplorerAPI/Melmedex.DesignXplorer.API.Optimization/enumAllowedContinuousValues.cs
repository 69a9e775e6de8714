// Stand-in of the design exploration extension API (see README): the members its callers name; several spellings of one value stand for that value.
namespace Melmedex.DesignXplorer.API.Optimization
{
    /// <summary>Which values a continuous parameter may take in an optimization.</summary>
    public enum enumAllowedContinuousValues
    {
        Any,
        eCLV_AnyValue = Any,
        ManufacturableValues,
        Manufacturable = ManufacturableValues,
        ManufacturableContinuousValues = ManufacturableValues,
        eCLV_OnlyManufacturableValues = ManufacturableValues,
        SnapToGrid,
        GRID = SnapToGrid,
        ValuesOnGrid = SnapToGrid,
        auto_param_allowedval_ontheoptgrid = SnapToGrid
    }
}
