/*
 * Translates Workbench Mechanical unit information into forms other code can use: a unit category
 * becomes a quantity name, the active unit system becomes its consistent counterpart, and that
 * counterpart becomes a solver unit-system string. The two unit-string methods chain these steps
 * and pass the quantity name and solver string to UnitsManager.GetQuantityUnitForUnitSystem to get
 * a unit label. The methods that take the Mechanical API read the unit system from the "ds" entry
 * of the data model's internal dictionary on every call. The class keeps no state, so its methods
 * can be called in any order. The text "Units not supported" is a sentinel shared by the
 * solver-name mapping and both of its callers.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Units;
using Melmedex.ACT.Mechanical;
using Melmedex.Common.Interop.DSWBApplet;
using Melmedex.Common.Interop.WBUnitTypes;
using Melmedex.Common.Interop.WBUtils;

namespace MechanicalTools
{
    /// <summary>
    /// <para>Provides utility methdos to deal with unit issues.</para>
    /// </summary>
    public static class UnitsLayer
    {
        /// <summary>
        /// <para>Converts the input WB Unit Type to a human readable string.</para>
        /// </summary>
        /// <param name="type">
        /// <para>The WB Unit Type.</para>
        /// <para>May not be null.</para>
        /// </param>
        /// <returns>The human readable string</returns>
        public static string GetQuantityName(WBUnitCategoryType type)
        {
            // Each category is mapped to the quantity name that later goes to UnitsManager.
            // Several categories share one name, and a category with no name, whether listed here
            // or not, yields an empty string.
            switch (type)
            {
                // W_N_mm_Mg_mJ_s_UCT is grouped with the dimensionless category, so it also
                // reports as "Dimensionless".
                case WBUnitCategoryType.W_N_mm_Mg_mJ_s_UCT:
                case WBUnitCategoryType.W_Dimensionless_UCT:
                    return "Dimensionless";
                case WBUnitCategoryType.W_Acceleration_UCT:
                    return "Acceleration";
                case WBUnitCategoryType.W_Angle_UCT:
                    return "Angle";
                case WBUnitCategoryType.W_AngularVelocity_UCT:
                    return "Angular Velocity";
                case WBUnitCategoryType.W_Area_UCT:
                    return "Area";
                case WBUnitCategoryType.W_Capacitance_UCT:
                    return "Capacitance";
                case WBUnitCategoryType.W_Charge_UCT:
                    return "Electric Charge";
                case WBUnitCategoryType.W_ChargeDensity_UCT:
                    return "Electric Charge Density";
                case WBUnitCategoryType.W_Conductivity_UCT:
                    return "Thermal Conductivity";
                case WBUnitCategoryType.W_Current_UCT:
                    return "Current";
                case WBUnitCategoryType.W_CurrentDensity_UCT:
                    return "Electric Current Density";
                case WBUnitCategoryType.W_Density_UCT:
                    return "Density";
                case WBUnitCategoryType.W_Distance_UCT:
                    // Distance and Length both report "Length", so either category leads to the
                    // same UnitsManager lookup.
                    return "Length";
                case WBUnitCategoryType.W_ElectricConductivity_UCT:
                    return "Electrical Conductivity";
                case WBUnitCategoryType.W_ElectricField_UCT:
                    return "Electric Field";
                case WBUnitCategoryType.W_ElectricFluxDensity_UCT:
                    return "Electric Flux Density";
                case WBUnitCategoryType.W_ElectricResistivity_UCT:
                    return "Electrical Resistivity";
                case WBUnitCategoryType.W_Energy_UCT:
                    return "Energy";
                case WBUnitCategoryType.W_FilmCoefficient_UCT:
                    return "Heat Transfer Coefficient";
                case WBUnitCategoryType.W_Force_UCT:
                    return "Force";
                case WBUnitCategoryType.W_ForceIntensity_UCT:
                    return "Force Intensity";
                case WBUnitCategoryType.W_Frequency_UCT:
                    return "Frequency";
                case WBUnitCategoryType.W_HeatFlux_UCT:
                    return "Heat Flux";
                case WBUnitCategoryType.W_HeatGeneration_UCT:
                    return "Heat Generation";
                case WBUnitCategoryType.W_HeatRate_UCT:
                    return "Heat Rate";
                case WBUnitCategoryType.W_Inductance_UCT:
                    return "Inductance";
                case WBUnitCategoryType.W_InverseStress_UCT:
                    return "Inverse Stress";
                case WBUnitCategoryType.W_Length_UCT:
                    return "Length";
                case WBUnitCategoryType.W_MagneticFieldIntensity_UCT:
                    return "Magnetic Field Intensity";
                case WBUnitCategoryType.W_MagneticFlux_UCT:
                    return "Magnetic Flux";
                case WBUnitCategoryType.W_MagneticFluxDensity_UCT:
                    return "Magnetic Flux Density";
                case WBUnitCategoryType.W_Mass_UCT:
                    return "Mass";
                case WBUnitCategoryType.W_Moment_UCT:
                    return "Moment";
                case WBUnitCategoryType.W_MomentOfArea_UCT:
                    return "Moment of Inertia of Area";
                case WBUnitCategoryType.W_Permeability_UCT:
                    return "Magnetic Permeability";
                case WBUnitCategoryType.W_Permittivity_UCT:
                    return "Electrical Permittivity";
                // Electric potential is measured in volts, so it is reported as "Voltage".
                case WBUnitCategoryType.W_Potential_UCT:
                    return "Voltage";
                case WBUnitCategoryType.W_Power_UCT:
                    return "Power";
                case WBUnitCategoryType.W_Pressure_UCT:
                    return "Pressure";
                case WBUnitCategoryType.W_RelativePermeability_UCT:
                    return "Relative Permeability";
                case WBUnitCategoryType.W_RelativePermittivity_UCT:
                    return "Relative Permittivity";
                case WBUnitCategoryType.W_SectionModulus_UCT:
                    return "Section Modulus";
                case WBUnitCategoryType.W_SpecificHeat_UCT:
                    return "Specific Heat Capacity";
                case WBUnitCategoryType.W_SpecificWeight_UCT:
                    return "Specific Weight";
                case WBUnitCategoryType.W_ShearStrain_UCT:
                    return "Shear Strain";
                case WBUnitCategoryType.W_Stiffness_UCT:
                    return "Stiffness";
                case WBUnitCategoryType.W_Strain_UCT:
                    return "Strain";
                case WBUnitCategoryType.W_Stress_UCT:
                    return "Stress";
                case WBUnitCategoryType.W_Strength_UCT:
                    return "Strength";
                case WBUnitCategoryType.W_ThermalExpansivity_UCT:
                    return "Thermal Expansivity";
                case WBUnitCategoryType.W_Temperature_UCT:
                    return "Temperature";
                case WBUnitCategoryType.W_Time_UCT:
                    return "Time";
                case WBUnitCategoryType.W_Velocity_UCT:
                    return "Velocity";
                case WBUnitCategoryType.W_Voltage_UCT:
                    return "Voltage";
                case WBUnitCategoryType.W_Volume_UCT:
                    return "Volume";
                case WBUnitCategoryType.W_GasketStiffness_UCT:
                    return "Gasket Stiffness";
                case WBUnitCategoryType.W_SecondMomentOfMass_UCT:
                    return "Moment of Inertia of Mass";
                case WBUnitCategoryType.W_AccelerationPSD_UCT:
                    return "PSD Acceleration";
                case WBUnitCategoryType.W_AccelerationPSD_Gravity_UCT:
                    return "PSD Acceleration Gravity";
                case WBUnitCategoryType.W_DisplacementPSD_UCT:
                    return "PSD Displacement";
                case WBUnitCategoryType.W_VelocityPSD_UCT:
                    return "PSD Velocity";
                case WBUnitCategoryType.W_RotationalDamping_UCT:
                    return "Rotational Damping";
                case WBUnitCategoryType.W_RotationalStiffness_UCT:
                    return "Rotational Stiffness";
                case WBUnitCategoryType.W_TranslationalDamping_UCT:
                    return "Translational Damping";
                case WBUnitCategoryType.W_AngularAcceleration_UCT:
                    return "Angular Acceleration";
                case WBUnitCategoryType.W_SeebeckCoefficient_UCT:
                    return "Seebeck Coefficient";
                case WBUnitCategoryType.W_DecayConstant_UCT:
                    return "Decay Constant";
                case WBUnitCategoryType.W_FractureEnergy_UCT:
                    return "Fracture Energy";
                case WBUnitCategoryType.W_ShockVelocity_UCT:
                    return "Shock Velocity";
                case WBUnitCategoryType.W_EnergyDensityByMass_UCT:
                    return "Energy Density by Mass";
                case WBUnitCategoryType.W_ElectricConductancePerUnitArea_UCT:
                    return "Electric Conductance Per Unit Area";
                case WBUnitCategoryType.W_PSDStress_UCT:
                    return "PSD Stress";
                case WBUnitCategoryType.W_PSDStrain_UCT:
                    return "PSD Strain";
                case WBUnitCategoryType.W_PSDForce_UCT:
                    return "PSD Force";
                case WBUnitCategoryType.W_PSDMoment_UCT:
                    return "PSD Moment";
                case WBUnitCategoryType.W_PSDPressure_UCT:
                    return "PSD Pressure";
                case WBUnitCategoryType.W_ForcePerAngularUnit_UCT:
                    return "Force Per Angular Unit";
                case WBUnitCategoryType.W_Impulse_UCT:
                    return "Impulse";
                case WBUnitCategoryType.W_ImpulsePerAngularUnit_UCT:
                    return "Impulse Per Angular Unit";
                case WBUnitCategoryType.W_TemperatureDifference_UCT:
                    return "Temperature Difference";
                case WBUnitCategoryType.W_MaterialImpedance_UCT:
                    return "Material Impedance";
                case WBUnitCategoryType.W_RSAcceleration_UCT:
                    return "RS Acceleration Gravity";
                case WBUnitCategoryType.W_RSAcceleration_Gravity_UCT:
                    return "RS Acceleration Gravity";
                // These two metric categories get no quantity name. The unit-string methods pass
                // the empty string on unchanged.
                case WBUnitCategoryType.W_MomentOfAreaMetric_UCT:
                case WBUnitCategoryType.W_SectionModulusMetric_UCT:
                    return "";
                case WBUnitCategoryType.W_WarpingFactor_UCT:
                    return "Warping Factor";
                case WBUnitCategoryType.W_Thermal_Conductance_UCT:
                    return "Thermal Conductance";
                case WBUnitCategoryType.W_Inverse_Length_UCT:
                    return "Inverse Length";
                case WBUnitCategoryType.W_Inverse_Angle_UCT:
                    return "Inverse Angle";
                case WBUnitCategoryType.W_Thermal_Capacitance_UCT:
                    return "Thermal Capacitance";
                // Both mass-flow categories share one name and therefore one unit lookup.
                case WBUnitCategoryType.W_Mass_Flow_UCT:
                case WBUnitCategoryType.W_Mass_Flow_Rate_UCT:
                    return "Mass Flow";
                // Percent strain is reported as dimensionless rather than as strain, so its unit
                // label is looked up under "Dimensionless".
                case WBUnitCategoryType.W_Percent_Strain_UCT:
                    return "Dimensionless";
                case WBUnitCategoryType.W_Reng_Ratio_UCT:
                    return "";
                case WBUnitCategoryType.W_Mesh_G_Factor_UCT:
                    return "";
                case WBUnitCategoryType.W_Mesh_G_Area_Factor_UCT:
                    return "";
                case WBUnitCategoryType.What_Do_I_Need_to_Do_UCT:
                    return "";
                case WBUnitCategoryType.W_Mass_Per_Unit_Area_UCT:
                    return "Mass Per Area";
                // Every vehicle category from here to the end of the switch returns an empty name.
                case WBUnitCategoryType.W_Vehicle_Speed_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Body_Speed_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Travel_Distance_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Rotational_Speed_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Speed_Unit_Each_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Pitch_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Pitch_Percent_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Sideslip_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Road_Normal_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Body_Normal_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Occupant_Spec_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Occupant_Size_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Front_Seat_Angle_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Head_To_Reference_Angle_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Chest_Acceleration_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Upper_Neck_Shear_Compression_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Upper_Neck_Tension_Extension_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Upper_Neck_Bending_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Human_Body_Angular_Velocity_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Torque_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Yaw_UCT:
                    return "";
                case WBUnitCategoryType.W_Vehicle_Roll_UCT:
                    return "";

            }
            // Enum values not listed in the switch, including numeric values outside the named
            // members, also return an empty string here.
            return "";
        }

        /// <summary>
        /// <para>Gets the consistent unit system for the current Workbench Mechanical unit system.</para>
        /// </summary>
        /// <param name="main">
        /// <para>The Mechanical API.</para>
        /// <para>May not be null.</para>
        /// </param>
        /// <returns/>
        public static WBUnitSystemType ConsistentUnitSystemTypeFromCurrentUnitSystem(MechanicalExtensionAPI main)
        {
            // The cast to MechanicalDataModel, the dictionary indexer and the later ds dereference
            // throw if the model is of another type, the "ds" key is missing or the entry is null.
            // Only a unit system that is absent or not an IWBUnitSystem is handled without an
            // exception.
            IDSAppObject ds = (((MechanicalDataModel)main.DataModel).InternalObject as Dictionary<string, object>)["ds"] as IDSAppObject;
            IWBUnitSystem dsUnitSystem = ds.UnitSystem as IWBUnitSystem;
            if (dsUnitSystem != null)
            {
                // Type is converted by a plain cast, so any value without an explicit case reaches
                // the default branch unchanged.
                WBUnitSystemType type = (WBUnitSystemType)dsUnitSystem.Type;
                switch (type)
                {
                    // An undefined system and the metre-kilogram-kelvin system both map to the
                    // metre-kilogram-second consistent system. For example, W_UNDEFINED_UST
                    // returns W_SI_M_KG_s_UST, which GetWB2UnitSystemFromConsistentUnitSystem
                    // turns into "DS_SOLV_MKS".
                    case WBUnitSystemType.W_US_M_KG_K_J_S_UST:
                    case WBUnitSystemType.W_UNDEFINED_UST:
                        return WBUnitSystemType.W_SI_M_KG_s_UST;
                    case WBUnitSystemType.W_US_CM_G_C_ERG_S_UST:
                        return WBUnitSystemType.W_SI_CM_G_s_UST;
                    // The millimetre-tonne system with C gives the same target as its K and R
                    // variants further down. All three end up as "DS_SOLV_NMM" in the solver
                    // mapping.
                    case WBUnitSystemType.W_SI_MM_TON_C_MJ_S_UST:
                        return WBUnitSystemType.W_SI_MM_TON_MJ_s_UST;
                    // The two pound-based BST systems map to different US targets. The solver
                    // mapping then turns these into "DS_SOLV_BFT" and "DS_SOLV_BIN".
                    case WBUnitSystemType.W_BST_lb_ft_F_sec_UST:
                        return WBUnitSystemType.W_US_IN_lb_s_UST;
                    case WBUnitSystemType.W_BST_lb_in_F_sec_UST:
                        return WBUnitSystemType.W_US_IN_LBM_S_UST;
                    case WBUnitSystemType.W_UMKS_MM_KG_K_MJ_S_UST:
                        return WBUnitSystemType.W_UMKS_MM_KG_MJ_S_UST;
                    case WBUnitSystemType.W_SI_MM_TON_K_MJ_S_UST:
                    case WBUnitSystemType.W_SI_MM_TON_R_MJ_S_UST:
                        return WBUnitSystemType.W_SI_MM_TON_MJ_s_UST;
                    // Any other type, including one that is already consistent, is returned as is.
                    // If it is not one of the six targets known to
                    // GetWB2UnitSystemFromConsistentUnitSystem, the unit-string methods return an
                    // empty string for it.
                    default:
                        return type;
                }
            }
            // W_UNDEFINED_UST here means the unit system could not be read. A readable undefined
            // system is different: it is mapped to W_SI_M_KG_s_UST above.
            return WBUnitSystemType.W_UNDEFINED_UST;
        }

        /// <summary>
        /// <para>Gets the value of the input value in consistent unit system.</para>
        /// </summary>
        /// <param name="value">
        /// <para>The value to convert.</para>
        /// </param>
        /// <param name="main">
        /// <para>The Mechanical API.</para>
        /// <para>May not be null.</para>
        /// </param>
        /// <param name="unitcategory">
        /// <para>The unit category type.</para>
        /// </param>
        /// <returns>The converted value</returns>
        public static double ConvertToConsistentUnitSystem(this double value, MechanicalExtensionAPI main, WBUnitCategoryType unitcategory)
        {
            // This repeats the lookup used in ConsistentUnitSystemTypeFromCurrentUnitSystem to get
            // the source system, and it throws in the same cases.
            IDSAppObject ds = (((MechanicalDataModel)main.DataModel).InternalObject as Dictionary<string, object>)["ds"] as IDSAppObject;
            IWBUnitSystem dsUnitSystem = ds.UnitSystem as IWBUnitSystem;
            if (dsUnitSystem != null)
            {
                WBUnitSystemType fromUnitSystemType = (WBUnitSystemType)dsUnitSystem.Type;
                // The target comes from a second call, which reads the unit system from the data
                // model again.
                WBUnitSystemType toUnitSystemType = ConsistentUnitSystemTypeFromCurrentUnitSystem(main);
                // Conversion is skipped when the current system is already its own consistent
                // counterpart; for example, W_SI_M_KG_s_UST maps to itself through the default
                // branch. A readable W_UNDEFINED_UST does not match, because its target is
                // W_SI_M_KG_s_UST, so ConvertTo is still called for it.
                if (toUnitSystemType == fromUnitSystemType)
                {
                    // no conversion required
                    return value;
                }
                // The category tells ConvertTo which quantity the value measures. The call is made
                // on the current unit system object and is given only the target type.
                return dsUnitSystem.ConvertTo(value, unitcategory, toUnitSystemType);
            }
            // Without a readable unit system the value comes back unconverted, so the result alone
            // does not show whether a conversion took place.
            return value;
        }
         
        /// <summary>
        /// <para>Gets the unit system from the input consistent unit system.</para>
        /// </summary>
        /// <param name="system">
        /// <para>The unit system type.</para>
        /// </param>
        /// <returns>The unit system type</returns>
        public static string GetWB2UnitSystemFromConsistentUnitSystem(WBUnitSystemType system)
        {
            // The six systems handled here are exactly the targets of the explicit cases in
            // ConsistentUnitSystemTypeFromCurrentUnitSystem.
            switch (system)
            {
                case WBUnitSystemType.W_SI_CM_G_s_UST:
                    return "DS_SOLV_CGS";
                case WBUnitSystemType.W_SI_MM_TON_MJ_s_UST:
                    return "DS_SOLV_NMM";
                case WBUnitSystemType.W_US_IN_lb_s_UST:
                    return "DS_SOLV_BFT";
                case WBUnitSystemType.W_US_IN_LBM_S_UST:
                    return "DS_SOLV_BIN";
                case WBUnitSystemType.W_UMKS_MM_KG_MJ_S_UST:
                    return "DS_SOLV_UMKS";
                case WBUnitSystemType.W_SI_M_KG_s_UST:
                    return "DS_SOLV_MKS";
                default:
                    // CurrentConsistentUnitString and ConsistentUnitString compare against this
                    // exact text. If it changes here without those comparisons changing too, it
                    // would be sent to UnitsManager as a system name.
                    return "Units not supported";
            }
        }

        /// <summary>
        /// <para>Gets the current consistent unit string.</para>
        /// </summary>
        /// <param name="main">
        /// <para>The Mechanical API.</para>
        /// <para>May not be null.</para>
        /// </param>
        /// <param name="unitCategoryType">
        /// <para>The unit category type.</para>
        /// </param>
        /// <returns>The current consistent unit string.</returns>
        public static string CurrentConsistentUnitString(MechanicalExtensionAPI main, WBUnitCategoryType unitCategoryType)
        {
            // The quantity name may be empty for a category without a mapping. It is still passed
            // to UnitsManager whenever the system is supported.
            string quantityName = GetQuantityName(unitCategoryType);
            // The system comes from the active Mechanical model, so the result follows the current
            // model settings. For example, a millimetre-tonne-C model with the Stress category
            // looks up "Stress" under "DS_SOLV_NMM".
            WBUnitSystemType consistentSystemType = ConsistentUnitSystemTypeFromCurrentUnitSystem(main);
            string wb2SystemName = GetWB2UnitSystemFromConsistentUnitSystem(consistentSystemType);
            if (wb2SystemName != "Units not supported")
            {
                return UnitsManager.GetQuantityUnitForUnitSystem(wb2SystemName, quantityName);
            }
            else
            {
                // An unsupported consistent system, including one whose unit system could not be
                // read, gives an empty string instead of a unit label.
                return "";
            }
        }

        /// <summary>
        /// <para>Gets the current consistent unit string.</para>
        /// </summary>
        /// <param name="consistentSystemType">
        /// <para>The consistent unit system.</para>
        /// </param>
        /// <param name="unitCategoryType">
        /// <para>The unit category type.</para>
        /// </param>
        /// <returns>The current consistent unit string.</returns>
        public static string ConsistentUnitString(WBUnitSystemType consistentSystemType, WBUnitCategoryType unitCategoryType)
        {
            // Unlike CurrentConsistentUnitString, this takes the consistent system from the caller
            // and never reads Mechanical. Variation.Values calls it with a fixed
            // W_SI_MM_TON_MJ_s_UST, which resolves to "DS_SOLV_NMM".
            string quantityName = GetQuantityName(unitCategoryType);
            string wb2SystemName = GetWB2UnitSystemFromConsistentUnitSystem(consistentSystemType);
            if (wb2SystemName != "Units not supported")
            {
                return UnitsManager.GetQuantityUnitForUnitSystem(wb2SystemName, quantityName);
            }
            else
            {
                // A system type that is not one of the six consistent targets, such as
                // W_US_M_KG_K_J_S_UST passed directly instead of through the consistency mapping,
                // reaches this empty result.
                return "";
            }
        }

    }
}
