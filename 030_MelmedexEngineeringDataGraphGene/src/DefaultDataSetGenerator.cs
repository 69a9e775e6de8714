using System;
using System.Collections.Generic;

using Melviren.TabularData;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Units;

using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;

using Melmedex.Graphics.Data;
using Melmedex.Graphics.Commands;
using static Melmedex.Graphics.Data.RenderStyle;

namespace Melmedex.EngineeringData.GraphGeneration
{
    /// <summary>
    /// Charts the default (temperature) data sets of a material property against the other tables
    /// of the same Data Set number. Each set gets its own colour, and its curves are labelled with
    /// the set's temperature.
    /// </summary>
    public class DefaultDataSetGenerator : DefaultGenerator
    {
        private string _unitSystem;

        public DefaultDataSetGenerator()
        {
            _unitSystem = "SI";
        }

        //--------------------------------------------------------------
        /// <summary>
        /// Determines whether an action may be performed
        /// </summary>
        /// <param name="context">the protected query context</param>
        /// <param name="drSourceData">source data</param>
        /// <returns>true: Charting may be performed; false: otherwise</returns>
        public override bool CanChart(IProtectedContext context, DataReference drSourceData)
        {
            if (context.Project.TryBind<IMaterialPropertyData> (drSourceData) is IMaterialPropertyData propData)
            {
                // A default data set is recognised as a table with only a primary independent and
                // no other variables. This same test is used throughout the class.
                if (propData.PrimaryIndependent != null && propData.Independents.Count == 0 && propData.Dependents.Count == 0) // Default data set is selected
                {
                    return true;
                }
                // We chart using all data sets for each child Material Property
                drSourceData = Commands.Util.GetOwnerProperty(context, drSourceData);
            }

            // we are dealing with a material property containing MaterialPropertyDatas (multiple TBs)
            // only dealing with multiple non-variable Data Sets for now
            if (context.Project.TryBind<IMaterialProperty>(drSourceData) is IMaterialProperty prop)
            {
                foreach (IMaterialPropertyData propdata in prop.MaterialPropertyDatas)
                {
                    if (propdata.PrimaryIndependent != null && propdata.Independents.Count == 0 && propdata.Dependents.Count == 0)
                        return true;
                }
            }
            return false;
        }

        public override List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            List<SourceKey> keys = new List<SourceKey>();

            // case 1: user selected Material Property
            IMaterialProperty mp = context.Project.TryBind<IMaterialProperty>(drSourceData);
            if (mp != null)
            {
                keys.Add(GetSourceKeyForDataSets(context, drSourceData));
                return keys;
            }

            // user selected Property Data
            IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            if (propData == null)
                return keys;

            // keep track of whether we are able to generate separate sourcekeys for each Data Set selected by the user
            bool needDefaultSetHandling = true;


            // the default getsourcekeys method sends all the material data TBs to be plotted. We need to send only the one corresponding to the data set number.
            DataReference propDataDR = Addin.GetPropertyDataDataReference(propData);
            if (propData.PrimaryIndependent != null && propData.Independents.Count == 0 && propData.Dependents.Count == 0) // Default data set is selected
            {
                keys.Add(GetSourceKeyForDataSets(context, propDataDR));
                needDefaultSetHandling = false;
            }

            //handling for Gasket Model Linear Unloading PropDatas.  We want to chart the primary independent against all dependents, not just the first dependent
            else if (IsGasketLinearUnloadingPropData(context, propData))
            {
                foreach (IDataVariable var in propData.Dependents)
                {
                    DataReference varDR = Addin.GetVariableDataReference(var);
                    SourceKey newKey = new SourceKey(propDataDR, varDR, true);
                    keys.Add(newKey);
                }
            }
            else
            {
                // Other tables fall back to the base generator's keys, which are then extended
                // below with the matching default set and the owner property.
                keys.AddRange(base.GetSourceKeys(context, propDataDR));
            }


            // if the default sourcekeys are created in base.GetSourceKeys() above, then find for which data sets user is asking charting
            if (keys.Count > 0)
            {
                DataReference materialPropDR = Commands.Util.GetOwnerProperty(context, drSourceData);
                if (needDefaultSetHandling)
                {
                    int dataSetNumber = 0;
                    Melviren.TabularData.IQualifier qual = propData.GetQualifierByName("Data Set");
                    // When there is no qualifier the number stays 0 and matches no set below. A
                    // qualifier that is not a number counts as set 1, the same rule used
                    // everywhere else in this class.
                    if (qual != null && !int.TryParse(qual.Qualification, out dataSetNumber))
                    {
                        dataSetNumber = 1;
                    }
                    IMaterialProperty prop = context.Project.TryBind<IMaterialProperty>(materialPropDR);

                    // Generate source keys for different data sets
                    foreach (IMaterialPropertyData propdata in prop.MaterialPropertyDatas)
                    {
                        if (propdata.PrimaryIndependent != null && propdata.Independents.Count == 0 && propdata.Dependents.Count == 0) // Default data set is selected
                        {
                            qual = propdata.GetQualifierByName("Data Set");
                            if (qual != null)
                            {
                                int setIndex = 0;
                                if (!int.TryParse(qual.Qualification, out setIndex))
                                {
                                    setIndex = 1;
                                }
                                // Only the first default table with this set number and at least
                                // one temperature value is added, which gives the selected table a
                                // key for its own data set.
                                if (setIndex == dataSetNumber && propdata.PrimaryIndependent.DatumColl.Count > 0) // we are in the specific Data Set index
                                {
                                    propDataDR = Addin.GetPropertyDataDataReference(propdata);
                                    keys.Add(GetSourceKeyForDataSets(context, propDataDR));
                                    break;
                                }
                            }
                        }
                    }
                }
                // add the material property source selected (primary entry)
                keys.Add(GetSourceKeyForDataSets(context, materialPropDR));
            }
            return keys;
        }

