using System;
using System.Collections.Generic;
using Melviren.TabularData;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;


namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    #region Base Class
    /// <summary>
    /// This class manages the construction of AutoDyn Charts that make use of Compacition EOS MP
    /// </summary>
    public abstract class CompactionEOSGraphObject : AUTODYNGraphObject2
    {
        #region Interface
        /// <summary>
        /// Sets chart name, title and x label. Derived classes set the y label. For the plain
        /// compaction EOS classes it stays null.
        /// </summary>
        public CompactionEOSGraphObject()
        {
            _name = "Compaction EOS Chart";
            _title = "Compaction EOS";
            _xAxisLabel = "Density";
        }
        #endregion

        /// <summary>
        /// Implation of pure virtual base function... Find the requisite source keys needed to generate this plugin output
        /// </summary>
        /// <param name="context">The current context</param>
        /// <param name="drSourceData">Material property source data</param>
        /// <returns>List of source keys needed to calculate this graph data</returns>
        public override List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            // This is the list of source Keys that will be returned
            List<SourceKey> keys = new List<SourceKey>();

            // Getting the material property under consideration and beginning to build the relevant source keys
            IMaterialProperty srcProp = context.Project.TryBind<IMaterialProperty>(drSourceData);
            // A property key gives source keys for all its tables. A property data key gives keys
            // for only that table. Both kinds are tried, because drSourceData may be either.
            if (srcProp != null)
            {
                // get each area of the MP property. This is linear or non-linear unloading, and path, for example.
                foreach (IMaterialPropertyData pmd in srcProp.MaterialPropertyDatas)
                {
                    DataReference propDataRef = DataModel.Addin.GetPropertyDataDataReference(pmd);

                    // Only tables with exactly a primary independent and no further independents
                    // are charted. This matches what AddVariablesToChart can plot.
                    if (pmd.PrimaryIndependent != null && pmd.Independents.Count == 0)
                    {
                        foreach (IDataVariable var in pmd.Dependents)
                        {
                            DataReference varaibleDataRef = EngineeringData.DataModel.Addin.GetVariableDataReference(var);
                            SourceKey key = new SourceKey(propDataRef, varaibleDataRef, true);
                            keys.Add(key);
                        }
                    }
                }
            }

            IMaterialPropertyData propData = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            if (propData != null && propData.PrimaryIndependent != null && propData.Independents.Count == 0)
            {
                foreach (IDataVariable var in propData.Dependents)
                {
                    DataReference varaibleDataRef = EngineeringData.DataModel.Addin.GetVariableDataReference(var);
                    SourceKey key = new SourceKey(drSourceData, varaibleDataRef, true);
                    keys.Add(key);
                }
            }

            return keys;
        }

        /// <summary>
        /// This function create the variable table chart property of type compaction EOS material property, 
        /// prepares the table with metadata, but does not generate the actual data.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceKey"></param>
        /// <param name="newChartedProperty"></param>
        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            // The plain compaction EOS fill copies the table metadata but adds no variables.
            // UpdateChartedProperty then returns early when the chart table has no primary
            // independent or dependent.
            CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
        }

        /// <summary>
        ///  This function performs the actual work of calculating the compaction EOS chart variable table
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceKey"></param>
        /// <param name="chartedProperty"></param>
        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty chartedProperty)
        {
            if (chartedProperty == null || sourceKey == null )
                return;

            IMaterialPropertyData srcProp = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            if (srcProp == null)
                return;

            // Only the first chart table and its first dependent are filled, matching the single
            // table made by CreateAndCloneSrcPropData.
            IVariableTable referProp = chartedProperty.MaterialPropertyDatas.Get(0);
            if (referProp == null)
                return;

            IDataVariable primeVar = referProp.PrimaryIndependent;
            if (primeVar == null)
                return;

            IDataVariable depVar = referProp.Dependents.Get(0);
            if (depVar == null)
                return;

            uint depVarCount = 0;
            uint prmVarCount = 0;

            // The source table is read by the names of its own first dependent and primary
            // independent, not by the chart table's variable names.
            IDataVariable depCompare = srcProp.GetVariableByType(srcProp.Dependents.Get(0).Name);
            if (depCompare != null)
                depVarCount = depCompare.Count();

            IDataVariable prmCompare = srcProp.GetVariableByType(srcProp.PrimaryIndependent.Name);
            if (prmCompare != null)
                prmVarCount = prmCompare.Count();

            // Rows are copied in pairs, so unequal counts leave the chart table empty instead of
            // pairing mismatched points. This also covers a missing source variable, which gives a
            // count of 0.
            if (prmVarCount != depVarCount || depCompare == null || prmCompare == null)
                return; // trying to set 5 density with 3 pressures (PD19 with avera/conti that has 3 pressures, 3 densities)

            // The chart variables take the unit of the first stored source datum, or the
            // variable's unit when there is no datum. The values below are still written in the SI
            // system.
            IDatum pmd = depCompare.GetDatum(0, false);

            if (pmd != null)
                depVar.DefaultUnits = pmd.Unit;
            else
                depVar.DefaultUnits = depCompare.Unit;

            pmd = prmCompare.GetDatum(0, false);
            if (pmd != null)
                primeVar.DefaultUnits = pmd.Unit;
            else
                primeVar.DefaultUnits = prmCompare.Unit;

            double vY = 0;
            double vY2 = 0;
            // Rows are added once for the whole copy. The table was emptied by
            // CleanChartedProperty just before, so indices start at 0.
            referProp.AddRows(prmVarCount);
            for (uint ui = 0; ui < prmVarCount; ui++)
            {
                // Each value is converted to SI on read and stored as SI. A datum that fails to
                // convert makes .Value throw and stops the copy partway.
                vY = depCompare.GetConvertedDatum(ui, _unitSystem, true).Value; // sets the row to the value of the property data, converted into the unit system
                depVar.SetDatum(ui, vY, _unitSystem, false);

                vY2 = prmCompare.GetConvertedDatum(ui, _unitSystem, true).Value;
                primeVar.SetDatum(ui, vY2, _unitSystem, false);
            }
        }
        /// <summary>
        /// This is used only to determine which properties to copy when constructing the cloned data table, 
        /// </summary>
        /// <param name="context"></param>
        /// <param name="sourceKey"></param>
        /// <param name="chartPropData"></param>
        /// <param name="varName"></param>
        /// <param name="isDependent"></param>
        /// <param name="quantityType"></param>
        protected void AddVariableToChartPropData(IFullContext context, SourceKey sourceKey, IVariableTable chartPropData, System.String varName, bool isDependent, System.String quantityType)
        {
            // Adds one variable to the chart table. Its default unit is the unit of the source
            // variable's first datum, if there is one. Otherwise it is the SI unit of
            // quantityType, or an empty unit when the quantity name is not known.
            IVariableTable srcProp = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);
            IDataVariable var = chartPropData.Variables.AddNew(varName, isDependent, quantityType);

            bool isDefaultUnitSet = true;
            IDataVariable srcVar = srcProp.GetVariableByType(varName);
            if (srcVar != null)
            {
                IDatum value = srcVar.GetDatum(0, false);
                if (value != null)
                {
                    var.DefaultUnits = value.Unit;
                    isDefaultUnitSet = false;
                }
            }
            if (isDefaultUnitSet)
            {
                if (Melmedex.Core.Units.UnitsManager.IsValidQuantityName(quantityType))
                {
                    var.DefaultUnits = Melmedex.Core.Units.UnitsManager.GetQuantityUnitForUnitSystem(_unitSystem, quantityType);
                }
                else
                {
                    var.DefaultUnits = "";
                }
            }
        }
        #endregion
    }

    #region Derived classes
    /// <summary>
    /// This class provides plugin functionality for creating linear compaction EOS plots. Each class that derives from
    /// generic compaction EOS needs to specialize the FillChartedMaterialProperty function.
    /// </summary>
    [ImportGraphData("Compaction EOS", "Linear", "")]
    public class CompactionEOSGraphObjectLinear : CompactionEOSGraphObject
    {
        public CompactionEOSGraphObjectLinear() { }
    }
    /// <summary>
    /// This class provides plugin functionality for creating non-linear compaction EOS plots. Each class that derives from
    /// generic compaction EOS needs to specialize the FillChartedMaterialProperty function.
    /// </summary>
    [ImportGraphData("Compaction EOS", "Non-Linear", "")]
    public class CompactionEOSGraphObjectNonLinear : CompactionEOSGraphObject
    {
        public CompactionEOSGraphObjectNonLinear() { }
    }


    /// <summary>
    /// This class implements the shared functionality needed to create compaction path material property plots
    /// </summary>
    public abstract class CompactionPathGraphObjectBase : CompactionEOSGraphObject
    {
        public CompactionPathGraphObjectBase()
        {
            _yAxisLabel = "Pressure";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            /************************** PROPERTY DATA ************************************/
            IVariableTable chartPropData = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            /******************* Create Empty Table for PMD X and Y Axis*****************/
            AddVariableToChartPropData(context, sourceKey, chartPropData, "Pressure", true, "Pressure");
            // Pressure is added as the dependent (y) and Density as the primary independent (x),
            // matching the Density x label and Pressure y label.
            AddVariableToChartPropData(context, sourceKey, chartPropData, "Density", false, "Density");
        }
    }

    /// <summary>
    /// This class provides plugin functionality for creating linear compaction Path plots. 
    /// </summary>
    [ImportGraphData("Compaction Path", "Linear", "")]
    public class CompactionPathGraphObjectLinear : CompactionPathGraphObjectBase
    {
        public CompactionPathGraphObjectLinear() { }
    }
    /// <summary>
    /// This class provides plugin functionality for creating non-linear compaction Path plots.
    /// </summary>
    [ImportGraphData("Compaction Path", "Non-Linear", "")]
    public class CompactionPathGraphObjectNonLinear : CompactionPathGraphObjectBase
    {
        public CompactionPathGraphObjectNonLinear() { }
    }

    /// <summary>
    /// This class provides plugin functionality for creating Linear Unloading Property plots.
    /// </summary>
    [ImportGraphData("Linear Unloading", "Linear", "")]
    public class LinearUnloadingGraphData : CompactionEOSGraphObject
    {
        public LinearUnloadingGraphData()
        {
            _yAxisLabel = "Soundspeed";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable chartPropData = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            AddVariableToChartPropData(context, sourceKey, chartPropData, "Density", false, "Density");
            // Soundspeed uses the Velocity quantity, so an unset unit falls back to the SI
            // velocity unit.
            AddVariableToChartPropData(context, sourceKey, chartPropData, "Soundspeed", true, "Velocity");
        }
    }

    /// <summary>
    /// This class provides plugin functionality for creating Nonlinear Unloading Property plots.
    /// </summary>
    [ImportGraphData("Non-Linear Unloading", "Non-Linear", "")]
    public class NonLinearUnloadingGraphData : CompactionEOSGraphObject
    {
        public NonLinearUnloadingGraphData()
        {
            _yAxisLabel = "Bulk Modulus";
        }

        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, IMaterialProperty newChartedProperty)
        {
            IVariableTable chartPropData = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            AddVariableToChartPropData(context, sourceKey, chartPropData, "Density", false, "Density");
            // Bulk modulus uses the Pressure quantity for its units, so an unset unit falls back
            // to the SI pressure unit.
            AddVariableToChartPropData(context, sourceKey, chartPropData, "Bulk Modulus", true, "Pressure");
        }
    }
    #endregion
}
