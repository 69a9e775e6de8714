/*
 * Charts material property data whose table has a primary independent and exactly one further
 * independent, with one curve for each distinct value of that second independent. CanChart accepts
 * a property or a property data with such a table. GetSourceKeys emits, per table, one plain key
 * plus one key per distinct second-independent value, each holding that variable's reference and
 * value in its unique set. UpdateChart binds the key's property data and has
 * CreateChartedTabularData build a synthetic property with one sub-table per group. It then
 * registers that property, creates the chart on first use, and adds or updates one
 * registry-tracked curve per sub-table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Commands;
using Melviren.TabularData;

using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Util = Melmedex.EngineeringData.Commands.Util;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Utilities;
using Melmedex.Graphics.Commands;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Graphics.Data;

namespace Melmedex.EngineeringData.GraphGeneration
{
    /// <summary>
    /// Chart generator that groups material property data by the values of its
    /// secondary independent variable and draws one curve per group.
    /// </summary>
    public class DefaultGroupedGenerator : IChartPlugin
    {
        /// <summary>
        /// This function can be used to generate a temporary tabular data object
        /// at the display time, which uniquely refelects the grouping mechanism used
        /// to choose a subset of the selected material property data or variable.
        /// </summary>
        /// <param name="context"> 'IFullContext'</param>
        /// <param name="sourceKey">'sourceKey'</param>
        /// <param name="propData">'IVariableTable'</param>
        /// <returns></returns>
        private ITabularData CreateChartedTabularData(IFullContext context,
           SourceKey sourceKey, IVariableTable propData)
        {
            // Stays null, so the method returns null, unless the table has exactly one dependent,
            // a primary independent and exactly one other independent.
            ITabularData chartedTabularData = null;
            // Only tables with one dependent and one secondary independent variable are grouped.
            if (propData.Dependents.Count == 1 && propData.PrimaryIndependent != null
                 && propData.Independents.Count == 1)
            {
                // Synthetic property that collects the generated sub-tables; UpdateChart draws
                // each of its property datas as one curve.
                MaterialPropertyClass materialProperty_T_Synthetic = new MaterialPropertyClass();

                // Take the last member of the unique set.
                if (sourceKey.UniqueSet.Count > 0)
                {
                    // Only the final entry survives the loop, so with a two-entry unique set the
                    // grouper and value come from the second; GetSourceKeys builds sets with
                    // exactly one entry, so its keys pass their own value here.
                    DataReference grouper = null;
                    Quantity value = null;
                    foreach (KeyValuePair<DataReference, Quantity> unique_Kvp in (sourceKey.UniqueSet))
                    {
                        grouper = unique_Kvp.Key;
                        value = unique_Kvp.Value;
                    }

                    // Check if grouper and value are not null.
                    if (grouper != null && value != (Quantity)null)
                    {
                        // TryBind gives null when the reference is not a variable, which skips the
                        // filtered route and leaves the generic grouping below to build every
                        // group.
                        IDataVariable groupVariable = context.Project.TryBind<IDataVariable>(grouper);
                        if (groupVariable != null)
                        {
                            // Joins the variable's type name and the value's text with " : "; the
                            // same string is the filter argument and the single sub-table's name.
                            string variableValueStr = string.Format("{0} : {1}", groupVariable.TypeName, value.ToString());
                            // Looks up the tabular data that owns this property data in the source
                            // container; when none is found chartedTabularData stays null and the
                            // type test below fails.
                            DataReference ownerTabularDataReference = Util.GetOwnerProperty(context, sourceKey.SourceData.Container,
                                propData.ID);
                            // Get the owning tabular data.
                            if (ownerTabularDataReference != null)
                            {
                                chartedTabularData = context.Project.Bind<ITabularData>(ownerTabularDataReference); 
                            }
                            
                            // Check if the owner is a tabular data.
                            if (chartedTabularData is IFilterTabularData)
                            {
                                // If the data reference is a tabular data, then call the filter sheet
                                // function on top of it by passing the current sheet info. 
                                ITabularData subTabularData = (chartedTabularData as IFilterTabularData).FilterSheet(propData, variableValueStr);
                                // A null result from FilterSheet falls through to the generic
                                // grouping instead of returning an empty property.
                                if (subTabularData != null)
                                {
                                    // The filtered route yields exactly one sub-table, so a
                                    // grouped key charts a single curve.
                                    IVariableTable subPropData = materialProperty_T_Synthetic.MaterialPropertyDatas.AddNew();
                                    subPropData.TypeName = variableValueStr;

                                    // Read data from the 'ITabularData' for all the variables.
                                    PopulateChartedSheet(subTabularData, propData,
                                          subPropData);
                                    // Returns early so the generic grouping below does not also
                                    // add every group to the same synthetic property.
                                    return materialProperty_T_Synthetic;
                                }
                            }
                        }
                    }
                }
                
                // Reached when the key has no unique set, the grouper or value is missing, or the
                // filtered route produced nothing; it splits the table into one sub-table per
                // distinct value of the second independent, so a plain key charts all groups.
                IDataVariable primaryIndependent = propData.PrimaryIndependent;
                IDataVariable secondIndependent = propData.Independents.Get(0);
                IDataVariable dependent = propData.Dependents.Get(0);
                // Each entry of UniqueSet is a view of the rows sharing one value of the second
                // independent.
                ISortedVariableTable independentRow = propData.GetSortedRowSet(secondIndependent.TypeName);

                foreach (ISortedVariableTable currentVariableTable in independentRow.UniqueSet)
                {
                    // Order the data based on current first independant variable.
                    currentVariableTable.OrderBy = primaryIndependent.TypeName;

                    // One sub-table per group; its rows are copied from that group's view in
                    // primary-independent order.
                    IVariableTable subPropData = materialProperty_T_Synthetic.MaterialPropertyDatas.AddNew();

                    // Step 1
                    IDatum datum = currentVariableTable.GetDatum(0, secondIndependent.TypeName, string.Empty);
                    // Names the curve from the group's first row, e.g. variable "Temperature",
                    // value 20 and unit "C" give "Temperature : 20 [C]"; the invariant culture
                    // fixes the decimal separator and the bracket is dropped when the unit is
                    // empty.
                    subPropData.TypeName = secondIndependent.TypeName + " : " +
                        datum.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                        ((!string.IsNullOrEmpty(datum.Unit)) ? " [" + datum.Unit + "]" : string.Empty); ;

                    // Step 2
                    datum = currentVariableTable.GetDatum(0, primaryIndependent.TypeName, string.Empty);
                    // Copy of the primary independent whose default unit is the unit of the
                    // group's first row; the loop below requests every row of the group in that
                    // unit.
                    MaterialVariableClass tempPI = new MaterialVariableClass();
                    { tempPI.TypeName = primaryIndependent.TypeName; tempPI.DefaultUnits = datum.Unit;
                    tempPI.QuantityType = primaryIndependent.QuantityType; };
                    // False adds it as an independent; the dependent copy is added next with true.
                    subPropData.AddVariable(tempPI, false);

                    // Step 3
                    datum = currentVariableTable.GetDatum(0, dependent.TypeName, string.Empty);
                    // Same scheme for the dependent: its default unit comes from the group's first
                    // row.
                    MaterialVariableClass tempDep = new MaterialVariableClass();
                    { tempDep.TypeName = dependent.TypeName; tempDep.DefaultUnits = datum.Unit;
                    tempDep.QuantityType = dependent.QuantityType; };
                    subPropData.AddVariable(tempDep, true);

                    // step 3.5
                    subPropData.AddRows((uint)currentVariableTable.Count);

                    // Row i of the ordered view is written to row i of the sub-table, which
                    // AddRows has already sized to the group's count, and each datum is requested
                    // in the column's first-row unit.
                    for (int i = 0; i < currentVariableTable.Count; i++)
                    {
                        datum = currentVariableTable.GetDatum(i, primaryIndependent.TypeName, tempPI.DefaultUnits);
                        tempPI.SetDatum((uint)i, datum.Value, datum.Unit, false);

                        datum = currentVariableTable.GetDatum(i, dependent.TypeName, tempDep.DefaultUnits);
                        tempDep.SetDatum((uint)i, datum.Value, datum.Unit, false);
                    }
                }
                // For a plain key this holds one sub-table per distinct value, or none when the
                // sorted set has no groups.
                return materialProperty_T_Synthetic;
            }
            return null;
        }

        /// <summary>
        /// Copies the primary independent and each dependent of the filtered sheet into subPropData
        /// as new variables, reading values through the tabular data's iterators; any other
        /// independent of the sheet is not copied.
        /// </summary>
        private void PopulateChartedSheet(ITabularData tabularData, IVariableTable sheetInfo, IVariableTable subPropData)
        {
            IVariableInfoIter vInfoIter = tabularData.GetVariableInfoIter(sheetInfo);
            // Step 1. 
            while (vInfoIter.MoveNext())
            {
                // Step 2. 
                if (vInfoIter.Current.Dependent || vInfoIter.Current == sheetInfo.PrimaryIndependent)
                {
                    // New variable named after the iterator's variable info; its listed unit is
                    // replaced below by the unit of its first datum.
                    MaterialVariableClass tempVar = new MaterialVariableClass();
                    { tempVar.TypeName = vInfoIter.Current.Name; tempVar.DefaultUnits = vInfoIter.Current.Unit; 
                    tempVar.QuantityType = vInfoIter.Current.QuantityType; };

                    // Step 3.
                    bool firstDatum = true;
                    IVariableDataIter vDataIter = tabularData.GetVariableDataIter(sheetInfo, vInfoIter.Current);
                    while (vDataIter.MoveNext())
                    {
                        // Step 4.
                        if (firstDatum)
                        {
                            // The first datum fixes the column unit, so every later value is
                            // converted to it; e.g. a first datum in "C" followed by one in "K"
                            // stores the second converted to "C".
                            tempVar.DefaultUnits = vDataIter.GetUnit();
                            firstDatum = false;
                        }

                        // Step 5.
                        double value = UnitsManager.ConvertUnit(vDataIter.GetAsDouble(), vDataIter.GetUnit(), tempVar.DefaultUnits);
                        // AddDatum appends, so stored values follow the iterator's order.
                        tempVar.AddDatum().SetValue(value, tempVar.DefaultUnits);
                    }

                    // Step 6.
                    subPropData.AddVariable(tempVar, vInfoIter.Current.Dependent);
                }
            }
        }

        #region IChartPlugin Members

        /// <summary>
        /// Evaluates if the generator can generate a chart for the given data reference of the data type
        /// </summary>
        /// <param name="context"></param>
        /// <param name="drSourceData"></param>
        /// <returns></returns>
        public bool CanChart(IProtectedContext context, DataReference drSourceData)
        {
            // evaluate the data reference type at construction
            IMaterialProperty property = context.Project.TryBind<IMaterialProperty>(drSourceData);
            // A property qualifies when any of its tables has a primary independent and exactly
            // one other independent; the first such table returns true.
            if (property != null)
            {
                // get the property datas
                foreach (IMaterialPropertyData propData in property.MaterialPropertyDatas)
                {
                    if (propData.PrimaryIndependent != null && propData.Independents.Count == 1)
                    {
                        return true;
                    }
                }
            }

            // Otherwise the reference is tried as a single property data with the same test;
            // anything that binds as neither gives false.
            IMaterialPropertyData propData1 = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            if (propData1 != null && propData1.PrimaryIndependent != null && propData1.Independents.Count == 1)
            {
                return true;
            }

            return false;
        }

        public List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            // Stays empty when the reference binds as neither a property nor a qualifying property
            // data.
            List<SourceKey> generatedSourceKeys = new List<SourceKey>();

            IMaterialProperty property = context.Project.TryBind<IMaterialProperty>(drSourceData);
            if (property != null)
            {
                // get the property datas
                foreach (IMaterialPropertyData propData in property.MaterialPropertyDatas)
                {
                    // The table's own reference is shared by its plain key and all its group keys.
                    DataReference propDataDataRef = DataModel.Addin.GetPropertyDataDataReference(propData);
                    if (propData.PrimaryIndependent != null && propData.Independents.Count == 1)
                    {
                        IDataVariable secondIndependent = propData.Independents.Get(0);
                        ISortedVariableTable independentRow = propData.GetSortedRowSet(secondIndependent.TypeName);

                        // Plain key without a unique set: CreateChartedTabularData takes its
                        // generic path and charts every group.
                        SourceKey synthesized = new SourceKey(propDataDataRef, true);
                        generatedSourceKeys.Add(synthesized);

                        foreach (ISortedVariableTable currentVariableTable in independentRow.UniqueSet)
                        {
                            // The first row of each group supplies its grouping value, requested
                            // in the variable's default unit.
                            IDatum datum = currentVariableTable.GetDatum(0, secondIndependent.TypeName, secondIndependent.DefaultUnits);
                            Quantity quantity = new Quantity(datum.Value, datum.Unit);

                            // define the grouper
                            DataReference dataReference = DataModel.Addin.GetVariableDataReference(secondIndependent);
                            // One-entry set per key, e.g. second-independent values 20, 100 and
                            // 200 give four keys for the table: the plain one and three grouped
                            // ones.
                            Dictionary<DataReference, Quantity> dummyDictionary = new Dictionary<DataReference, Quantity>();
                            dummyDictionary.Add(dataReference, quantity);

                            SourceKey grouper = new SourceKey(propDataDataRef, true, dummyDictionary);
                            generatedSourceKeys.Add(grouper);
                        }
                    }
                }
            }

            // Same key scheme when the reference is itself a property data, keyed on the passed
            // reference.
            IMaterialPropertyData propData1 = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            if (propData1 != null && propData1.PrimaryIndependent != null && propData1.Independents.Count == 1)
            {
                IDataVariable secondIndependent = propData1.Independents.Get(0);
                ISortedVariableTable independentRow = propData1.GetSortedRowSet(secondIndependent.TypeName);

                SourceKey synthesized = new SourceKey(drSourceData, true);
                generatedSourceKeys.Add(synthesized);

                foreach (ISortedVariableTable currentVariableTable in independentRow.UniqueSet)
                {
                    IDatum datum = currentVariableTable.GetDatum(0, secondIndependent.TypeName, secondIndependent.DefaultUnits);
                    Quantity quantity = new Quantity(datum.Value, datum.Unit);

                    // define the grouper
                    DataReference dataReference = DataModel.Addin.GetVariableDataReference(secondIndependent);
                    Dictionary<DataReference, Quantity> dummyDictionary = new Dictionary<DataReference, Quantity>();
                    dummyDictionary.Add(dataReference, quantity);

                    SourceKey grouper = new SourceKey(drSourceData, true, dummyDictionary);
                    generatedSourceKeys.Add(grouper);
                }
            }
            return generatedSourceKeys;
        }

        public GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey)
        {
            // Every key gets Active, whatever its contents.
            return GraphValidationType.Active;
        }

        /// <summary>
        /// Creates or updates the chart for the given source key
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceKey"></param>
        public void UpdateChart(IFullContext context, SourceKey sourceKey)
        {
            // deal with the case where it is not a Material Property
            if (sourceKey == null || sourceKey.SourceData.Type != "MaterialProperty" && sourceKey.SourceData.Type != "MaterialPropertyData")
            {
                // Keys of other source types, and null keys, leave the chart untouched.
                return;
            }

            // The registry for this key holds the chart, axis labels, title and the name-to-curve
            // map used below.
            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);
            DataReference chart = registry.Chart;

            IMaterialPropertyData currentMaterialPropertyData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            IMaterialProperty chartedData = null;
            if (currentMaterialPropertyData != null)
            {
                // chartedData stays null when the table does not have the grouped shape or the
                // reference is not property data; the curve pass below is then skipped.
                chartedData = CreateChartedTabularData(context, sourceKey, (IVariableTable) currentMaterialPropertyData) as IMaterialProperty;
                GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, chartedData);
            }

            // A chart is created only when the registry has none, so labels and title are computed
            // once and later calls reuse the chart.
            if (chart == null)
            {
                IDataVariable dependentVar = currentMaterialPropertyData.Dependents.Get(0);
                IDataVariable independentVar = currentMaterialPropertyData.PrimaryIndependent;
                // Tables without a primary independent use their first independent as the x
                // variable.
                if (independentVar == null) // data without a primary independent variable
                {
                    IDataVariable independentVar2 = currentMaterialPropertyData.Independents.Get(0);
                    independentVar = independentVar2;
                }

                // An empty registry label falls back to the localized display name of the
                // variable.
                string xAxisLabel = registry.xAxisLabel == string.Empty ? Locale.GetDisplayVariableName(independentVar.TypeName) : registry.xAxisLabel;
                string yAxisLabel = registry.yAxisLabel == string.Empty ? Locale.GetDisplayVariableName(dependentVar.TypeName) : registry.yAxisLabel;

                string currentMaterialName = registry.Title == string.Empty ? LocaleHelper.GetFullDisplayNameForVariableTable(currentMaterialPropertyData) : registry.Title;
                // Locks stay suspended while the create command runs and are restored when the
                // using block disposes.
                using (LockHelper.SuspendLocks(context))
                chart = CreateXYChart.InvokeAndWait(context, "EngData Chart", currentMaterialName, xAxisLabel, yAxisLabel);
            }

            if (chartedData != null)
            {
                // Starts at -1 so the first sub-table gets palette slot 0; slots run 0 to 4 and
                // wrap, e.g. the sixth sub-table gets slot 0 again.
                int iterCnt = -1;
                registry.ClearFlagMap();
                foreach (IMaterialPropertyData currentVariableTable in chartedData.MaterialPropertyDatas)
                {
                    IDataVariable independentVariable = null;
                    if (currentVariableTable.PrimaryIndependent != null)
                    {
                        independentVariable = currentVariableTable.PrimaryIndependent;
                    }
                    else
                    {
                        independentVariable = currentVariableTable.Independents.Get(0);
                    }

                    IDataVariable dependentVariable = currentVariableTable.Dependents.Get(0);

                    // The sub-table's display name is the key into the registry's curve map, so a
                    // group keeps its curve across updates while its name is unchanged.
                    string currVariableName = LocaleHelper.GetFullDisplayNameForVariableTable(currentVariableTable);
                    using (LockHelper.SuspendLocks(context))
                    {

                    // obtain a brand new color. 
                    DataReference independentVarRef = DataModel.Addin.GetVariableDataReference(independentVariable);
                    DataReference dependentVarRef = DataModel.Addin.GetVariableDataReference(dependentVariable);
                    iterCnt = (iterCnt + 1) % 5;

                    // attempt to find a curve reference, based on axis units and names
                    // if not found, create a new one..
                    DataReference currCurveRef = (registry.GetAssociatedChartCurve(currVariableName));
                    // No curve is stored under this name yet: create one, record it, and style it;
                    // otherwise only its x and y variables are re-pointed.
                    if (currCurveRef == null)
                    {
                        DataReference newCurveRef = AddVariableXYToChart.InvokeAndWait(context, chart,
                        independentVarRef, dependentVarRef, currVariableName,
                        VariableBase.VariableStyle.Structured);
                        registry.AddAssociatedChartCurve(currVariableName, newCurveRef);
                        // set the styles (currently hard-coded)
                        VariableStyle style = VariableStyle.DefaultStyle.Clone;
                        style.LineColors = style.FillColors = new List<Melmedex.Utilities.Color>() { VariableStyle.ColorPallette[iterCnt] };

                        // The test is on the source table's name, not the sub-table's, so it
                        // applies to every curve of that table.
                        if (currentMaterialPropertyData.Name.Contains("Uniaxial Plastic Strain Test Data"))
                            style.ComponentSortAxis = 0;

                        SetRenderStyle.InvokeAndWait(context, newCurveRef,
                        style.LineStyle, style.DotStyle, style.FillStyle,
                        style.LineColors, style.FillColors, style.OutlineColors,
                        style.NumColorBands, style.GradientAxis, style.Smoothing,
                        style.BarWidth, style.BarOffset, style.LineWidth, style.SymbolSize,
                        style.ComponentSortAxis, style.ShowLinearInterpolation);

                        /* if the curve does already exist, we update the variables....*/
                    }
                    else
                        registry.SetCurveXYVariables(context, currCurveRef, independentVarRef,
                        dependentVarRef);

                    // Runs once per sub-table under a write lock on the chart's container,
                    // dropping registry curves the chart no longer holds and marking the chart
                    // non-persistent.
                    using (LockHelper.ContainerWriteLock(context, chart.Container))
                        {
                            // Check if existing curves are still relavant, prior to adding the objects to
                            // the table.
                            var variableTable = context.Project.TryBind<ChartBase>(chart);
                            if (variableTable != null)
                            {
                                ChartPluginBase.RemoveDeadCurvesFromRegistry(variableTable, registry);
                                variableTable.IsPersistent = false;
                            }
                        }
                    }
                }

                // Interpolation is updated from the source property data, not from the synthetic
                // sub-tables.
                using (LockHelper.SuspendLocks(context))
                    DefaultGenerator.UpdateInterpolation(context, currentMaterialPropertyData, chart);

                // Reached only when chartedData exists; with no synthetic data the chart is never
                // stored in the registry.
                registry.SetChart(context, chart);

                // do this AFTER the chart is set in the registry
                using (LockHelper.SuspendLocks(context))
                    GraphingManager.Instance.UpdateChartCurveLabels(context, chart);
            }
        }

        /// <summary>
        /// Sets the graph data factory associated with this generator
        /// </summary>
        /// <param name="factory"></param>
        public void SetGraphDataFactory(GraphDataFactory factory)
        {
            // we do not need to save this factory, as it is associated with the grouper..
        }
        #endregion
    }
}