        public override GraphValidationType GetValidationType(IFullContext context, SourceKey sourceKey)
        {
            return GraphValidationType.InitializeGraph;
        }

        public override void UpdateChart(IFullContext context, SourceKey sourceKey)
        {
            if (sourceKey == null || (sourceKey.SourceData.Type != "MaterialProperty" && sourceKey.SourceData.Type != "MaterialPropertyData"))
                return;

            // Update the unitsystem string we are dealing with 
            _unitSystem     = Commands.Util.GetDisplayUnitSystem(context);
            // The unit system falls back to SI when the display unit system is empty, so unit
            // conversion always has a system to convert to.
            _unitSystem     = !String.IsNullOrEmpty(_unitSystem)        ? _unitSystem     : "SI";

            // we are plotting a material property data
            if (sourceKey.SourceData.Type == "MaterialPropertyData")
            {
                // handling for Gasket Model Linear Unloading PropDatas.  We want to chart the primary independent against all dependents, not just the first dependent
                IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
                // Any table that is not a default data set goes to the base generator, except
                // gasket linear unloading. That table, and default tables, go through the
                // generated data path below with no set index (-1), so no set qualifier is added.
                if (propData.PrimaryIndependent == null || propData.Independents.Count != 0 || propData.Dependents.Count != 0)
                {
                    if (!IsGasketLinearUnloadingPropData(context, propData))
                    {
                        base.UpdateChart(context, sourceKey);
                        return;
                    }
                }
                // plot a charted generated data (based on graphing rules we create a charted tabular data)
                IMaterialProperty generatedData = CreateChartedTabularData(context, sourceKey, propData, -1) as IMaterialProperty;
                if (generatedData == null)
                    return;
                GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, generatedData);
                UpdateChart(context, sourceKey, generatedData);
                return;
            }
            // Plotting a material property (which has the actual data sets in one or more MaterialPropertyDatas)
            else if (sourceKey.SourceData.Type == "MaterialProperty")
            {
                IMaterialProperty generatedData = new MaterialPropertyClass();
                // go to each datareference (MatPropertyData) in the dictionary and ask our code to create a private temporary dataobject
                // add these temporary dataobjects to another property object parent (which is only meant for graphing - won't show up in Outline)
                foreach (KeyValuePair<DataReference, DataReferenceSet> kvp in sourceKey.DataSet)
                {
                    // each dictionary entry contains the SourceData and associated independent variables
                    Dictionary<DataReference, DataReferenceSet> dataSetDict = new Dictionary<DataReference, DataReferenceSet>();
                    dataSetDict.Add(kvp.Key, kvp.Value);
                    SourceKey newKey = new SourceKey(kvp.Key, true, dataSetDict);
                    IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>(newKey.SourceData);
                    IQualifier qual = propData.GetQualifierByName("Data Set");
                    // One data set without a qualifier stops the whole update, and nothing is
                    // charted for this key.
                    if (qual == null)
                        return;
                    int setIndex = 0;
                    if (!int.TryParse(qual.Qualification, out setIndex))
                    {
                        setIndex = 1;
                    }
                    IMaterialProperty tempData = CreateChartedTabularData(context, newKey, propData, setIndex);
                    if (tempData != null)
                    {
                        foreach (IMaterialPropertyData tempPropData in tempData.MaterialPropertyDatas)
                            generatedData.MaterialPropertyDatas.Add(tempPropData as IVariableTable);
                    }
                }
                GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, generatedData);
                UpdateChart(context, sourceKey, generatedData);
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// Has no effect for this generator.
        /// </summary>
        /// <param name="factory">factory to connect with generator</param>
        public override void SetGraphDataFactory(GraphDataFactory factory)
        {
        }

