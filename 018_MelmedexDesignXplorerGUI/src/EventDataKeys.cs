/*
 * Holds eight constant string keys for chart, coordinate label, entity, model, qualifier, tag,
 * view and visible entries, each valued as its name without the DataKey suffix.
 */
namespace Melmedex.DesignXplorer.GUI
{
    internal static class EventDataKeys
    {
        public const string ChartDataKey = "Chart";
        public const string CoordinateLabelDataKey = "CoordinateLabel";
        public const string EntityDataKey = "Entity";
        public const string ModelDataKey = "Model";
        public const string QualifierDataKey = "Qualifier";
        public const string TagDataKey = "Tag";
        public const string ViewDataKey = "View";
        public const string VisibleDataKey = "Visible";
    }
}
