// Missing from the first commit (the EngineeringData command assembly): the rest of the selection tag, written from
// the calls of the GUI add-in (031): the tags its detail, table and chart views put on their rows and cells.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melviren.TabularData;

namespace Melmedex.EngineeringData
{
    public partial class SelectionTag
    {
        /// <summary>A property (data) of a material, with the qualifiers of its data: the definition method and the
        /// behavior are read from them. The detail view hands a property row its references from the top down (the
        /// material, then the property) and no kind (NotApplicable): the tag is then the property's (kind Property),
        /// with the property's active data. A tag of a property data has the first chart source key of that data (the
        /// chart controller shows the chart of the source key of the tag selected in the Property view).</summary>
        public SelectionTag(IQueryContext context, DataReference propertyDataReference, DataReference propertyDataDataReference,
            IQualifierColl qualifierColl, ESelectionType selectionType)
            : this(propertyDataReference, propertyDataDataReference, selectionType)
        {
            QualifierColl = qualifierColl;
            if (selectionType == ESelectionType.NotApplicable && propertyDataDataReference != null
                && propertyDataDataReference.Type == DataModel.MaterialPropertyDataObject.EntityType)
            {
                PropertyDataReference = propertyDataDataReference;
                SelectionType = ESelectionType.Property;
                Melmedex.EngineeringData.Material.IMaterialProperty property = context.Project.TryBind<Melmedex.EngineeringData.Material.IMaterialProperty>(propertyDataDataReference);
                Melmedex.EngineeringData.Material.IMaterialPropertyData active = property == null ? null : property.ActiveMaterialPropertyData;
                PropertyDataDataReference = active == null ? null : DataModel.Addin.GetPropertyDataDataReference(active);
            }
            IProtectedContext protectedContext = context as IProtectedContext;
            if (PropertyDataDataReference != null && PropertyDataDataReference.Type == DataModel.MaterialPropertyDataDataObject.EntityType
                && protectedContext != null)
                SourceKey = GraphingManager.Instance.GetSourceKeysForSourceData(protectedContext, PropertyDataDataReference, true).FirstOrDefault();
        }

        /// <summary>A variable (column) of the data the parent tag stands for.</summary>
        public SelectionTag(IQueryContext context, SelectionTag parent, DataReference variableDataReference, ESelectionType selectionType)
            : this(parent, selectionType)
        {
            VariableDataReference = variableDataReference;
        }

        /// <summary>The curve fit of a curve-fit engine on the data the parent tag stands for.</summary>
        public SelectionTag(IQueryContext context, SelectionTag parent, CurveFitRegistry curveFitRegistry)
            : this(parent, ESelectionType.CurveFit)
        {
            CurveFitRegistry = curveFitRegistry;
        }

        /// <summary>A table of a property data (named by its data reference) under a property.</summary>
        public SelectionTag(IQueryContext context, DataReference propertyDataDataReference, DataReference propertyDataReference)
            : this(propertyDataReference, propertyDataDataReference, ESelectionType.NormalSelection)
        {
        }

        /// <summary>One qualifier of the data the parent tag stands for.</summary>
        public SelectionTag(SelectionTag parent, string qualifierName)
            : this(parent, ESelectionType.Qualifier)
        {
            QualifierName = qualifierName;
            Qualifier = parent.QualifierColl == null ? null : parent.QualifierColl.GetByName(qualifierName);
        }

        private SelectionTag(SelectionTag parent, ESelectionType selectionType)
            : this(parent.PropertyDataReference, parent.PropertyDataDataReference, selectionType)
        {
            QualifierColl = parent.QualifierColl;
            SourceKey = parent.SourceKey;
            VariableDataReference = parent.VariableDataReference;
            CurveFitRegistry = parent.CurveFitRegistry;
            ResponseFunction = parent.ResponseFunction;
            DataSetIndex = parent.DataSetIndex;
            DefinitionIndex = parent.DefinitionIndex;
            CurveNumber = parent.CurveNumber;
        }

        public IQualifierColl QualifierColl { get; set; }

        /// <summary>The definition method of the data (its "Definition" qualifier).</summary>
        public string DefinitionMethod { get { return Qualification(QualifierCollHelper.DEFINITION_METHOD); } }

        /// <summary>The behavior of the data (its "Behavior" qualifier).</summary>
        public string Behavior { get { return Qualification(QualifierCollHelper.BEHAVIOR); } }

        public string QualifierName { get; private set; }

        public IQualifier Qualifier { get; private set; }

        public DataReference VariableDataReference { get; set; }

        public CurveFitRegistry CurveFitRegistry { get; set; }

        /// <summary>The property data a response function's node belongs to.</summary>
        public DataReference ResponseFunction { get; set; }

        /// <summary>The data set (the "Data Set" qualifier's value) the tag stands in.</summary>
        public int DataSetIndex { get; set; }

        /// <summary>The place of the definition in the toolbox catalogue.</summary>
        public int DefinitionIndex { get; set; }

        /// <summary>The name of the table (or cell) of the data the tag shows; empty for the data itself.</summary>
        public string TableCellName { get; private set; }

        /// <summary>The name of the row of the property view the tag was last shown in.</summary>
        public string CurrentSpecCellName { get; set; }

        /// <summary>The curve of a chart the tag stands for; -1 for none.</summary>
        public int CurveNumber { get; set; } = -1;

        /// <summary>The selection kind, whose low bits say whether the detail view shows more under it.</summary>
        public ESelectionType CheckForExtendedSelection { get { return SelectionType; } }

        /// <summary>The same data under a table name and another kind.</summary>
        public SelectionTag Clone(string tableCellName, ESelectionType selectionType)
        {
            return new SelectionTag(this, selectionType) { TableCellName = tableCellName };
        }

        /// <summary>A variable of the same data (with other qualifiers when given) under another kind.</summary>
        public SelectionTag Clone(DataReference variableDataReference, IQualifierColl qualifierColl, ESelectionType selectionType)
        {
            var clone = new SelectionTag(this, selectionType) { VariableDataReference = variableDataReference, TableCellName = TableCellName };
            if (qualifierColl != null) clone.QualifierColl = qualifierColl;
            return clone;
        }

        /// <summary>As <see cref="Clone(DataReference, IQualifierColl, ESelectionType)"/>, with a copy of the qualifiers.</summary>
        public SelectionTag DeepClone(DataReference variableDataReference, IQualifierColl qualifierColl, ESelectionType selectionType)
        {
            SelectionTag clone = Clone(variableDataReference, qualifierColl, selectionType);
            if (clone.QualifierColl != null) clone.QualifierColl = QualifierCollHelper.CreateQualifierColl(clone.QualifierColl.ToString());
            return clone;
        }

        private string Qualification(string name)
        {
            IQualifier qualifier = QualifierColl == null ? null : QualifierColl.GetByName(name);
            return qualifier == null ? string.Empty : qualifier.Qualification;
        }
    }
}