        #region Helpers
        private SourceKey GetSourceKeyForDataSets(IProtectedContext context, DataReference drSourceData)
        {
            // gather up material property data objects
            List<IMaterialPropertyData> propDataObjects = new List<IMaterialPropertyData>();
            IMaterialProperty propData = context.Project.TryBind<IMaterialProperty>(drSourceData);
            if (propData != null)
            {
                foreach (IMaterialPropertyData pData in propData.MaterialPropertyDatas)
                    propDataObjects.Add(pData);
            }
            else
            {
                IMaterialPropertyData propData1 = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
                if (propData1 != null)
                {
                    propDataObjects.Add(propData1);
                }
            }

            Dictionary<DataReference, DataReferenceSet> propDataSetDict = new Dictionary<DataReference, DataReferenceSet>();
            foreach (IMaterialPropertyData pData in propDataObjects)
            {
                DataReference pDataDR = Addin.GetPropertyDataDataReference(pData);
                if (pDataDR == null)
                    return null;

                // if this is a Default dataset create a dictionary item (SourceData, Dict<OtherDataObjs>) and add to DataSet dictionary - used for charting
                // for the unit conversion.
                if (pData.PrimaryIndependent != null && pData.Independents.Count == 0 && pData.Dependents.Count == 0)
                {
                    IQualifier dataSetQual = pData.GetQualifierByName("Data Set");
                    if (dataSetQual == null)
                    {
                        // a material data object to be used for charting may not have a set qualifier yet
                        // because maybe no other TBs are defined - this is new dataset case.
                        // we will skip adding this propData object now. Once the data is created, the Changed event should fire in case of a new set
                        return null;
                    }
                    int setIndex = 0;
                    if (!int.TryParse(dataSetQual.Qualification, out setIndex))
                    {
                        setIndex = 1;
                    }

                    // go through prop data of the parent Material prop and look for other properties (SecH etc) that should be charted
                    DataReference propDR = Commands.Util.GetOwnerProperty(context, pDataDR);
                    IMaterialProperty prop = context.Project.TryBind<IMaterialProperty>(propDR);

                    List<DataReference> indepPropDRList = new List<DataReference>();
                    foreach (IVariableTable indepData in prop.MaterialPropertyDatas)
                    {
                        // Tables of the same type as this default table are never charted against
                        // it. This also skips other sets' default tables that share its type name.
                        if (indepData.TypeName == pData.TypeName)
                            continue; // we don't want to chart against itself

                        dataSetQual = indepData.GetQualifierByName("Data Set");
                        if (dataSetQual != null)
                        {
                            int indepSetIndex = 0;
                            if (!int.TryParse(dataSetQual.Qualification, out indepSetIndex))
                            {
                                indepSetIndex = 1;
                            }
                            // Only tables from the same data set are paired. For example, set 2's
                            // default table gets only other tables qualified as set 2.
                            if (indepSetIndex == setIndex)
                            {
                                DataReference indepPropDataDR = Addin.GetPropertyDataDataReference(indepData);
                                indepPropDRList.Add(indepPropDataDR);
                            }
                        }
                    }
                    DataReferenceSet indepSet = new DataReferenceSet(indepPropDRList);

                    propDataSetDict.Add(pDataDR, indepSet);

                }
            }

            // Returns null when no default data set was found, so callers may add a null key to
            // their list.
            if (propDataSetDict.Count > 0)
                return new SourceKey(drSourceData, true, propDataSetDict);

            return null;


        }


