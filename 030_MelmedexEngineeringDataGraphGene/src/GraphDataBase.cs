/*
 * Base for graph-data extensions: a derived class implements UpdateGraphData to produce tabular
 * data for a key, and the base supplies defaults for keys, validation and curve styles, plus table
 * helpers. GetSourceKeys yields one key per property data reachable from the reference,
 * GetVariableStyles gives each dependent of each table the next palette colour, and the protected
 * helpers add variables, read converted values, append data, clear rows and find another property
 * data of the same material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melviren.TabularData;
using Melmedex.EngineeringData.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Util = Melmedex.EngineeringData.Commands.Util;
using Melmedex.EngineeringData.Material;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.GraphGeneration
{
    /// <summary>
    /// This is a base class for implementing a custom IGraphData extensions.
    /// The class can be derived from to implement a data analysis for
    /// generating the graphable data, for supporting graphing.
    /// </summary>
    public abstract class GraphDataBase : IGraphData2
    {
        #region Protected Methods
        /// <summary>
        /// Updates the graph data 
        /// </summary>
        /// <param name="context"> 'IFullcontext'</param>
        /// <param name="sourceKey"> 'SourceKey'</param>
        /// <returns></returns>
        public abstract ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey);

        #endregion
        #region IGraphData2 Members

        /// <summary>
        ///  Returns a list of source data entities evaluated from the SourceReference.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="drSourceData"></param>
        /// <returns></returns>
        public virtual List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            // Empty when the reference binds as neither a property nor a property data.
            List<SourceKey> generatedSourceKeys = new List<SourceKey>();

            IMaterialProperty property = context.Project.TryBind<IMaterialProperty>(drSourceData);
            if (property != null)
            {
                // get the property datas
                foreach (IMaterialPropertyData propData in property.MaterialPropertyDatas)
                {
                    DataReference propDataDataRef = DataModel.Addin.GetPropertyDataDataReference(propData);
                    // One key per table of the property, built from the table's own reference.
                    SourceKey synthesized = new SourceKey(propDataDataRef, null, true);
                    generatedSourceKeys.Add(synthesized);
                }
            }

            // A reference that is itself a property data adds one key for it.
            IMaterialPropertyData propData1 = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            if (propData1 != null)
            {
                SourceKey synthesized = new SourceKey(drSourceData, null, true);
                generatedSourceKeys.Add(synthesized);
            }
            return generatedSourceKeys;
        }

        /// <summary>
        /// Returns the validation type of the graph data
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceKey"></param>
        /// <returns></returns>
        public virtual GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey)
        {
            // UI is the default; derived classes may override it.
            return GraphValidationType.UI;
        }

        public virtual List<VariableStyle> GetVariableStyles(IFullContext context, DataReference chartedDataRef)
        {
            IMaterialProperty dataReference = context.Project.TryBind<IMaterialProperty>(chartedDataRef);
            // No styles are produced for a reference that does not bind as a property or whose
            // property has no tables.
            if (dataReference == null || dataReference.MaterialPropertyDatas.Count == 0)
            {
                return null;
            }
            
            // PPIndex counts dependents across all tables, so each curve gets the next palette
            // colour; the palette wraps around when there are more dependents than colours.
            int PPIndex = 0;
            List<VariableStyle> generatedStyles = new List<VariableStyle>();
            foreach (IVariableTable sortedDataObject in dataReference.MaterialPropertyDatas)
            {
                for (int SPIndex = 0; SPIndex < sortedDataObject.Dependents.Count; SPIndex++)
                {
                    VariableStyle style = VariableStyle.DefaultStyle.Clone;
                    // Styles follow the order of tables and their dependents, e.g. tables with 2
                    // and 3 dependents take palette indexes 0 to 4, and with a four-colour palette
                    // the fifth curve reuses colour 0.
                    style.LineColors = style.FillColors = 
                    new List<Melmedex.Utilities.Color>() { VariableStyle.ColorPallette[PPIndex++ % VariableStyle.ColorPallette.Count()] };

                    generatedStyles.Add(style);
                }
            }

            return generatedStyles;
        }

        public virtual DataReference UpdateChartReference(IFullContext context, SourceKey sourceKey)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region Private members
        // Handy Helper functions

        protected IDataVariable AddVariable(IVariableTable generatedTable, string variableName, string quantityType, bool IsDependent)
        {
            // Creates the variable in the table; IsDependent selects dependent or independent.
            return generatedTable.Variables.AddNew(variableName, IsDependent, quantityType);
        }

        protected double GetVariableValue(IVariableTable currentTable, string variableName, uint index, string unit)
        {
            // Any exception in the lookup or conversion below, such as an unknown variable name or
            // an index past the data, makes the method return 0.0.
            double value = 0.0;
            try
            {
                IDataVariable temp = currentTable.GetVariableByType(variableName);
                value = temp.GetConvertedDatum(index, unit, true).Value;
                return value;
            }
            catch
            {
                return value;
            }
        }

        protected void SetVariableValue(IDataVariable currentVariable, double value, string unit)
        {
            // Appends a new datum at the end of the variable's data, so repeated calls fill rows
            // in call order.
            currentVariable.DatumColl.AddNew().SetValue(value, unit);
        }

        protected void CleanVariableTable(IVariableTable varTable)
        {
            if (varTable.RowsCount > 0)
            {
                // Removes rows 0 through RowsCount - 1, e.g. 5 rows give RemoveRows(0, 4); the
                // guard keeps the unsigned end index from being computed for an empty table.
                varTable.RemoveRows(0, (uint)(varTable.RowsCount - 1), false);
            }
        }

        /// <summary>
        /// Walks from the table to its property-data reference, the owning material, the material's
        /// property of type propName, and then the property data matching propDataName and a
        /// qualifier built from definition and behavior.
        /// </summary>
        protected IVariableTable GetDependencyVariableTable(
            IFullContext context, IVariableTable currentTable,
            string propName, string propDataName, string definition, string behavior)
        {
            if (currentTable != null)
            {
                // Find the container. 
                DataReference currentPropertyDataRef = DataModel.Addin.GetPropertyDataDataReference(currentTable);
                if (currentPropertyDataRef != null)
                {
                    DataReference currentMaterialDataRef = Util.GetOwnerMaterial(context, currentPropertyDataRef);
                    if (currentMaterialDataRef != null)
                    {
                        IMaterial currentMaterial = context.Project.TryBind<IMaterial>(currentMaterialDataRef);
                        if (currentMaterial != null)
                        {
                            IMaterialProperty currentPropName = currentMaterial.GetPropertyByType(propName);
                            if (currentPropName != null)
                            {
                                return currentPropName.GetMaterialPropertyDataByQualifier(propDataName,
                                            QualifierCollHelper.CreateQualifierColl(definition, behavior));
                            }
                        }
                    }
                }
            }
            // Null when the table is null or any step of the walk finds nothing.
            return null;
        }
        #endregion
    }
}
