/*
 * Builds chart data for a bilinear isotropic hardening curve. For each row of the source table,
 * which holds one row per temperature, it produces a strain-stress polyline: an elastic segment up
 * to the yield point, then a hardening segment with the tangent modulus. The public
 * UpdateGraphData creates an empty chartable property with one variable table per source row,
 * registers it with GraphingManager, and hands the returned reference to the protected overload,
 * which fills the tables. Young's modulus is not read from the hardening table but from the owning
 * material's isotropic elasticity at each row's temperature, so a row whose material or modulus
 * cannot be resolved makes the whole result null. The multilinear class only declares its import
 * and leaves charting to the grouped generator, and SourceKeyHelper collects the Bilinear and
 * Multilinear tables reachable from a reference.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Commands.Attributes;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.GraphGeneration;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.GraphDataGenerator
{
    /// <summary>
    /// Charts Bilinear Isotropic Hardening; the declared dependency on isotropic elasticity matches
    /// the Young's modulus lookup in the protected UpdateGraphData.
    /// </summary>
    [DependsOnPropertyAttribute("Elasticity", "", "Isotropic", "")]
    [ImportGraphDataAttribute("Isotropic Hardening", "Bilinear", "")]
    public class BISOHardeningGraphData : GraphDataBase
    {
        /// <summary>
        /// Returns six styles, all solid lines without dot markers, each coloured with the palette
        /// entry at the same index from 0 to 5, so up to six plotted curves get distinct colours.
        /// </summary>
        public override List<VariableStyle> GetVariableStyles(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference chartedDataRef)
        {
            List<VariableStyle> plotLines = new List<VariableStyle>();
            for (int i = 0; i < 6; i++)
            {
                VariableStyle ls = VariableStyle.DefaultStyle.Clone;
                ls.LineStyle = Melmedex.Graphics.Data.RenderStyle.LineStyles.Solid;
                ls.DotStyle = Melmedex.Graphics.Data.RenderStyle.DotStyles.None;
                ls.LineColors = new List<Melmedex.Utilities.Color>() { VariableStyle.ColorPallette[i] };
                plotLines.Add(ls);
            }
            return plotLines;
        }
        /// <summary>
        /// Returns null when the key is missing, points at something other than a material property
        /// or property data, or cannot be bound; otherwise it lays out empty chart tables and lets
        /// the protected overload compute the points.
        /// </summary>
        public override Melviren.TabularData.ITabularData UpdateGraphData(Melmedex.Core.Commands.IFullContext context, Melmedex.EngineeringData.Commands.SourceKey sourceKey)
        {
            if ((null == sourceKey) || ((sourceKey.SourceData.Type != "MaterialProperty") && (sourceKey.SourceData.Type != "MaterialPropertyData")))
            {
                return null;
            }

            IMaterialPropertyData sourceData = context.Project.TryBind<IMaterialPropertyData>(sourceKey.SourceData);
            if (null == sourceData)
            {
                return null;
            }

            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);

            IMaterialProperty newDatatable = new MaterialPropertyClass();
            newDatatable.TypeName = "Isotropic Hardening";
            // Creates one output table per source row, so source row i later fills table i; the
            // temperature column is added only when there are several rows, which is why the
            // filling code checks for a null temperature variable.
            for (int i = 0; i < sourceData.RowsCount; i++)
            {
                IVariableTable vartab = newDatatable.MaterialPropertyDatas.AddNew();
                vartab.TypeName = "Isotropic Hardening";
                vartab.DefinitionMethod = "Bilinear";
                vartab.DefinitionAffix = sourceData.DefinitionAffix;
                IDataVariable plstrain = this.AddVariable(vartab, "Strain", "Strain", false);
                plstrain.DefaultUnits = this._StrainUnit;
                if (sourceData.RowsCount > 1)
                {
                    IDataVariable temp = this.AddVariable(vartab, "Temperature", "Temperature", false);
                    temp.DefaultUnits = this._TemperatureUnit;
                }
                IDataVariable stress = this.AddVariable(vartab, "Stress", "Stress", true);
                stress.DefaultUnits = this._StressUnit;
            }
            // The new property is registered first because the protected overload binds it back
            // through the returned reference rather than using newDatatable directly.
            DataReference chartableDataRef = GraphingManager.Instance.UpdateGraphableDataObject(context, sourceKey, newDatatable);
            return this.UpdateGraphData(context, registry, sourceData, chartableDataRef);
        }
        /// <summary>
        /// Computes the points in two passes. The first pass reads every row and its elastic
        /// modulus and derives a shared strain axis range. The second pass writes each row's
        /// polyline against that range, so all curves end at the same strain. Returns the filled
        /// chartable property, or null if any row fails.
        /// </summary>
        protected Melviren.TabularData.ITabularData UpdateGraphData(Melmedex.Core.Commands.IFullContext context, GraphGeneratorRegistry registry, IMaterialPropertyData sourceData, Melmedex.Core.DataModel.DataReference drChartableDataRef)
        {
            var sourceVariableTable = (IVariableTable)sourceData;
            if (null == sourceVariableTable)
            {
                return null;
            }

            IMaterialProperty pChartableData = context.Project.TryBind<IMaterialProperty>(drChartableDataRef);
            if (null == pChartableData)
            {
                return null;
            }

            // Stays null until a table has been filled without an exception, so an empty source or
            // a failure in the writing pass returns null.
            IMaterialProperty pExcessChartableData = null;
            ((MaterialPropertyClass)pChartableData).BeginBatchUpdate();
            List<double> temperatures = new List<double>();
            List<double> emods = new List<double>();
            List<double> sigyields = new List<double>();
            List<double> tangmods = new List<double>();
            List<double> pleyyields = new List<double>();
            // With user ranges the strain axis is fixed to xMin..xMax; with default ranges it
            // starts at 0 and the maximum starts at double.MinValue, so the first row's
            // five-times-yield strain replaces it.
            double minPStrain = registry.UserRanges.HasDefaultXRanges ? 0.0 : registry.UserRanges.xMin;
            double maxPStrain = registry.UserRanges.HasDefaultXRanges ? double.MinValue : registry.UserRanges.xMax;
            double[] pStrainRange = { minPStrain, maxPStrain };
            // Stress extremes start at 0 and the lowest double, so the lower bound only drops
            // below 0 for a negative hardening stress.
            double[] stressRange = { 0, double.MinValue };
            try
            {
                for (uint rowIndex = 0; rowIndex < sourceVariableTable.RowsCount; rowIndex++)
                {
                    //Get Axis Values
                    double temp = GetVariableValue(sourceVariableTable, "Temperature", rowIndex, this._TemperatureUnit);
                    // Stays 0 when the property data reference, its owning material or the
                    // material binding cannot be resolved, which then aborts the whole computation
                    // below.
                    double emod = 0.0;
                    DataReference pMaterialDataReference1 = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(sourceVariableTable);
                    if (null != pMaterialDataReference1)
                    {
                        DataReference pMaterialDataReference2 = Melmedex.EngineeringData.Commands.Util.GetOwnerMaterial(context, pMaterialDataReference1);
                        if (null != pMaterialDataReference2)
                        {
                            IMaterial pspMat = context.Project.TryBind<IMaterial>(pMaterialDataReference2);
                            if (null != pspMat)
                            {
                                IDatum datumdegC = new DatumClass(temp, this._TemperatureUnit);
                                // Young's modulus is evaluated at this row's temperature in Pa,
                                // the same unit as the yield strength and tangent modulus, so the
                                // yield strain computed below is a plain ratio.
                                IDatum youngsmod = pspMat.GetIsotropicLinearElasticDatum("Young's Modulus", this._StressUnit, datumdegC);
                                emod = youngsmod.Value;
                            }
                        }
                    }

                    // A yield strain can be computed only from a positive modulus; otherwise the
                    // throw at the end of the loop body is caught below, which ends the batch
                    // update and returns null.
                    if (0 < emod)
                    {
                        temperatures.Add(temp);
                        emods.Add(emod);

                        //Calculate stress
                        double sigyield = GetVariableValue(sourceVariableTable, "Yield Strength", rowIndex, this._StressUnit);
                        sigyields.Add(sigyield);

                        double tangmod = GetVariableValue(sourceVariableTable, "Tangent Modulus", rowIndex, this._StressUnit);
                        tangmods.Add(tangmod);

                        // Yield strain, e.g. 250e6 Pa / 200e9 Pa = 0.00125.
                        double pleyield = sigyield / emod;
                        pleyyields.Add(pleyield);

                        //5 times yield strain sets max axis for pStrain
                        double can = 5.0 * pleyield;
                        // Under default ranges the strain axis maximum becomes five times the
                        // largest yield strain over all rows; e.g. 0.00125 gives 0.00625.
                        if (registry.UserRanges.HasDefaultXRanges && can > pStrainRange[1])
                        {
                            pStrainRange[1] = can;
                        }

                        //Stress with Tangent Modulus Calculates stress extremes of chart
                        double str = sigyield + (tangmod * (can - pleyield));
                        if (str < stressRange[0])
                        {
                            stressRange[0] = str;
                        }
                        if (str > stressRange[1])
                        {
                            stressRange[1] = str;
                        }
                        continue;
                    }
                    throw new Exception();
                }
            }
            catch (Exception)
            {
                ((MaterialPropertyClass)pChartableData).EndBatchUpdate();
                return null;
            }

            // Output table i is the one created for source row i; every source row reached this
            // point, because the first pass aborts on any row without a positive modulus.
            int index = 0;
            foreach (double temp in temperatures)
            {
                IVariableTable ptable = pChartableData.MaterialPropertyDatas.Get(index);
                ((VariableTable)ptable).BeginBatchUpdate();
                CleanVariableTable(ptable);
                IDataVariable ptempVar = ptable.GetVariableByType("Temperature");
                if (null != ptempVar)
                {
                    ((Variable)ptempVar).BeginBatchUpdate();
                }
                IDataVariable pStrain = ptable.GetVariableByType("Strain");
                ((Variable)pStrain).BeginBatchUpdate();
                IDataVariable pStress = ptable.GetVariableByType("Stress");
                ((Variable)pStress).BeginBatchUpdate();
                try
                {
                    if (null != ptempVar)
                    {
                        SetVariableValue(ptempVar, temperatures[index], this._TemperatureUnit);
                    }
                    //Filling in from 0 if needed
                    if (pStrainRange[0] < pleyyields[index])
                    {
                        // Points are written in increasing strain order. This start point lies
                        // below yield on the elastic line, clamped to strain 0, with stress
                        // sigyield / yield strain * strain, which equals the modulus times the
                        // strain.
                        double str = pStrainRange[0];
                        if (str < 0.0)
                        {
                            str = 0.0;
                        }
                        // A zero strain gives zero stress directly.
                        double sll = str == 0.0 ? str : (sigyields[index] / pleyyields[index]) * str;
                        SetVariableValue(pStrain, str, this._StrainUnit);
                        SetVariableValue(pStress, sll, this._StressUnit);
                    }
                    //Filling in if needed
                    if (pStrainRange[1] < pleyyields[index])
                    {
                        // If the whole axis ends before yield, the curve stops on the elastic line
                        // at the axis maximum and no hardening point follows.
                        double str = pStrainRange[1];
                        double sll = str == 0.0 ? str : (sigyields[index] / pleyyields[index]) * str;
                        SetVariableValue(pStrain, str, this._StrainUnit);
                        SetVariableValue(pStress, sll, this._StressUnit);
                    }
                    // The yield point is written only when it lies strictly inside the axis range;
                    // e.g. a default range of 0..0.00625 with yield strain 0.00125 gives the
                    // points (0, 0), (0.00125, 250e6) and (0.00625, 260e6).
                    if (pleyyields[index] > pStrainRange[0] && pleyyields[index] < pStrainRange[1])
                    {
                        double str = pleyyields[index];
                        double sll = sigyields[index];
                        SetVariableValue(pStrain, str, this._StrainUnit);
                        SetVariableValue(pStress, sll, this._StressUnit);
                    }
                    // A range that starts beyond yield begins on the hardening line at sigyield +
                    // tangent modulus * (strain - yield strain).
                    if (pStrainRange[0] > pleyyields[index])
                    {
                        double str = pStrainRange[0];
                        double sll = sigyields[index] + tangmods[index] * (str - pleyyields[index]);
                        SetVariableValue(pStrain, str, this._StrainUnit);
                        SetVariableValue(pStress, sll, this._StressUnit);
                    }
                    // The end point lies on the hardening line whenever the axis maximum exceeds
                    // the yield strain.
                    if (pStrainRange[1] > pleyyields[index])
                    {
                        double str = pStrainRange[1];
                        double sll = sigyields[index] + tangmods[index] * (str - pleyyields[index]);
                        SetVariableValue(pStrain, str, this._StrainUnit);
                        SetVariableValue(pStress, sll, this._StressUnit);
                    }
                }
                catch (Exception)
                {
                    // A failed write discards the whole result; the finally block still closes
                    // this table's batch updates before the loop exits.
                    pExcessChartableData = null;
                    break;
                }
                finally
                {
                    ((Variable)pStress).EndBatchUpdate();
                    ((Variable)pStrain).EndBatchUpdate();
                    if (null != ptempVar)
                    {
                        ((Variable)ptempVar).EndBatchUpdate();
                    }
                    ((VariableTable)ptable).EndBatchUpdate();
                }
                // Reached only after a table has been written without an exception.
                pExcessChartableData = pChartableData;
                index++;
            }
            ((MaterialPropertyClass)pChartableData).EndBatchUpdate();
            return pExcessChartableData;
        }
        /// <summary>
        /// These units are used both to read source values and to write the chart, so stresses and
        /// the modulus share pascals and strains are unitless ratios.
        /// </summary>
        protected string _StressUnit = "Pa";
        protected string _StrainUnit = "m m^-1";
        protected string _TemperatureUnit = "C";
    }

    /// <summary>
    /// Declares the multilinear isotropic import with DefaultGroupedGenerator; this class's
    /// UpdateGraphData always throws, so charting must go through that generator.
    /// </summary>
    [ImportGraphDataAttribute("Isotropic Hardening", "Multilinear", "", typeof(DefaultGroupedGenerator))]
    public class MISOHardeningGraphData : GraphDataBase
    {
        public override Melviren.TabularData.ITabularData UpdateGraphData(Melmedex.Core.Commands.IFullContext context, Melmedex.EngineeringData.Commands.SourceKey sourceKey)
        {
            throw new System.Exception("MultilinearIsotropic Hardening Should have been charted by the DefaultGroupGenerator");
        }
    }

    /// <summary>
    /// Collects chartable keys for a reference. If it binds as a material property, one key is
    /// added per contained Bilinear or Multilinear table. If it binds as a single property data of
    /// either method, a key is added for the reference itself. Both checks run, and a reference
    /// that binds neither way yields an empty list.
    /// </summary>
    internal class SourceKeyHelper
    {
        internal static List<SourceKey> GetSourceKeys(IProtectedContext context, DataReference drSourceData)
        {
            List<SourceKey> skeys = new List<SourceKey>();
            IMaterialProperty datatable = context.Project.TryBind<IMaterialProperty>(drSourceData);
            if (null != datatable)
            {
                foreach (IMaterialPropertyData vartab in datatable.MaterialPropertyDatas)
                {
                    if ((vartab.DefinitionMethod == "Bilinear") || (vartab.DefinitionMethod == "Multilinear"))
                    {
                        DataReference drGraphReference = Addin.GetPropertyDataDataReference(vartab);
                        skeys.Add(new SourceKey(drGraphReference, null, true));
                    }
                }
            }
            IMaterialPropertyData spiso = context.Project.TryBind<IMaterialPropertyData>(drSourceData);
            if (null != spiso)
            {
                if ((spiso.DefinitionMethod == "Bilinear") || (spiso.DefinitionMethod == "Multilinear"))
                {
                    DataReference drGraphReference = drSourceData;
                    skeys.Add(new SourceKey(drGraphReference, null, true));
                }
            }
            return skeys;
        }
    }
}