        private IMaterialProperty CreateChartedTabularData(IFullContext context, SourceKey sourceKey, IVariableTable propData, int dataSetIndexForCharting)
        {
            // Generate plottable Material Prop based on charted datasource and chart/data set being plotted
            MaterialPropertyClass chartableProp = new MaterialPropertyClass();

            DataReferenceSet refSet;
            // With no entry for the source itself, the only thing that can be built is the gasket
            // linear-unloading table. Any other table type yields null.
            if (!(sourceKey.DataSet.TryGetValue(sourceKey.SourceData, out refSet)))
            {
                if (CreateLinearUnloadingChartedTBData(context, chartableProp, propData as IMaterialPropertyData, dataSetIndexForCharting))
                    return chartableProp;
                return null;
            }


            // go through all the Variable of the tabular data, create charted TBs and chartable variables if they are uniquely not included yet
            // The DataReferenceSet contains Independent variables
            // And we go through all the Independent Variables and Create seperate IMP_Datas for each Independent Variable
            foreach (DataReference drSourceSet in refSet)
            {
                IMaterialPropertyData srcPropData = context.Project.TryBind<IMaterialPropertyData>(drSourceSet);

                if (srcPropData == null)
                    break;

                if (CreateLinearUnloadingChartedTBData(context, chartableProp, srcPropData, dataSetIndexForCharting))
                    continue;


                // Create one MatPropertyData for each independent variable
                IVariableTable newPropData = chartableProp.MaterialPropertyDatas.AddNew();
                newPropData.TypeName        = srcPropData.TypeName;
                newPropData.DefinitionMethod= srcPropData.DefinitionMethod;
                newPropData.DefinitionAffix = srcPropData.DefinitionAffix;
                newPropData.Behavior        = srcPropData.Behavior;

                // Add the dataset number qualifier only if the properties are created from different datasets selected by the user for plotting
                if (dataSetIndexForCharting != -1)
                {
                    // The set suffix makes type names unique per set. The curve lookup keys on the
                    // display name, so without it curves of different sets could collide.
                    newPropData.TypeName += "[" + dataSetIndexForCharting.ToString() + "]";

                    IQualifier qual = newPropData.QualifierColl.AddNew();
                    (qual as QualifierClass).Name           = "Data Set";
                    (qual as QualifierClass).Qualification  = dataSetIndexForCharting.ToString();
                }

                // pull out dependent variables
                foreach (IDataVariable depVarData in srcPropData.Variables)
                {
                    MaterialVariableClass tempDepVar    = new MaterialVariableClass();
                    tempDepVar.TypeName                 = depVarData.TypeName;
                    tempDepVar.QuantityType             = depVarData.QuantityType;
                    if(UnitsManager.IsValidQuantityName(depVarData.QuantityType))
                        tempDepVar.DefaultUnits         = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, depVarData.QuantityType);
                    else
                        tempDepVar.DefaultUnits         = depVarData.Unit;
                    newPropData.AddVariable(tempDepVar, depVarData.Dependent);
                    string lazyUnit                     = tempDepVar.DefaultUnits;
                    // Converting each datum to DefaultUnits keeps the plotted values in the
                    // display unit system.
                    for (uint count = 0; count < depVarData.DatumColl.Count; count++)
                    {
                        IDatum depDatum = null;
                        // The unit of the first datum is reused for the rest of the column when no
                        // default unit is known, so all values in one column share a unit.
                        if (String.IsNullOrEmpty(lazyUnit))
                        {
                            depDatum    = depVarData.GetDatum(count, false);
                            lazyUnit    = depDatum.Unit;

                        }
                        else
                        {
                            depDatum    = depVarData.GetConvertedDatum(count, lazyUnit, false);
                        }
                        if (depDatum != null)
                        {
                            tempDepVar.SetDatum(count, depDatum.Value, depDatum.Unit, false);
                        }
                    }
                }
            }

