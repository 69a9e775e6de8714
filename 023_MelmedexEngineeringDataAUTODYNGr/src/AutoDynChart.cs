using System;
using System.Collections.Generic;
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.GraphGeneration;
using Melmedex.Graphics.Data;
using Melmedex.EngineeringData.Utilities.Locking;


namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    #region Base Class
    /// <summary>
    /// It's the duty of a derived class to implementate proper charting data generation.
    /// </summary>
    public abstract partial class AUTODYNGraphObject2 : GraphDataBase
    {
        #region Data members
        /// <summary>
        /// Returned as ChartTitle. _title is what goes into the registry as the displayed chart
        /// title.
        /// </summary>
        public string _name;
        protected string _title;
        protected string _xAxisLabel;
        protected string _yAxisLabel;
        /// <summary>
        /// All charted values are converted into this unit system, whatever units the source table
        /// uses.
        /// </summary>
        protected readonly string _unitSystem = "SI";
        protected readonly string _pressureSystemUnit = string.Empty;
        protected readonly string _densitySystemUnit = string.Empty;
        protected readonly string _velocitySystemUnit = string.Empty;
        protected readonly string _strainSystemUnit = string.Empty;
        #endregion

        #region Interface

        /// <summary>
        /// The system units are looked up once per instance from _unitSystem. That field is
        /// initialized before this constructor body runs.
        /// </summary>
        public AUTODYNGraphObject2()
        {
            _pressureSystemUnit = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, "Pressure");
            _densitySystemUnit = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, "Density");
            _velocitySystemUnit = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, "Velocity");
            _strainSystemUnit = UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, "Strain");
        }

        /// <summary>
        /// Chart Title
        /// </summary>
        public string ChartTitle
        {
            get { return _name; }
        }
        /// <summary>
        /// Chart X-Axis Label
        /// </summary>
        public string XAxisLabel
        {
            get { return _xAxisLabel; }
        }

        /// <summary>
        /// Chart Y-Axis Label
        /// </summary>
        public string YAxisLabel
        {
            get { return _yAxisLabel; }
        }
        /// <summary>
        /// Sets the AUTODYN prefrerred render style information for scatter plots
        /// </summary>
        /// <param name="context"></param>
        /// <param name="chartedDataRef"></param>
        /// <returns></returns>
        public override List<VariableStyle> GetVariableStyles(IFullContext context, DataReference chartedDataRef)
        {
            // The base styles are kept and only the dot style is removed, so every variable plots
            // as a plain line.
            List<VariableStyle> styles = base.GetVariableStyles(context, chartedDataRef);


            foreach (var varStyle in styles)
            {
                varStyle.DotStyle = Melmedex.Graphics.Data.RenderStyle.DotStyles.None;
            }
            return styles;
        }

        /// <summary>
        /// This is the data that gets exposed to the Chart Generator plugin, and gets used to plot the data.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceKey"></param>
        /// <returns></returns>
        public override Melviren.TabularData.ITabularData UpdateGraphData(IFullContext context, SourceKey sourceKey)
        {
            // Any source other than a material property or property data returns null. UpdateChart
            // treats null as nothing to draw.
            if (sourceKey == null || sourceKey.SourceData == null || (sourceKey.SourceData.Type != "MaterialProperty" && sourceKey.SourceData.Type != "MaterialPropertyData"))
                return null;

            IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            if (propData == null)
                throw new Exception("Expected an IMaterialPropertyData, but was : " + sourceKey.SourceData.Type);

            // This contains a ReferenceList of the different DataModelParts that may or may not exist in the datamodel for the current chart.
            var registry = GraphingManager.Instance.GetRegistry(sourceKey);

            // This datareference contains an existing chartable part in Ubject.ContentReference
            DataReference chartDataRef = registry.ChartableDataReference;
            // The cached property is created and registered only on the first update for a source
            // key. Later updates bind the same object through the registry reference, so curves
            // keep pointing at it.
            IMaterialProperty cachedAutoDynGraphData = null;
            // If no chart has been generated yet, create the cached property for AUTODYN, and fill it.
            if (chartDataRef == null)
            {
                cachedAutoDynGraphData = new MaterialPropertyClass();
                // This builds only the table structure and units. The row data is written by
                // UpdateChartedProperty below, on every update.
                FillChartedMaterialProperty(context, sourceKey, cachedAutoDynGraphData);
                // It creates the datareference that is for the materialproperty that will be plotted, from the cachedAutoDynGraphData
                chartDataRef = GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, cachedAutoDynGraphData);

            }
            else // If the chart reference exists as a data reference, Bind the cached AUTODYN graph using that reference
            {
                // If binding fails there is nothing to draw, so null is returned.
                cachedAutoDynGraphData = context.Project.TryBind<IMaterialProperty>(chartDataRef);
                if (cachedAutoDynGraphData == null)
                    return null;
            }

            ////////////////////////////////////////////////////////
            // Ovveride the graph with our interpolated variables //
            ////////////////////////////////////////////////////////
            BeginBatchUpdate(cachedAutoDynGraphData);
            try
            {
                // Basically remove everything that was in the charted material...
                CleanChartedProperty(cachedAutoDynGraphData);
                // fill the cached GraphData object with the new data
                UpdateChartedProperty(context, sourceKey, cachedAutoDynGraphData);

                // autodyn specific charting information that gets used by the chart generator
                registry.xAxisLabel = _xAxisLabel;
                // Labels and title are written on every update. AddVariablesToChart reads them and
                // treats an empty string as no override.
                registry.yAxisLabel = _yAxisLabel;
                registry.Title = _title;
            }
            finally
            {
                // Begin and end bracket both the row removal and the refill, so the property is not
                // seen half-cleared.
                EndBatchUpdate(cachedAutoDynGraphData);
            }

            return cachedAutoDynGraphData;
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Clean chartedProperty (an intermediate graphable that will display the x/y data)
        /// if only one MPD exists, this function just removes all the rows from that MPD. Then the chart plugin is responsible for
        /// deleting all the curves in the current chart that don't have any data.
        /// </summary>
        /// <param name="chartedProperty"></param>
        protected virtual void CleanChartedProperty(IMaterialProperty chartedProperty)
        {
            // Every table of the cached property is emptied, but its variables, units and metadata
            // stay.
            foreach (IVariableTable currentData in chartedProperty.MaterialPropertyDatas)
            {
                if (currentData.RowsCount > 0)
                {
                    // The row range is inclusive from 0 to RowsCount - 1. For example, 5 rows
                    // remove indices 0 through 4. An empty table is skipped, because RowsCount - 1
                    // would wrap to uint.MaxValue.
                    currentData.RemoveRows(0, (uint)(currentData.RowsCount - 1), false);
                }
            }
        }

        /// <summary>
        /// Returns only the first datum of the named variable, converted into unitSystem. It throws
        /// if the variable is missing, has no data, or cannot be converted, and never returns a
        /// default.
        /// </summary>
        protected double GetVariableValue(IVariableTable srcPropData, string varName, string unitSystem)
        {
            IDataVariable var = srcPropData.GetVariableByType(varName);
            if (var != null && var.Count() >= 1)
            {
                IDatum retVal = var.GetConvertedDatum(0, unitSystem, true);
                if (retVal != null)
                    return retVal.Value;
            }

            throw new Exception("Unable to retrieve value.");
        }

        /// <summary>
        ///  Create and clone srcProp data, returns the material property data table.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceKey"></param>
        /// <param name="newChartedProperty"></param>
        /// <returns></returns>
        protected virtual IVariableTable CreateAndCloneSrcPropData(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            // The new table is appended to the charted property, so this should run once per fill,
            // on a property built fresh in UpdateGraphData.
            IVariableTable chartPropData = newChartedProperty.MaterialPropertyDatas.AddNew();

            // The source key's data is bound as a table here. If it does not bind, the next line
            // throws.
            IVariableTable srcProp = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);

            // AUTODYN specific
            newChartedProperty.TypeName = chartPropData.TypeName = srcProp.TypeName;
            // Copying the type name, affix, method and behavior makes the chart table carry the
            // same identity and display name as the source table.
            chartPropData.DefinitionAffix = srcProp.DefinitionAffix;
            chartPropData.DefinitionMethod = srcProp.DefinitionMethod;
            chartPropData.Behavior = srcProp.Behavior;
            return chartPropData;
        }

        #endregion
    }
    #endregion

    public class AUTODYNUtils
    {
        public static Melmedex.Utilities.Color[] Color_RED = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(255, 255, 0, 0) };
        public static Melmedex.Utilities.Color[] Color_BLUE = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(255, 0, 0, 255) };
        public static Melmedex.Utilities.Color[] Color_GREEN_RED = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(255, 0, 255, 0), Melmedex.Utilities.Color.FromARGB(255, 255, 0, 0) };
        public static Melmedex.Utilities.Color[] Color_BLACK = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(255, 0, 0, 0) };

        /// <summary>
        /// Fixed single-color palettes for curves, one array per color. The raw ARGB constants are
        /// passed through unchanged.
        /// </summary>
        public static Melmedex.Utilities.Color[] Color_ForMOGranular = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0x320503FFu) };
        public static Melmedex.Utilities.Color[] Color_ForZerilliArmstrong1 = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0x320503FFu) };
        public static Melmedex.Utilities.Color[] Color_ForZerilliArmstrong2 = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0xA3130CFFu) };
        public static Melmedex.Utilities.Color[] Color_ForZerilliArmstrong3 = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0x794503FFu) };
        public static Melmedex.Utilities.Color[] Color_ForZerilliArmstrong4 = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0xEF3025FFu) };
        public static Melmedex.Utilities.Color[] Color_ForZerilliArmstrong5 = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0xA3E197FFu) };
        public static Melmedex.Utilities.Color[] Color_ForZerilliArmstrong6 = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0x74D363FFu) };
        public static Melmedex.Utilities.Color[] Color_ForZerilliArmstrong7 = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0x3FA22DFFu) };
        public static Melmedex.Utilities.Color[] Color_ForZerilliArmstrong8 = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0x51C83CFFu) };
        public static Melmedex.Utilities.Color[] Color_ForCrushableFoam = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0x320503FFu) };
        public static Melmedex.Utilities.Color[] Color_ForDruckerPrager = new Melmedex.Utilities.Color[] { Melmedex.Utilities.Color.FromARGB(0x320503FFu) };

        /// <summary>
        /// Walks from a table up to its owning material, then down to another property's table with
        /// the given definition and behavior. It returns null if any step is missing, including a
        /// null currentTable.
        /// </summary>
        public static IVariableTable GetDependencyVariableTable(IFullContext context, IVariableTable currentTable, string propName, string propDataName, string definition, string behavior)
        {
            if (currentTable != null)
            {
                DataReference propRef = DataModel.Addin.GetPropertyDataDataReference(currentTable);
                if (propRef != null)
                {
                    DataReference matRef = Commands.Util.GetOwnerMaterial(context, propRef);
                    if (matRef != null)
                    {
                        IMaterial material = context.Project.TryBind<IMaterial>(matRef);
                        if (material != null)
                        {
                            IMaterialProperty refProp = material.GetPropertyByType(propName);
                            if (refProp != null)
                            {
                                return refProp.GetMaterialPropertyDataByQualifier(propDataName, Core.QualifierCollHelper.CreateQualifierColl(definition, behavior));
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
