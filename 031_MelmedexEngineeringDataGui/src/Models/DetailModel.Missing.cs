// Missing from the first commit: members of the detail model its other pieces call. The cell and node builders stand
// in the detail model under other names (DetailModel.PropertyCells.cs, DetailModel.VariableAndQualifierCells.cs, DetailModel.cs), which these hand on to.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.UI.Views;
using Melviren.TabularData;

namespace Melmedex.EngineeringData.Gui.Models
{
    public partial class DetailModel
    {
        protected IEnumerable<TableCellInfo> CreateAppendixCellsForProperty(TreeNodeInfo node, IQueryContext context, SelectionTag selectionTag, bool showSuppression)
        {
            return CreatePropertyCells(node, context, selectionTag, showSuppression);
        }

        protected IEnumerable<TableCellInfo> CreateAppendixCellsForPropertyData(TreeNodeInfo node, IQueryContext context, SelectionTag selectionTag, bool showSuppression)
        {
            return CreatePropertyDataCells(node, context, selectionTag, showSuppression);
        }

        protected IEnumerable<TableCellInfo> CreateAppendixCellsForQualifier(TreeNodeInfo node, IQueryContext context, SelectionTag selectionTag, IQualifier qualifier)
        {
            return GetQualifierCells(selectionTag, qualifier);
        }

        /// <summary>The cells of a row whose data are edited as a table (an options variable, a published table).</summary>
        protected IEnumerable<TableCellInfo> CreateAppendixCellsForTableVariable(TreeNodeInfo node, IQueryContext context, object tag)
        {
            return CreateTableCells(tag);
        }

        /// <summary>The Scale and Offset rows of each dependent variable of a table.</summary>
        protected IEnumerable<TreeNodeInfo> AddScaleAndOffsetNodes(IQueryContext context, SelectionTag selectionTag)
        {
            return GetPropertyNodes(context, selectionTag);
        }

        private string GetMaterialPropName(IMaterialProperty prop, IMaterialPropertyData propData)
        {
            return GetDisplayText(prop, propData);
        }

        /// <summary>The reference a row of a property data's table (its "Tabular", "Derive from", ... row, named by the
        /// table name) is tagged with: the property data's own, which holds the table.</summary>
        private DataReference AddTabularDataReferenceToPropertyDataDataReference(IQueryContext context, DataReference propertyDataDataReference, string tableName)
        {
            return propertyDataDataReference;
        }
    }
}
