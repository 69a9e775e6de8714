/*
 * Builds a yield stress versus plastic strain chart for the Steinberg-Guinan strength model, with
 * one curve at 300 K and three at 25, 50 and 75 percent of the melting temperature.
 * FillChartedMaterialProperty clones the source data and adds the five columns.
 * UpdateChartedProperty reads the hardening and derivative constants, then looks for a shear
 * modulus, first in a Shear Modulus dependency and then in an isotropic Elasticity table. It
 * writes 101 strain rows. It returns without writing if a column is missing, a constant fails to
 * read or no shear modulus is found.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using Addin = Melmedex.EngineeringData.DataModel.Addin;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands.Attributes;

namespace Melmedex.EngineeringData.AUTODYNGraphGenerator
{
    [DependsOnProperty("Elasticity", "", "Isotropic", "")]
    [DependsOnProperty("Shear Modulus")]
    /// <summary>
    /// Creates a Steinberg-Guinan graph object.
    /// </summary>
    [ImportGraphData("Steinberg Guinan Strength")]
   public class SteinbergGuinanGraphObject : AUTODYNGraphObject2
    {
       #region Constructors

        /// <summary> Create an instance of the SteinbergGuinanGraphObject graph class. </summary>
        public SteinbergGuinanGraphObject()
        {
            _name = "Steinberg Guinan Chart";
            _title = "Steinberg Guinan Strength";
            _xAxisLabel = "Plastic Strain";
            _yAxisLabel = "Yield Stress";
        }

        #endregion

        #region Private Methods

       /// <summary>
       /// Fill the chartedtable with initial columns.
       /// </summary>
        protected override void FillChartedMaterialProperty(IFullContext context, SourceKey sourceKey, 
            IMaterialProperty newChartedProperty)
        {
            IVariableTable vsdList = CreateAndCloneSrcPropData(context, sourceKey, newChartedProperty);
            IDataVariable var = vsdList.Variables.AddNew("Plastic Strain", false, "");
            var.DefaultUnits = "";
            var = vsdList.Variables.AddNew("Yield Stress 300K", true, "Pressure");
            var.DefaultUnits = _pressureSystemUnit;
            var = vsdList.Variables.AddNew("Yield Stress 25MT", true, "Pressure");
            var.DefaultUnits = _pressureSystemUnit;
            var = vsdList.Variables.AddNew("Yield Stress 50MT", true, "Pressure");
            var.DefaultUnits = _pressureSystemUnit;
            var = vsdList.Variables.AddNew("Yield Stress 75MT", true, "Pressure");
            var.DefaultUnits = _pressureSystemUnit;
        }
       
        /// <summary>
       /// Using the source itabletwrapper to update the charted itabletwrapper.
       /// </summary>
        protected override void UpdateChartedProperty(IFullContext context, SourceKey sourceKey, 
            IMaterialProperty chartedProperty)
        {
            IVariableTable chartedVarTable = chartedProperty.MaterialPropertyDatas.Get(0);
            IDataVariable plasticStrain = chartedVarTable.GetVariableByType("Plastic Strain");
            IDataVariable temp1Strain = chartedVarTable.GetVariableByType("Yield Stress 300K");
            IDataVariable temp2Strain = chartedVarTable.GetVariableByType("Yield Stress 25MT");
            IDataVariable temp3Strain = chartedVarTable.GetVariableByType("Yield Stress 50MT");
            IDataVariable temp4Strain = chartedVarTable.GetVariableByType("Yield Stress 75MT");
            if (plasticStrain == null || temp1Strain == null || temp2Strain == null || temp3Strain == null || temp4Strain == null) return;
            // Units are reset on every update, so the four stress columns carry the same pressure
            // unit their values are written in.
            temp1Strain.DefaultUnits = temp2Strain.DefaultUnits = temp3Strain.DefaultUnits = temp4Strain.DefaultUnits = _pressureSystemUnit;

            // Extract Data
            IVariableTable materialData = context.Project.TryBind<IVariableTable>(sourceKey.SourceData);
            // None of these defaults reach the chart, because a failed read in the try block
            // returns first.
            double initialYieldStress = 0.0, hardeningConstant = 0.0, hardeningExp = 0.0, G_1 = 0.0,
                        G_2 = 0.0, Y_2 = 0.0, tMelt = 0.0, maxYieldStress = 0.0;

            try
            {
                initialYieldStress = GetVariableValue(materialData, "Initial Yield Stress Y", 0, _unitSystem);
                hardeningConstant = GetVariableValue(materialData, "Hardening Constant B", 0, _unitSystem);
                hardeningExp = GetVariableValue(materialData, "Hardening Exponent n", 0, _unitSystem);
                G_1 = GetVariableValue(materialData, "Derivative dG/dP G'P", 0, _unitSystem);
                G_2 = GetVariableValue(materialData, "Derivative dG/dT G'T", 0, _unitSystem);
                Y_2 = GetVariableValue(materialData, "Derivative dY/dP Y'P", 0, _unitSystem);
                tMelt = GetVariableValue(materialData, "Melting Temperature Tmelt", 0, _unitSystem);
                maxYieldStress = GetVariableValue(materialData, "Maximum Yield Stress Ymax", 0, _unitSystem);
            }
            catch (Exception) { return; }
            
            // Defaults
            double plastStartRange = 0.0;
            // The method returns below unless one of the two lookups replaces this value, so the
            // plotted curves always use a modulus read from a table.
            double IM = 200000.0;// Use this as the default if there is no shear modulus depedency
            bool depFound = false;

            // check if a shear modulus dependency exists
            IVariableTable IMdepTable = AUTODYNUtils.GetDependencyVariableTable(context, materialData, "Shear Modulus", "Shear Modulus", "", string.Empty);
            // A Shear Modulus dependency is tried first. Its first Shear Modulus value, converted
            // to _unitSystem, is used when the property data exists and is not suppressed.
            if (IMdepTable != null)
            {
                DataReference IMdepReference = Addin.GetPropertyDataDataReference(IMdepTable);
                if (IMdepReference != null && !Commands.Util.IsEntitySuppressed(context, IMdepReference, true))
                {
                    // read the VariableTable shearmodulus value
                    IDataVariable dataVariable = IMdepTable.GetVariableByType("Shear Modulus");

                    if (dataVariable != null && dataVariable.Count() >= 1)
                    {
                        IDatum datum = dataVariable.GetConvertedDatum(0, _unitSystem, true);
                        if (datum != null)
                        {
                            IM = datum.Value;
                            depFound = true;
                        }
                    }
                }
            }
 
            // check the elasticity if not found already
            if (!depFound)
            {
                // get the top level elasticity variable table itabletwrapper
                IVariableTable ElasticitydepTable = AUTODYNUtils.GetDependencyVariableTable(context, materialData, "Elasticity", "Elasticity", "", "Isotropic");
                // This is consulted only when no usable Shear Modulus dependency was found; the
                // isotropic Elasticity table's Shear Modulus column is read the same way.
                if (ElasticitydepTable != null)
                {
                    // obtain the reference of the table returned
                    DataReference IMdepReference = Addin.GetPropertyDataDataReference(ElasticitydepTable);
                    if (IMdepReference != null && !Commands.Util.IsEntitySuppressed(context, IMdepReference, true))
                    {
                        // read the shear modulus from the isotropic elasticity table
                        IDataVariable dataVariable = ElasticitydepTable.GetVariableByType("Shear Modulus");
                        if (dataVariable != null && dataVariable.Count() > 0)
                        {
                            IDatum datum = dataVariable.GetConvertedDatum(0, _unitSystem, true);
                            if (datum != null)
                            {
                                IM = datum.Value;
                                depFound = true;
                            }
                        }
                    }
                }
            }
            // Can't find the required dependent property so exit.
            if (!depFound)
                return;

            GraphGeneratorRegistry registry = GraphingManager.Instance.GetRegistry(sourceKey);

            // vIndex counts intervals, and 101 rows are written so both ends of the range are
            // included. By default strain runs from 0 to 100 · 0.01 = 1.0 in steps of 0.01.
            uint vIndex = 100;
            double plastEndRange = vIndex * 0.01;

            // Override the X range if the registry does not have default ranges.
            if (!registry.UserRanges.HasDefaultXRanges)
            {
                plastStartRange = registry.UserRanges.xMin;
                plastEndRange = registry.UserRanges.xMax;
            }

            double interval = (plastEndRange - plastStartRange) / vIndex; 

            chartedVarTable.AddRows(vIndex + 1);

            for (uint i = 0; i <= vIndex; ++i)
            {
                plasticStrain.SetDatum(i, plastStartRange, "", false);
                // This is the work-hardening curve Y0·(1 + B·ε)^n capped at Ymax. For example, Y0
                // = 0.5, B = 10, n = 0.5 and ε = 0.3 give 0.5 · 4^0.5 = 1.0, unless Ymax is lower.
                double yieldStress = Math.Min(initialYieldStress * Math.Pow(1 + hardeningConstant * plastStartRange, hardeningExp), maxYieldStress);
                // E_p is 0 at every point, so it adds nothing to the factor 1 + E_p + ... used
                // below.
                double E_p = 0.0;

                double T_1_300K = 300.0;
                double T_2_NMT_1;      // MT - 1   25 % of Tmelt                  
                double T_2_NMT_2;      // MT - 2   50 % of Tmelt
                double T_2_NMT_3;      // MT - 3   75 % of Tmelt     

                // At 300 K the temperature term is G'T/G · 0, so the 300K curve equals the capped
                // hardening curve.
                double Y = yieldStress * (1 + E_p + G_2 / IM * (T_1_300K - 300));
                temp1Strain.SetDatum(i, Y, _pressureSystemUnit, false);

                // Example: with Tmelt = 1800, the temperature here is 0.25 * 1800 = 450.
                T_2_NMT_1 = 0.25 * tMelt;
                // Each hotter curve scales the stress by 1 + (G'T/G)·(T - 300). For example, G'T/G
                // = -0.0001 at T = 450 gives 1 - 0.015 = 0.985.
                Y = yieldStress * (1 + E_p + G_2 / IM * (T_2_NMT_1 - 300));
                temp2Strain.SetDatum(i, Y, _pressureSystemUnit, false);

                T_2_NMT_2 = 0.50 * tMelt;
                Y = yieldStress * (1 + E_p + G_2 / IM * (T_2_NMT_2 - 300));
                temp3Strain.SetDatum(i, Y, _pressureSystemUnit, false);

                T_2_NMT_3 = 0.75 * tMelt;
                Y = yieldStress * (1 + E_p + G_2 / IM * (T_2_NMT_3 - 300));
                temp4Strain.SetDatum(i, Y, _pressureSystemUnit,false);

                // Strain advances by a fixed step, so with a user range the last of the 101 rows
                // lands on xMax, up to rounding.
                plastStartRange += interval;
            }
        }
        #endregion
    }
}