            return chartableProp;
        }

        private void UpdateChart(IFullContext context, SourceKey sourceKey, IMaterialProperty generatedData)
        {
            if (generatedData == null)
                return;

            // --------------------------------------------------------------------------------------------------------------------
            // build the list of propDataObj
            List<IMaterialPropertyData> chartableMatPropDataObjs    = new List<IMaterialPropertyData>();
            SortedDictionary<int, List<IMaterialPropertyData>> sortedMatPropDataObjs
                                                                    = new SortedDictionary<int, List<IMaterialPropertyData>>();

            // first get data set numbers for each property data object
            foreach (IMaterialPropertyData wrapperData in generatedData.MaterialPropertyDatas)
            {
                chartableMatPropDataObjs.Add(wrapperData);

                // separate out property data objects by Data Set Number
                IQualifier qual     = wrapperData.GetQualifierByName("Data Set");
                if (qual != null)
                {
                    int dataSetNum  = 0;
                    if (!int.TryParse(qual.Qualification, out dataSetNum))
                    {
                        dataSetNum  = 1;
                    }
                    if (!sortedMatPropDataObjs.ContainsKey(dataSetNum))
                        sortedMatPropDataObjs.Add(dataSetNum, new List<IMaterialPropertyData>());
                    List<IMaterialPropertyData> list = null;
                    sortedMatPropDataObjs.TryGetValue(dataSetNum, out list);
                    list.Add(wrapperData);
                }
            }
            // for temperature dependent Tbs we want to means sorted order of Dataset numbers to put colors in relevant ways
            // we want data set 1 (ambient) to be red/green/blue, etc.
            if (sortedMatPropDataObjs.Count > 0)
            {
                chartableMatPropDataObjs.Clear();
                foreach (KeyValuePair<int, List<IMaterialPropertyData>> kvp in sortedMatPropDataObjs)
                    chartableMatPropDataObjs.AddRange(kvp.Value);
            }

            // Find charting rules based on EngData user selection (SourceKey)
            GraphGeneratorRegistry registry     = GraphingManager.Instance.GetRegistry(sourceKey);

            // get the chart (see if this is the first time we are charting this source key)
            DataReference chartDataRef          = registry.Chart;
            // The chart is created only on the first charting of this key. It is created once, for
            // the first table that has both a primary independent and a dependent. The axis quantity strings are empty at
            // creation; the axis labels are filled in further down.
            if (chartDataRef == null)
            {
                // Generate chart 
                string xAxisQuantity                = String.Empty;
                string yAxisQuantity                = String.Empty;

                foreach (IMaterialPropertyData wrapperData in chartableMatPropDataObjs)
                {
                    IDataVariable depVarData        = wrapperData.Dependents.Get(0);

                    if (wrapperData.PrimaryIndependent != null && depVarData != null)
                    {
                        string title        = registry.Title != String.Empty ? registry.Title :
                                                              LocaleHelper.GetFullDisplayNameForVariableTable(wrapperData);

                        using (LockHelper.SuspendLocks(context))
                        {
                            // Locks are suspended so the chart command can run while the caller
                            // holds locks on the project.
                            chartDataRef    = Graphics.Commands.CreateXYChart.InvokeAndWait(context, "EngData Chart", title, xAxisQuantity, yAxisQuantity, null);
                        }
                        break;
                    }
                }
            }

            int nColor                      = -1;
            int setIndex                    = -1;
            int prevSetIndex                = -1;
            foreach (IMaterialPropertyData wrapperData in chartableMatPropDataObjs)
            {
                setIndex                    = -1;
                // first get data set numbers for each dependent data object
                IQualifier qual             = wrapperData.GetQualifierByName("Data Set");
                if (qual != null)
                {
                    setIndex                = 0;
                    if (!int.TryParse(qual.Qualification, out setIndex))
                    {
                        setIndex            = 1;
                    }
                    // Colour follows the set number, so the same set keeps the same colour across
                    // charts. Example: set 1 gives 0 (red), set 12 gives 1 (green). A set number
                    // of zero or below gives a negative remainder and falls to the default case.
                    nColor                  = (setIndex - 1) % 10;
                }
                else // handles custom material properties that do not contain TBPData object as part of their IMaterialProperty/IMaterialPropertyData hierarchy
                {
                    // Without a Data Set qualifier the tables are coloured in turn. The first
                    // table starts from -1 and gets 0; after a qualified table the count continues
                    // from that table's colour.
                    nColor                  = (nColor + 1) % 10;
                }

                IDataVariable indepVarData  = null; // every variable table could have a primary and independent variable 
                                                    // we plot the primary independent explicit (user selected) value against all dependent independents.
                                                    // Otherwise we give users a choose which independent = usually independents are not specified in the property tables
                                                    // and in that case we assume users wants to plot primary independent against all dependents.
                if (wrapperData.PrimaryIndependent != null)
                {
                    indepVarData            = wrapperData.PrimaryIndependent;
                }
                else if (wrapperData.Independents.Count > 0)
                {
                    indepVarData            = wrapperData.Independents.Get(0);
                }
                IDataVariable depVarData    = wrapperData.Dependents.Get(0);

                // determine free varibale and dependent variable data references
                DataReference varDataRef    = null; // independent variable datareference
                DataReference depVarDataRef = null; // dependent variable datareference

                if (indepVarData != null && depVarData != null)
                {
                    string depVarName = LocaleHelper.GetFullDisplayNameForVariableTable(wrapperData);
                    using (LockHelper.SuspendLocks(context))
                    {
                        varDataRef = Addin.GetVariableDataReference(indepVarData);
                        depVarDataRef = Addin.GetVariableDataReference(depVarData);

                        // Curves are looked up by display name. A name that is already registered
                        // updates that curve's variables instead of adding a new curve.
                        DataReference curveDataRef  = registry.GetAssociatedChartCurve(depVarName);
                        if (curveDataRef == null)
                        {
                            curveDataRef    = Graphics.Commands.AddVariableXYToChart.InvokeAndWait(context, chartDataRef, varDataRef, depVarDataRef, depVarName,
                                                                                VariableBase.VariableStyle.DESCRIPTOR);
                            
                            // Enable source data of the curve to track when underlying data changes
                            registry.AddAssociatedChartCurve(depVarName, curveDataRef);

                            // set the initial color of the curve
                            Melmedex.Utilities.Color color = GraphingController.Color_BLACK;
                            switch(nColor)
                            {
                                case 0  : color = GraphingController.Color_RED;  break;
                                case 1  : color = GraphingController.Color_GREEN; break;
                                case 2  : color = GraphingController.Color_BLUE; break;
                                case 3  : color = GraphingController.Color_PURPLE; break;
                                case 4  : color = GraphingController.Color_BLACK; break;
                                case 5  : color = GraphingController.Color_ORANAGE4; break;
                                case 6  : color = GraphingController.Color_CYAN; break;
                                case 7  : color = GraphingController.Color_DARKGREEN; break;
                                case 8  : color = GraphingController.Color_NAVYBLUE; break;
                                case 9  : color = GraphingController.Color_YELLOW; break;
                                default : color = GraphingController.Color_RED; break;
                            }
                            Graphics.Commands.SetRenderStyle.InvokeAndWait(context, curveDataRef, LineStyles.POLYLINE, DotStyles.CIRCLE, null, new Melmedex.Utilities.Color[] { color },
                                new Melmedex.Utilities.Color[] { color }, null, null, null, null, null, null, null, 6u, Axis.PRIMARY, false);

                        }
                        else
                        {
                            registry.SetCurveXYVariables(context, curveDataRef, varDataRef, depVarDataRef);
                        }

                        // The set-number label and the property title only apply to tables that
                        // carry a Data Set qualifier.
                        if (qual != null)
                        {
                            using (LockHelper.ContainerWriteLock(context, curveDataRef.Container))
                            {
                                VariableXY xy   = context.Project.TryBind<VariableXY>(curveDataRef);
                                // Only the first curve of each set gets the set label and the
                                // temperature filter. Later curves of the same set get no text and
                                // stay out of the legend, which relies on the tables being grouped
                                // by set number.
                                if (setIndex != prevSetIndex)
                                {
                                    // Get the temperature of the TB set number to use as curve descriptor
                                    string tempStr              = String.Empty;
                                    IMaterialProperty prop      = context.Project.TryBind<IMaterialProperty>(sourceKey.SourceData);
                                    if (prop != null)
                                    {
                                        tempStr                 = GetTemperatureForDataSet(prop, setIndex);
                                    }
                                    xy.DisplayText              = Commands.Locale.DataSet + " " + setIndex.ToString() + " : " + tempStr;
                                    if (!String.IsNullOrEmpty(tempStr))
                                        registry.SetCurveUniqueFilter(curveDataRef, new Quantity(tempStr));
                                }
                                else
                                {
                                    xy.DisplayText              = String.Empty;
                                    xy.IsIncludedInLegend       = false;
                                }
                            }
                        }
                        using (LockHelper.ContainerWriteLock(context, chartDataRef.Container))
                        {
                            // Set the chart's title
                            ChartBase chart                     = context.Project.TryBind<ChartBase>(chartDataRef);
                            if (chart != null)
                            {
                                ChartPluginBase.RemoveDeadCurvesFromRegistry(chart, registry);
                                chart.IsPersistent              = false;

                                // if the chart does not have a display text assign it a name
                                if (qual != null)
                                {
                                    IMaterialProperty prop      = context.Project.TryBind<IMaterialProperty>(sourceKey.SourceData);
                                    if (prop != null)
                                    {
                                        chart.DisplayText       = LocaleHelper.GetFullDisplayNameForMaterialProperty(prop, false);
                                    }
                                }
                            }
                            ChartXY xyChart                     = context.Project.TryBind<ChartXY>(chartDataRef);
                            if (xyChart != null)
                            {
                                AxisContinuous xAxis            = context.Project.TryBind<AxisContinuous>(xyChart.XAxis);
                                // Axis labels are set only while empty, so text the user enters on
                                // an axis is kept on later updates.
                                if (xAxis != null && String.IsNullOrEmpty(xAxis.DisplayText))
                                {
                                    string xAxisQuantity        = Utilities.Locale.GetDisplayVariableName(indepVarData.TypeName);
                                    xAxis.DisplayText           = xAxisQuantity;
                                }
                                AxisContinuous yAxis            = context.Project.TryBind<AxisContinuous>(xyChart.YAxis);
                                if (yAxis != null && String.IsNullOrEmpty(yAxis.DisplayText))
                                {
                                    string yAxisQuantity        = Utilities.Locale.GetDisplayVariableName(depVarData.TypeName);
                                    yAxis.DisplayText           = yAxisQuantity;
                                }

                            }
                        }

                    }
                    prevSetIndex                = setIndex;
                }

            }
            // The chart is registered after the curves are built, so the next update finds it and
            // reuses it.
            registry.SetChart(context, chartDataRef);
        }

        private bool CreateLinearUnloadingChartedTBData(IFullContext context, MaterialPropertyClass chartableProp,
                                                        IMaterialPropertyData propertyData, int dataSetIndexForCharting)
        {
            // handling the stress-strain for special cases of gasket linear unloading. We want to chart all gasket SecH, EffH etc against stress
            if (!(IsGasketLinearUnloadingPropData(context, propertyData)))
                return false;
 
            DataReference propDataRef       = Addin.GetPropertyDataDataReference(propertyData);
            DataReference propRef           = Commands.Util.GetOwnerProperty(context, propDataRef);
            IMaterialProperty materialProp  = context.Project.TryBind<IMaterialProperty>(propRef);
            IQualifier qual                 = propertyData.GetQualifierByName("Data Set");
            int setIndex                    = 0;
            // Without a qualifier the set number stays 0. A value that is not a number parses to 0
            // here, while elsewhere in this class it counts as 1.
            if (qual != null)
                int.TryParse(qual.Qualification, out setIndex);

            // next get the compression property table for this data set (temp)
            IMaterialPropertyData compPropData  = null;
            foreach (IVariableTable compPropVartable in materialProp.MaterialPropertyDatas)
            {
                // The compression table of the same data set supplies the stress-strain curve that
                // the unloading lines start from.
                if (compPropVartable.TypeName == "Compression")
                {
                    qual                = compPropVartable.GetQualifierByName("Data Set");
                    int compDataSetNmbr = 0;
                    if (qual != null)
                        int.TryParse(qual.Qualification, out compDataSetNmbr);
                    if (compDataSetNmbr == setIndex)
                    {
                        compPropData    = compPropVartable as IMaterialPropertyData;
                        break;
                    }
                }
            }
            if (compPropData  != null && compPropData.RowsCount > 0)
            {
                // used in making variables in variableTable
                IDataVariable compStress    = compPropData.Dependents.Get(0);

                // if this is the primary or default dataset then we need to make a "hidden" property with a single variableTable
                // if this is a different dataset index, make make additional the linear unloading variable tables
                if (dataSetIndexForCharting == -1)
                {
                    IVariableTable newPropData      = chartableProp.MaterialPropertyDatas.AddNew();
                    newPropData.TypeName            = compPropData.TypeName;
                    newPropData.DefinitionMethod    = compPropData.DefinitionMethod;
                    newPropData.DefinitionAffix     = compPropData.DefinitionAffix;
                    newPropData.Behavior            = compPropData.Behavior;
                
                    MaterialVariableClass stress1Var= new MaterialVariableClass();
                    stress1Var.TypeName             = compPropData.PrimaryIndependent.TypeName;
                    stress1Var.QuantityType         = compPropData.PrimaryIndependent.QuantityType;
                    if(UnitsManager.IsValidQuantityName(compPropData.PrimaryIndependent.QuantityType))
                        stress1Var.DefaultUnits     = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, compPropData.PrimaryIndependent.QuantityType);
                    else
                        stress1Var.DefaultUnits     = compPropData.PrimaryIndependent.Unit;
                    newPropData.AddVariable(stress1Var, compPropData.PrimaryIndependent.Dependent);
                
                    MaterialVariableClass strain1Var= new MaterialVariableClass();
                    strain1Var.TypeName             = compStress.TypeName;
                    strain1Var.QuantityType         = compStress.QuantityType;
                    if(UnitsManager.IsValidQuantityName(compStress.QuantityType))
                        strain1Var.DefaultUnits     = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, compStress.QuantityType);
                    else
                        strain1Var.DefaultUnits     = compStress.Unit;
                    newPropData.AddVariable(strain1Var, compStress.Dependent);           
                
                    for (uint datumCtr = 0; datumCtr < compPropData.RowsCount; datumCtr++)
                    {
                        IDatum compDatum            = compPropData.PrimaryIndependent.GetConvertedDatum(datumCtr, stress1Var.DefaultUnits, false);
                        // Undefined cells are left unset rather than written, so gaps in the
                        // compression table stay gaps.
                        if(!Core.Util.IsUndefinedValue(compDatum.Value))
                        {
                            stress1Var.SetDatum(datumCtr, compDatum.Value, compDatum.Unit, false);                
                        }

                        IDatum compDepDatum         = compStress.GetConvertedDatum(datumCtr, strain1Var.DefaultUnits, false);
                        if(!Core.Util.IsUndefinedValue(compDepDatum.Value))
                        {
                            strain1Var.SetDatum(datumCtr, compDepDatum.Value, compDepDatum.Unit, false);                
                        }
                    }
                }

                // generate tabular for the linear unloading
                IDataVariable linUnloadStrain       = propertyData.Dependents.Get(0);
                // Each row of the unloading table becomes its own two-point table and so its own
                // line. Example: row 0 keeps the plain type name, and row 2 gets the suffix "3".
                for (uint rowCtr = 0; rowCtr < propertyData.RowsCount; rowCtr++)
                {
                    // Create one MatPropertyData for each independent variable
                    IVariableTable newPropData      = chartableProp.MaterialPropertyDatas.AddNew();
                    uint setNumberIfGT1             = rowCtr + 1;
                    string polySetDescriptor        = setNumberIfGT1 != 1 ? setNumberIfGT1.ToString() : String.Empty;
                    newPropData.TypeName            = propertyData.TypeName + polySetDescriptor;
                    newPropData.DefinitionMethod    = propertyData.DefinitionMethod;
                    newPropData.DefinitionAffix     = propertyData.DefinitionAffix;
                    newPropData.Behavior            = propertyData.Behavior;

                    // Add the dataset number qualifier only if the properties are created from different datasets selected by the user for plotting
                    if (dataSetIndexForCharting != -1)
                    {
                        newPropData.TypeName       += "[" + dataSetIndexForCharting.ToString() + "]";

                        qual = newPropData.QualifierColl.AddNew();
                        (qual as QualifierClass).Name           = "Data Set";
                        (qual as QualifierClass).Qualification  = dataSetIndexForCharting.ToString();
                    }
 
                    MaterialVariableClass stress2Var            = new MaterialVariableClass();
                    stress2Var.TypeName                         = propertyData.PrimaryIndependent.TypeName;
                    stress2Var.QuantityType                     = propertyData.PrimaryIndependent.QuantityType;
                    if(UnitsManager.IsValidQuantityName(propertyData.PrimaryIndependent.QuantityType))
                            stress2Var.DefaultUnits             = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, propertyData.PrimaryIndependent.QuantityType);
                        else
                            stress2Var.DefaultUnits             = propertyData.PrimaryIndependent.Unit;
                    newPropData.AddVariable(stress2Var, propertyData.PrimaryIndependent.Dependent);
                    
                    MaterialVariableClass strain2Var            = new MaterialVariableClass();
                    strain2Var.TypeName                         = compStress.TypeName;
                    strain2Var.QuantityType                     = compStress.QuantityType;
                    if(UnitsManager.IsValidQuantityName(compStress.QuantityType))
                            strain2Var.DefaultUnits             = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, compStress.QuantityType);
                        else
                            strain2Var.DefaultUnits             = compStress.Unit;
                    newPropData.AddVariable(strain2Var, compStress.Dependent);
                    
                        
                    IDatum stress2Datum         = propertyData.PrimaryIndependent.GetConvertedDatum(rowCtr, stress2Var.DefaultUnits, false);
                    if(!Core.Util.IsUndefinedValue(stress2Datum.Value))
                    {                        
                        // The strain on the compression curve at this row's stress is read by
                        // interpolation, so the unloading line starts on the compression curve
                        // even when the stress is not a tabulated compression point.
                        IDatum strain2Datum     = compPropData.GetInterpolatedDatum(stress2Datum.Value, stress2Datum.Unit, compStress.TypeName, strain2Var.DefaultUnits);
                        if(!Core.Util.IsUndefinedValue(strain2Datum.Value))
                        {                    
                            IDatum linStrainDatum   = null;
                            if (UnitsManager.IsValidQuantityName(linUnloadStrain.QuantityType))
                            {
                                string linearUnloadUnit = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, linUnloadStrain.QuantityType);
                                linStrainDatum      = linUnloadStrain.GetConvertedDatum(rowCtr, linearUnloadUnit, false);
                            }
                            else
                            {
                                linStrainDatum      = linUnloadStrain.GetDatum(rowCtr, false);
                            }
                            // Linear-unloading line through (stress2, strain2) with slope
                            // linStrain in strain per stress; point 0 is where strain reaches
                            // zero. Example: strain2 = 0.02, slope = 0.001, stress2 = 30 gives
                            // stress1 = -0.02/0.001 + 30 = 10. A zero slope value divides by zero
                            // and yields an infinite or NaN stress.
                            double stress1Value     = (0.0 - strain2Datum.Value)/linStrainDatum.Value + stress2Datum.Value;
                            stress2Var.SetDatum(0, stress1Value, stress2Datum.Unit, false);
                            stress2Var.SetDatum(1, stress2Datum.Value, stress2Datum.Unit, false);


                            strain2Var.SetDatum(0, 0, strain2Datum.Unit, false); 
                            strain2Var.SetDatum(1, strain2Datum.Value, strain2Datum.Unit, false);
                        }
                    }
                }
            }
 
           // Returns true for any gasket linear-unloading table, even when no compression data
           // matched. The caller then treats the table as handled, and chartableProp may be empty.
           return true;
        }
        private bool IsGasketLinearUnloadingPropData(IProtectedContext context, IMaterialPropertyData propertyData)
        {
             // handling the stress-strain for special cases of gasket linear unloading. We want to chart all gasket SecH, EffH etc against stress
            DataReference propDataRef       = Addin.GetPropertyDataDataReference(propertyData);
            DataReference propRef           = Commands.Util.GetOwnerProperty(context, propDataRef);
            IMaterialProperty materialProp  = context.Project.TryBind <IMaterialProperty>(propRef);
            // Only the "Linear Unloading" table of a "Gasket Model" property gets the special
            // treatment. The owner property must bind, because materialProp is used without a null
            // check.
            if (materialProp.TypeName   == "Gasket Model" && propertyData.TypeName == "Linear Unloading")
            {
                return true;
            }
            return false;
        }
        private string GetTemperatureForDataSet(IMaterialProperty prop, int dataSetIndex)
        {
            string retStr = String.Empty;

            foreach (IMaterialPropertyData tempPropData in prop.MaterialPropertyDatas)
            {
                DataReference tempDataRef = Addin.GetPropertyDataDataReference(tempPropData);
                if (tempPropData.PrimaryIndependent != null && tempPropData.Independents.Count == 0 && tempPropData.Dependents.Count == 0) // Default data set is selected
                {
                    IQualifier dataSetQual = tempPropData.GetQualifierByName("Data Set");
                    if (dataSetQual != null)
                    {
                        int setIndex = 0;
                        if (!int.TryParse(dataSetQual.Qualification, out setIndex))
                        {
                            setIndex = 1;
                        }
                        if (setIndex == dataSetIndex
                             && tempPropData.PrimaryIndependent.DatumColl.Count > 0) // we are in the specific Data Set index
                        {
                            // The first value of the default table's primary independent is taken
                            // as that set's temperature. An empty string is returned when no
                            // default table of that set has data.
                            IDatum tempDatum    = tempPropData.PrimaryIndependent.GetDatum(0, false);
                            retStr              = Melmedex.UI.OptionsHelper.GetDisplayString(new Quantity(tempDatum.Value, tempDatum.Unit));
                            break;
                        }
                    }
                }
            }            
            return retStr;
        }    
        #endregion
    }
}
