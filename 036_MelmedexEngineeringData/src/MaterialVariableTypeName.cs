namespace Melmedex.EngineeringData
{
    using System.Collections.Generic;
    /// <summary>
    /// Represents all the Material Variable Type Names.
    /// </summary>
    /// <seealso cref="Melmedex.EngineeringData.MaterialVariableTypeName"/>
    public struct MaterialVariableTypeName
    {
        #region Color Defined

        /// <summary>
        /// Red Value
        /// </summary>
        public const string RED = "Red";

        /// <summary>
        /// Green Value
        /// </summary>
        public const string GREEN = "Green";

        /// <summary>
        /// Blue Value
        /// </summary>
        public const string BLUE = "Blue";

        #endregion

        #region Field Variables

        /// <summary>
        /// Field Variables Constant
        /// </summary>
        public const string FIELD_VARIABLE = "Field Variable";

        /// <summary>
        /// Common Field variables. This dictionary holds a mapping of a common field variable name with 
        /// a field variable abbreviation. For e.g TEMPERATURE : TEMP
        /// </summary>
        public static readonly Dictionary<string, string> DefinedFieldVariables = new Dictionary<string, string>() { 
                                                                                        { "Temperature",  "TEMP" },
                                                                                        { "Frequency",    "FREQ" },
                                                                                        { "Time",         "TIME" },
                                                                                        { "Displacement X", "UX" },
                                                                                        { "Displacement Y", "UY" },
                                                                                        { "Displacement Z", "UZ" },
                                                                                        { "Coordinate X", "XCOR" },
                                                                                        { "Coordinate Y", "YCOR" },
                                                                                        { "Coordinate Z", "ZCOR" }
                                                                                     };

        #endregion

        #region Strength Yield Modulus

        /// <summary>
        /// Compressive Ultimate Strength
        /// </summary>
        public const string COMPRESSIVE_ULTIMATE_STRENGTH = "Compressive Ultimate Strength";

        /// <summary>
        /// Compressive Yield Strength
        /// </summary>
        public const string COMPRESSIVE_YIELD_STRENGTH = "Compressive Yield Strength";

        /// <summary>
        /// Density
        /// </summary>
        public const string DENSITY = "Density";

        /// <summary>
        /// Tensile Yield Strength
        /// </summary>
        public const string TENSILE_YIELD_STRENGTH = "Tensile Yield Strength";

        /// <summary>
        /// Tensile Ultimate Strength
        /// </summary>
        public const string TENSILE_ULTIMATE_STRENGTH = "Tensile Ultimate Strength";

        /// <summary>
        /// Young's Modulus
        /// </summary>
        public const string YOUNGS_MODULUS = "Young's Modulus";

        /// <summary>
        /// Poisson's Ratio
        /// </summary>
        public const string POISSONS_RATIO = "Poisson's Ratio";

        /// <summary>
        /// Bulk Modulus
        /// </summary>
        public const string BULK_MODULUS = "Bulk Modulus";

        /// <summary>
        /// Shear Modulus
        /// </summary>
        public const string SHEAR_MODULUS = "Shear Modulus";

        #endregion

        #region Thermal

        /// <summary>
        /// Coefficient of Thermal Expansion
        /// </summary>
        public const string COEFFICIENT_OF_THERMAL_EXPANSION = "Coefficient of Thermal Expansion";

        /// <summary>
        /// Coefficient of Thermal Expansion X Direction
        /// </summary>
        public const string COEFFICIENT_OF_THERMAL_EXPANSION_X_DIR = "Coefficient of Thermal Expansion X direction";

        /// <summary>
        /// Coefficient of Thermal Expansion Y Direction
        /// </summary>
        public const string COEFFICIENT_OF_THERMAL_EXPANSION_Y_DIR = "Coefficient of Thermal Expansion Y direction";

        /// <summary>
        /// Coefficient of Thermal Expansion Z Direction
        /// </summary>
        public const string COEFFICIENT_OF_THERMAL_EXPANSION_Z_DIR = "Coefficient of Thermal Expansion Z direction";

        /// <summary>
        /// Reference Temperature
        /// </summary>
        public const string REFERENCE_TEMPERATURE = "Reference Temperature";

        /// <summary>
        /// Specific Heat
        /// </summary>
        public const string SPECIFIC_HEAT = "Specific Heat";

        /// <summary>
        /// Thermal Conductivity
        /// </summary>
        public const string THERMAL_CONDUCTIVITY = "Thermal Conductivity";

        /// <summary>
        /// Thermal Conductivity X Direction
        /// </summary>
        public const string THERMAL_CONDUCTIVITY_X_DIRECTION = "Thermal Conductivity X direction";

        /// <summary>
        /// Thermal Conductivity Y Direction
        /// </summary>
        public const string THERMAL_CONDUCTIVITY_Y_DIRECTION = "Thermal Conductivity Y direction";

        /// <summary>
        /// Thermal Conductivity Z Direction
        /// </summary>
        public const string THERMAL_CONDUCTIVITY_Z_DIRECTION = "Thermal Conductivity Z direction";

        #endregion

        #region Fatigue

        /// <summary>
        /// Alternating Stress
        /// </summary>
        public const string ALTERNATING_STRESS = "Alternating Stress";

        /// <summary>
        /// Cycles
        /// </summary>
        public const string CYCLES = "Cycles";

        /// <summary>
        /// R-Ratio
        /// </summary>
        public const string R_RATIO = "R-Ratio";

        /// <summary>
        /// Mean Stress
        /// </summary>
        public const string MEAN_STRESS = "Mean Stress";

        #endregion

        #region Electrical

        /// <summary>
        /// Resistivity
        /// </summary>
        public const string RESISTIVITY = "Resistivity";

        /// <summary>
        /// Resistivity X Direction
        /// </summary>
        public const string RESISTIVITY_X_DIRECTION = "Resistivity X direction";

        /// <summary>
        /// Resistivity Y Direction
        /// </summary>
        public const string RESISTIVITY_Y_DIRECTION = "Resistivity Y direction";

        /// <summary>
        /// Resistivity Z Direction
        /// </summary>
        public const string RESISTIVITY_Z_DIRECTION = "Resistivity Z direction";

        /// <summary>
        /// Young's Modulus X Direction
        /// </summary>
        public const string YOUNGS_MODULUS_X_DIRECTION = "Young's Modulus X direction";

        /// <summary>
        /// Young's Modulus Y Direction
        /// </summary>
        public const string YOUNGS_MODULUS_Y_DIRECTION = "Young's Modulus Y direction";

        /// <summary>
        /// Young's Modulus Z Direction
        /// </summary>
        public const string YOUNGS_MODULUS_Z_DIRECTION = "Young's Modulus Z direction";

        /// <summary>
        /// Poisson's Ratio XY
        /// </summary>
        public const string POISSONS_RATIO_XY = "Poisson's Ratio XY";

        /// <summary>
        /// Poisson's Ratio YZ
        /// </summary>
        public const string POISSONS_RATIO_YZ = "Poisson's Ratio YZ";

        /// <summary>
        /// Poisson's Ratio XZ
        /// </summary>
        public const string POISSONS_RATIO_XZ = "Poisson's Ratio XZ";

        /// <summary>
        /// Shear Modulus XY
        /// </summary>
        public const string SHEAR_MODULUS_XY = "Shear Modulus XY";

        /// <summary>
        /// Shear Modulus YZ
        /// </summary>
        public const string SHEAR_MODULUS_YZ = "Shear Modulus YZ";

        /// <summary>
        /// Shear Modulus XZ
        /// </summary>
        public const string SHEAR_MODULUS_XZ = "Shear Modulus XZ";

        #endregion

        #region Hyper Elastic

        /// <summary>
        /// Material Constant C10
        /// </summary>
        public const string MATERIAL_CONSTANT_C10 = "Material Constant C10";

        /// <summary>
        /// Material Constant C01
        /// </summary>
        public const string MATERIAL_CONSTANT_C01 = "Material Constant C01";

        /// <summary>
        /// Incompressibility Parameter D1
        /// </summary>
        public const string INCOMPRESSIBILITY_PARAMETER_D1 = "Incompressibility Parameter D1";

        /// <summary>
        /// Material Constant C11
        /// </summary>
        public const string MATERIAL_CONSTANT_C11 = "Material Constant C11";

        /// <summary>
        /// Material Constant C20
        /// </summary>
        public const string MATERIAL_CONSTANT_C20 = "Material Constant C20";

        /// <summary>
        /// Material Constant C02
        /// </summary>
        public const string MATERIAL_CONSTANT_C02 = "Material Constant C02";

        /// <summary>
        /// Material Constant C30
        /// </summary>
        public const string MATERIAL_CONSTANT_C30 = "Material Constant C30";

        /// <summary>
        /// Material Constant C21
        /// </summary>
        public const string MATERIAL_CONSTANT_C21 = "Material Constant C21";

        /// <summary>
        /// Material Constant C12
        /// </summary>
        public const string MATERIAL_CONSTANT_C12 = "Material Constant C12";

        /// <summary>
        /// Material Constant C03
        /// </summary>
        public const string MATERIAL_CONSTANT_C03 = "Material Constant C03";

        #endregion

        #region Damping

        /// <summary>
        /// Constant Damping Coefficient
        /// </summary>
        public const string CONSTANT_DAMPING_COEFFICIENT = "Constant Damping Coefficient";

        /// <summary>
        /// K-matrix Damping Multiplier
        /// </summary>
        public const string K_MATRIX_DAMPING_MULTIPLIER = "k-Matrix Damping Multiplier";

        /// <summary>
        /// Mass-matrix Damping Multiplier
        /// </summary>
        public const string M_MATRIX_DAMPING_MULTIPLIER = "Mass-Matrix Damping Multiplier";

        #endregion

        #region Non Linear Material Properties

        /// <summary>
        /// Stress Non Linear material properties
        /// </summary>
        public const string STRESS = "Stress";

        /// <summary>
        /// Plastic Strain non linear material properties
        /// </summary>
        public const string PLASTIC_STRAIN = "Plastic Strain";

        /// <summary>
        /// Yield Strength non linear material properties
        /// </summary>
        public const string YIELD_STRENGTH = "Yield Strength";

        /// <summary>
        /// Tangent Modulus non linear material properties
        /// </summary>
        public const string TANGENT_MODULUS = "Tangent Modulus";

        #endregion

        #region Magnetic Properties

        /// <summary>
        /// Relative Permeability
        /// </summary>
        public const string RELATIVE_PERMEABILITY = "Relative Permeability";

        /// <summary>
        /// Relative Permeability X direction
        /// </summary>
        public const string RELATIVE_PERMEABILITY_X_DIRECTION = "Relative Permeability X direction";

        /// <summary>
        /// Relative Permeability Y direction
        /// </summary>
        public const string RELATIVE_PERMEABILITY_Y_DIRECTION = "Relative Permeability Y direction";

        /// <summary>
        /// Relative Permeability Z direction
        /// </summary>
        public const string RELATIVE_PERMEABILITY_Z_DIRECTION = "Relative Permeability Z direction";

        /// <summary>
        /// Relative Permittivity X direction
        /// </summary>
        public const string RELATIVE_PERMITTIVITY_X_DIRECTION = "Relative Permittivity X direction";

        /// <summary>
        /// Relative Permittivity Y direction
        /// </summary>
        public const string RELATIVE_PERMITTIVITY_Y_DIRECTION = "Relative Permittivity Y direction";

        /// <summary>
        /// Relative Permittivity Z direction
        /// </summary>
        public const string RELATIVE_PERMITTIVITY_Z_DIRECTION = "Relative Permittivity Z direction";

        /// <summary>
        /// Magnetic Flux-Density
        /// </summary>
        public const string MAGNETIC_FLUX_DENSITY = "Magnetic Flux Density";

        /// <summary>
        /// Magnetic Field Intensity
        /// </summary>
        public const string MAGNETIC_FIELD_INTENSITY = "Magnetic Field Intensity";

        /// <summary>
        /// Coercive Force
        /// </summary>
        public const string COERCIVE_FORCE = "Coercive Force";

        /// <summary>
        /// Residual Induction
        /// </summary>
        public const string RESIDUAL_INDUCTION = "Residual Induction";

        #endregion

        #region Electrical Properties

        /// <summary>
        /// Relative Permitivity
        /// </summary>
        public const string RELATIVE_PERMITTIVITY = "Relative Permittivity";

        /// <summary>
        /// Electric Loss Tangent
        /// </summary>
        public const string ELECTRIC_LOSS_TANGENT = "Electric Loss Tangent";

        #endregion

        #region Thermoelectric Properties

        /// <summary>
        /// Seebeck Coefficient
        /// </summary>
        public const string SEEBECK_COEFFICIENT = "Seebeck Coefficient";

        /// <summary>
        /// Seebeck Coefficient X Direction
        /// </summary>
        public const string SEEBECK_COEFFICIENT_X_DIRECTION = "Seebeck Coefficient X direction";

        /// <summary>
        /// Seebeck Coefficient Y Direction
        /// </summary>
        public const string SEEBECK_COEFFICIENT_Y_DIRECTION = "Seebeck Coefficient Y direction";

        /// <summary>
        /// Seebeck Coefficient Z Direction
        /// </summary>
        public const string SEEBECK_COEFFICIENT_Z_DIRECTION = "Seebeck Coefficient Z direction";

        #endregion

        #region Isotropic Strain Life Properties

        /// <summary>
        /// Strength Coefficient
        /// </summary>
        public const string STRENGTH_COEFFICIENT = "Strength Coefficient";


        /// <summary>
        /// Strength Exponent
        /// </summary>
        public const string STRENGTH_EXPONENT = "Strength Exponent";

        /// <summary>
        /// Ductility Coefficient
        /// </summary>
        public const string DUCTILITY_COEFFICIENT = "Ductility Coefficient";

        /// <summary>
        /// Ductility Exponent
        /// </summary>
        public const string DUCTILITY_EXPONENT = "Ductility Exponent";

        /// <summary>
        /// Cyclic Strength Coefficient
        /// </summary>
        public const string CYCLIC_STRENGTH_COEFFICIENT = "Cyclic Strength Coefficient";

        /// <summary>
        /// Cyclic Strain Hardening Exponent
        /// </summary>
        public const string CYCLIC_STRAIN_HARDENING_EXPONENT = "Cyclic Strain Hardening Exponent";

        #endregion

        #region Hyper elastic Experimental Data

        /// <summary>
        /// Initial Shear Modulus Mu
        /// </summary>
        public const string INITIAL_SHEAR_MODULUS_MU = "Initial Shear Modulus Mu";

        /// <summary>
        /// Incompressibility Parameter d2
        /// </summary>
        public const string INCOMPRESSIBILITY_PARAMETER_D2 = "Incompressibility Parameter D2";

        /// <summary>
        /// Incompressibility Parameter d3
        /// </summary>
        public const string INCOMPRESSIBILITY_PARAMETER_D3 = "Incompressibility Parameter D3";

        /// <summary>
        /// Material Constant Mu1
        /// </summary>
        public const string MATERIAL_CONSTANT_MU1 = "Material Constant MU1";

        /// <summary>
        /// Material Constant A1
        /// </summary>
        public const string MATERIAL_CONSTANT_A1 = "Material Constant A1";

        /// <summary>
        /// Material Constant Mu2
        /// </summary>
        public const string MATERIAL_CONSTANT_MU2 = "Material Constant MU2";

        /// <summary>
        /// Material Constant A2
        /// </summary>
        public const string MATERIAL_CONSTANT_A2 = "Material Constant A2";

        /// <summary>
        /// Material Constant Mu3
        /// </summary>
        public const string MATERIAL_CONSTANT_MU3 = "Material Constant MU3";

        /// <summary>
        /// Material Constant A3
        /// </summary>
        public const string MATERIAL_CONSTANT_A3 = "Material Constant A3";

        #endregion

        #region Compact

        /// <summary>
        /// Strain
        /// </summary>
        public const string STRAIN = "Strain";

        /// <summary>
        /// Lateral Strain
        /// </summary>
        public const string LATERAL_STRAIN = "Lateral Strain";

        /// <summary>
        /// Volume Ratio
        /// </summary>
        public const string VOLUME_RATIO = "Volume Ratio";

        /// <summary>
        /// Hydrostatic Pressure
        /// </summary>
        public const string HYDROSTATIC_PRESSURE = "Hydrostatic Pressure";

        /// <summary>
        /// Maximum Tension Stress
        /// </summary>
        public const string MAXIMUM_TENSION_STRESS = "Maximum Tension Stress";

        /// <summary>
        /// Closure
        /// </summary>
        public const string CLOSURE = "Closure";

        /// <summary>
        /// Unloading Slope
        /// </summary>
        public const string UNLOADING_SLOPE = "Unloading Slope";

        /// <summary>
        /// Pressure
        /// </summary>
        public const string PRESSURE = "Pressure";

        /// <summary>
        /// Transverse Shear XY
        /// </summary>
        public const string TRANSVERSE_SHEAR_XY = "Transverse Shear XY";

        /// <summary>
        /// Transverse Shear XZ
        /// </summary>
        public const string TRANSVERSE_SHEAR_XZ = "Transverse Shear XZ";

        /// <summary>
        /// Elastic Modulus YY
        /// </summary>
        public const string ELASTIC_MODULUS_YY = "Elastic Modulus YY";

        /// <summary>
        /// Elastic Modulus ZZ
        /// </summary>
        public const string ELASTIC_MODULUS_ZZ = "Elastic Modulus ZZ";

        #endregion

        #region Shock Equation Of State

        /// <summary>
        /// Gruneisen Coefficient
        /// </summary>
        public const string GRUNEISEN_COEFFICIENT = "Gruneisen Coefficient";

        /// <summary>
        /// Parameter C1
        /// </summary>
        public const string PARAMETER_C1 = "Parameter C1";

        /// <summary>
        /// Parameter S1
        /// </summary>
        public const string PARAMETER_S1 = "Parameter S1";

        /// <summary>
        /// Parameter Quadratic S2
        /// </summary>
        public const string PARAMETER_QUADRATIC_S2 = "Parameter Quadratic S2";

        /// <summary>
        /// Parameter C2
        /// </summary>
        public const string PARAMETER_C2 = "Parameter C2";

        /// <summary>
        /// Parameter S2
        /// </summary>
        public const string PARAMETER_S2 = "Parameter S2";

        /// <summary>
        /// Relative Volume VB/V0
        /// </summary>
        public const string RELATIVE_VOLUME_VB_PER_V0 = "Relative Volume VB/V0";

        /// <summary>
        /// Relative Volume VE/V0
        /// </summary>
        public const string RELATIVE_VOLUME_VE_PER_V0 = "Relative Volume VE/V0";

        #endregion

        #region Strength Properties (Johnson Cook)

        /// <summary>
        /// Initial Yield Stress
        /// </summary>
        public const string INITIAL_YIELD_STRESS = "Initial Yield Stress";

        /// <summary>
        /// Hardening Constant
        /// </summary>
        public const string HARDENING_CONSTANT = "Hardening Constant";

        /// <summary>
        /// Hardening Exponent
        /// </summary>
        public const string HARDENING_EXPONENT = "Hardening Exponent";

        /// <summary>
        /// Strain Rate Constant
        /// </summary>
        public const string STRAIN_RATE_CONSTANT = "Strain Rate Constant";

        /// <summary>
        /// Thermal Softening Exponent
        /// </summary>
        public const string THERMAL_SOFTENING_EXPONENT = "Thermal Softening Exponent";

        /// <summary>
        /// Melting Temperature
        /// </summary>
        public const string MELTING_TEMPERATURE = "Melting Temperature";

        /// <summary>
        /// Reference Strain Rate
        /// </summary>
        public const string REFERENCE_STRAIN_RATE_PER_SEC = "Reference Strain Rate (/sec)";

        #endregion

        #region Strength Properties (Zerilli Armstrong)

        /// <summary>
        /// Initial Yield Stress A
        /// </summary>
        public const string INITIAL_YIELD_STRESS_A = "Initial Yield Stress A";

        /// <summary>
        /// Hardening Constant B
        /// </summary>
        public const string HARDENING_CONSTANT_B = "Hardening Constant B";

        /// <summary>
        /// Hardening Exponent n
        /// </summary>
        public const string HARDENING_EXPONENT_N = "Hardening Exponent n";

        /// <summary>
        /// Strain Rate Constant D
        /// </summary>
        public const string STRAIN_RATE_CONSTANT_D = "Strain Rate Constant D";

        /// <summary>
        /// Strain Rate Constant q
        /// </summary>
        public const string STRAIN_RATE_CONSTANT_Q = "Strain Rate Constant q";

        #endregion

        #region Strength Properties (Mechanical APDL)

        /// <summary>
        /// Initial Yield Stress Y
        /// </summary>
        public const string INITIAL_YIELD_STRESS_Y = "Initial Yield Stress Y";

        /// <summary>
        /// Maximum Yield Stress Ymax
        /// </summary>
        public const string MAXIMUM_YIELD_STRESS_YMAX = "Maximum Yield Stress Ymax";

        /// <summary>
        /// Derivative dG/dP
        /// </summary>
        public const string DERIVATIVE_DG_PER_DP_GP = "Derivative dG/dP G'P";

        /// <summary>
        /// Derivative dG/dT
        /// </summary>
        public const string DERIVATIVE_DG_PER_DT_GT = "Derivative dG/dT G'T";

        /// <summary>
        /// Derivative dY/dP
        /// </summary>
        public const string DERIVATIVE_DY_PER_DP_YP = "Derivative dY/dP Y'P";

        /// <summary>
        /// Melting Temperature Tmelt
        /// </summary>
        public const string MELTING_TEMPERATURE_TMELT = "Melting Temperature Tmelt";

        #endregion

        #region Strength Properties (PLBO)

        /// <summary>
        /// Hardening Constant 1 C1
        /// </summary>
        public const string HARDENING_CONSTANT1_C1 = "Hardening Constant#1 C1";

        /// <summary>
        /// Hardening Constant 2 C2
        /// </summary>
        public const string HARDENING_CONSTANT2_C2 = "Hardening Constant#2 C2";

        /// <summary>
        /// Hardening Constant 3 C3
        /// </summary>
        public const string HARDENING_CONSTANT3_C3 = "Hardening Constant#3 C3";

        /// <summary>
        /// Hardening Constant 4 C4
        /// </summary>
        public const string HARDENING_CONSTANT4_C4 = "Hardening Constant#4 C4";

        /// <summary>
        /// Hardening Constant 5 C5
        /// </summary>
        public const string HARDENING_CONSTANT5_C5 = "Hardening Constant#5 C5";

        /// <summary>
        /// Hardening Constant n
        /// </summary>
        public const string HARDENING_CONSTANT_N = "Hardening Constant n";

        #endregion

        #region Strength Properties (Drucker-Prager)

        /// <summary>
        /// Yield Stress (at zero pressure)
        /// </summary>
        public const string YIELD_STRESS_AT_ZERO_PRESSURE = "Yield Stress (at Zero Pressure)";

        /// <summary>
        /// Slope (degrees)
        /// </summary>
        public const string SLOPE_DEGREES = "Slope (degrees)";

        #endregion

        #region Strength Properties (G Siow)

        /// <summary>
        /// Yield Stress Uniaxial Tension Y0
        /// </summary>
        public const string YIELD_STRESS_UNIAXIAL_TENSION_Y0 = "Yield Stress Uniaxial Tension Y0";

        /// <summary>
        /// Yield Stress Uniaxial Compression
        /// </summary>
        public const string YIELD_STRESS_UNIAXIAL_COMPRESSION = "Yield Stress Uniaxial Compression";

        /// <summary>
        /// Pressure P
        /// </summary>
        public const string PRESSURE_P = "Pressure P";

        /// <summary>
        /// Yield Stress Y
        /// </summary>
        public const string YIELD_STRESS_Y = "Yield Stress Y";

        #endregion

        #region Strength Properties (Steinberg Guinan)

        /// <summary>
        /// Hugoniot Elastic Limit
        /// </summary>
        public const string HUGONIOT_ELASTIC_LIMIT_HEL = "Hugoniot Elastic Limit HEL";

        /// <summary>
        /// Intact Strength Constant A
        /// </summary>
        public const string INTACT_STRENGTH_CONSTANT_A = "Intact Strength Constant A";

        /// <summary>
        /// Intact Strength Exponent N
        /// </summary>
        public const string INTACT_STRENGTH_EXPONENT_N = "Intact Strength Exponent N";

        /// <summary>
        /// Strain Rate Constant C
        /// </summary>
        public const string STRAIN_RATE_CONSTANT_C = "Strain Rate Constant C";

        /// <summary>
        /// Fracture Strength Constant B
        /// </summary>
        public const string FRACTURE_STRENGTH_CONSTANT_B = "Fracture Strength Constant B";

        /// <summary>
        /// Fracture Strength Exponent m
        /// </summary>
        public const string FRACTURE_STRENGTH_EXPONENT_M = "Fracture Strength Exponent m";

        /// <summary>
        /// Maximum Fracture Strength Ratio SFMAX
        /// </summary>
        public const string MAXIMUM_FRACTURE_STRENGTH_RATIO_SFMAX = "Maximum Fracture Strength Ratio SFMAX";

        /// <summary>
        /// Damage Constant D1
        /// </summary>
        public const string DAMAGE_CONSTANT_D1 = "Damage Constant D1";

        /// <summary>
        /// Damage Constant D2
        /// </summary>
        public const string DAMAGE_CONSTANT_D2 = "Damage Constant D2";

        /// <summary>
        /// Bulking Constant B
        /// </summary>
        public const string BULKING_CONSTANT_B = "Bulking Constant B";

        /// <summary>
        /// Hydrodynamic Tensile Limit T
        /// </summary>
        public const string HYDRODYNAMIC_TENSILE_LIMIT_T = "Hydrodynamic Tensile Limit T";

        #endregion

        #region Strength Properties (RHT)

        /// <summary>
        /// Intact Strength Constant S1
        /// </summary>
        public const string INTACT_STRENGTH_CONSTANT_S1 = "Intact Strength Constant S1";

        /// <summary>
        /// Intact Strength Constant P1
        /// </summary>
        public const string INTACT_STRENGTH_CONSTANT_P1 = "Intact Strength Constant P1";

        /// <summary>
        /// Intact Strength Constant S2
        /// </summary>
        public const string INTACT_STRENGTH_CONSTANT_S2 = "Intact Strength Constant S2";

        /// <summary>
        /// Intact Strength Constant P2
        /// </summary>
        public const string INTACT_STRENGTH_CONSTANT_P2 = "Intact Strength Constant P2";

        /// <summary>
        /// Maximum Fracture Strength SFMAX
        /// </summary>
        public const string MAXIMUM_FRACTURE_STRENGTH_SFMAX = "Maximum Fracture Strength SFMAX";

        /// <summary>
        /// Failed Strength Constant
        /// </summary>
        public const string FAILED_STRENGTH_CONSTANT = "Failed Strength Constant α";

        /// <summary>
        /// Damage Constant EFMAX_D1
        /// </summary>
        public const string DAMAGE_CONSTANT_EFMAX_D1 = "Damage Constant EFMAX D1";

        /// <summary>
        /// Damage Constant P3_D2
        /// </summary>
        public const string DAMAGE_CONSTANT_P3_D2 = "Damage Constant P3 D2";

        /// <summary>
        /// Compressive Strength fc
        /// </summary>
        public const string COMPRESSIVE_STRENGTH_FC = "Compressive Strength fc";

        /// <summary>
        /// Tensile Strength ft/fc
        /// </summary>
        public const string TENSILE_STRENGTH_FT_PER_FC = "Tensile Strength ft/fc";

        /// <summary>
        /// Shear Strength fs/fc
        /// </summary>
        public const string SHEAR_STRENGTH_FS_PER_FC = "Shear Strength fs/fc";

        /// <summary>
        /// Intact Failure Surface Constant A
        /// </summary>
        public const string INTACT_FAILURE_SURFACE_CONSTANT_A = "Intact Failure Surface Constant A";

        /// <summary>
        /// Intact Failure Surface Exponent n
        /// </summary>
        public const string INTACT_FAILURE_SURFACE_EXPONENT_N = "Intact Failure Surface Exponent n";

        /// <summary>
        /// Tension/Compression Meridian Ratio Q2.0
        /// </summary>
        public const string TENSION_PER_COMPRESSION_MERIDIAN_RATIO_Q2 = "Tension/Compression Meridian Ratio Q2.0";

        /// <summary>
        /// Brittle to Ductile Transition BQ
        /// </summary>
        public const string BRITTLE_TO_DUCTILE_TRANSITION_BQ = "Brittle to Ductile Transition BQ";

        /// <summary>
        /// Hardening Slope
        /// </summary>
        public const string HARDENING_SLOPE = "Hardening Slope";

        /// <summary>
        /// Elastic Strength/ft
        /// </summary>
        public const string ELASTIC_STRENGTH_PER_FT = "Elastic Strength/ft";

        /// <summary>
        /// Elastic Strength/fc
        /// </summary>
        public const string ELASTIC_STRENGTH_PER_FC = "Elastic Strength/fc";

        /// <summary>
        /// Compressive Strain Rate Exponent
        /// </summary>
        public const string COMPRESSIVE_STRAIN_RATE_EXPONENT = "Compressive Strain Rate Exponent α";

        /// <summary>
        /// Tensile Strain Rate Exponent
        /// </summary>
        public const string TENSILE_STRAIN_RATE_EXPONENT = "Tensile Strain Rate Exponent δ";

        /// <summary>
        /// Minimum Strain to Failure
        /// </summary>
        public const string MINIMUM_STRAIN_TO_FAILURE = "Minimum Strain to Failure";

        /// <summary>
        /// Residual Shear Modulus Fraction
        /// </summary>
        public const string RESIDUAL_SHEAR_MODULUS_FRACTION = "Residual Shear Modulus Fraction";
        #endregion

        #region viscoelastic
        /// <summary>
        /// Yield Stress.
        /// </summary>
        public const string YIELD_STRESS = "Yield Stress";

        /// <summary>
        /// Instantaneous Shear Modulus (High Rate) G0.
        /// </summary>
        public const string INSTANTANEOUS_SHEAR_MODULUS_HIGH_RATE_G0 = "Instantaneous Shear Modulus (High Rate) G0";

        /// <summary>
        ///  Viscoelastic Decay Constant.
        /// </summary>
        public const string VISCOELASTIC_DECAY_CONSTANT = "Viscoelastic Decay Constant";

        /// <summary>
        /// Parameter A1
        /// </summary>
        public const string PARAMETER_A1 = "Parameter A1";

        /// <summary>
        /// Parameter A2
        /// </summary>
        public const string PARAMETER_A2 = "Parameter A2";

        /// <summary>
        /// Parameter A3
        /// </summary>
        public const string PARAMETER_A3 = "Parameter A3";

        /// <summary>
        /// Parameter B0.
        /// </summary>
        public const string PARAMETER_B0 = "Parameter B0";

        /// <summary>
        /// Parameter B1
        /// </summary>
        public const string PARAMETER_B1 = "Parameter B1";

        /// <summary>
        ///  OSU Parametr t1.
        /// </summary>
        public const string PARAMETER_T1 = "Parameter T1";

        /// <summary>
        ///  OSU Parametr t2.
        /// </summary>
        public const string PARAMETER_T2 = "Parameter T2";
        #endregion
        #region Failure Criteria

        /// <summary>
        /// Plastic Strain
        /// </summary>
        public const string MAXIMUM_EQUIVALENT_PLASTIC_STRAIN_EPS = "Maximum Equivalent Plastic Strain EPS";

        /// <summary>
        /// Maximum Tensile Stress
        /// </summary>
        public const string MAXIMUM_TENSILE_STRESS = "Maximum Tensile Stress";

        /// <summary>
        /// Maximum Shear Stress
        /// </summary>
        public const string MAXIMUM_SHEAR_STRESS = "Maximum Shear Stress";

        /// <summary>
        /// Maximum Principal Strain
        /// </summary>
        public const string MAXIMUM_PRINCIPAL_STRAIN = "Maximum Principal Strain";

        /// <summary>
        /// Maximum Shear Strain
        /// </summary>
        public const string MAXIMUM_SHEAR_STRAIN = "Maximum Shear Strain";

        /// <summary>
        /// Stochastic Variance
        /// </summary>
        public const string STOCHASTIC_VARIANCE = "Stochastic Variance γ";

        /// <summary>
        /// Minimum Failure Fraction
        /// </summary>
        public const string MINIMUM_FAILURE_FRACTION = "Minimum Failure Fraction";

        /// <summary>
        /// Fracture Energy
        /// </summary>
        public const string FRACTURE_ENERGY_GF = "Fracture Energy Gf";


        /// <summary>
        /// Damage Constant D3
        /// </summary>
        public const string DAMAGE_CONSTANT_D3 = "Damage Constant D3";

        /// <summary>
        /// Damage Constant D4           
        /// </summary>
        public const string DAMAGE_CONSTANT_D4 = "Damage Constant D4";

        /// <summary>
        /// Damage Constant D5           
        /// </summary>
        public const string DAMAGE_CONSTANT_D5 = "Damage Constant D5";

        /// <summary>
        /// Reference Strain Rate (/sec)
        /// </summary>
        public const string REFERENCE_STRAIN_RATE__PER_SEC = "Reference Strain Rate (/sec)";

        /// <summary>
        /// Critical Strain Value
        /// </summary>
        public const string CRITICAL_STRAIN_VALUE = "Critical Strain Value";

        /// <summary>
        /// Damage Constant 1 1          
        /// </summary>
        public const string DAMAGE_CONSTANT_1_1 = "Damage Constant 1 1";

        /// <summary>
        /// Damage Constant 2 2          
        /// </summary>
        public const string DAMAGE_CONSTANT_2_2 = "Damage Constant 2 2";

        #endregion

        #region Tensile Limit Criteria

        /// <summary>
        /// Solid Density
        /// </summary>
        public const string SOLID_DENSITY = "Solid Density";

        /// <summary>
        /// Porous Soundspeed
        /// </summary>
        public const string POROUS_SOUNDSPEED = "Porous Soundspeed";

        /// <summary>
        /// Initial Compaction Pressure Pe
        /// </summary>
        public const string INITIAL_COMPACTION_PRESSURE_PE = "Initial Compaction Pressure Pe";

        /// <summary>
        /// Solid Compaction Pressure Ps
        /// </summary>
        public const string SOLID_COMPACTION_PRESSURE_PS = "Solid Compaction Pressure Ps";

        /// <summary>
        /// Compaction Exponent n
        /// </summary>
        public const string COMPACTION_EXPONENT_N = "Compaction Exponent n";

        /// <summary>
        /// Maximum Tensile Pressure
        /// </summary>
        public const string MAXIMUM_TENSILE_PRESSURE = "Maximum Tensile Pressure";

        /// <summary>
        /// Maximum Principal Stress
        /// </summary>
        public const string MAXIMUM_PRINCIPAL_STRESS = "Maximum Principal Stress";

        /// <summary>
        /// Volumetric Strain
        /// </summary>
        public const string LN_VOLUMETRIC_STRAIN = "ln(Volumetric Strain)";

        /// <summary>
        /// Soundspeed
        /// </summary>
        public const string SOUNDSPEED = "Soundspeed";

        #endregion

        #region Creep

        /// <summary>
        /// Returns creep constant corresponding to an index
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Creep Constant</returns>
        public static string CREEP_CONSTANT(int index)
        {
            // Builds one creep constant name with a single space before the number. For example,
            // index 4 gives "Creep Constant 4". This matches the names that CREEP_CONSTANTS
            // builds, so a name from either method can be compared with the other. A negative
            // index is not rejected. Its sign comes from the current culture's number format.
            return _CREEP_CONSTANT + " " + index.ToString();
        }

        /// <summary>
        /// Returns creep constants corresponding to an index
        /// </summary>
        /// <param name="startIndex">StartIndex</param>
        /// <param name="count">Total Count of constants</param>
        /// <returns>List of CreepConstants</returns>
        public static List<string> CREEP_CONSTANTS(int startIndex, int count)
        {
            // A new list is made on every call, so callers own the result and may change it
            // freely.
            List<string> constants = new List<string>();
            // The loop produces exactly count names, numbered from startIndex upward. For example,
            // startIndex 1 and count 3 gives "Creep Constant 1", "Creep Constant 2" and "Creep
            // Constant 3". A count of zero or less gives an empty list, not an error. The bound is
            // computed as startIndex + count in unchecked int arithmetic. If that sum wraps past
            // int.MaxValue it turns negative, the condition fails at once, and the list also comes
            // back empty.
            for (int i = startIndex; i < startIndex + count; i++)
            {
                // The separator here must stay the same as in CREEP_CONSTANT. If it differs, the
                // single-name and list helpers would produce names that no longer compare equal.
                constants.Add(_CREEP_CONSTANT + " " + i.ToString());
            }

            // The list is in ascending index order, the same order the loop visits.
            return constants;
        }

        /// <summary>
        /// Creep Parameter n
        /// </summary>
        public const string CREEP_PARAMETER_N = "Creep Parameter n";

        /// <summary>
        /// Creep Parameter K
        /// </summary>
        public const string CREEP_PARAMETER_K = "Creep Parameter K";

        /// <summary>
        /// Creep Parameter k
        /// </summary>
        public const string CREEP_PARAMETER_k = "Creep Parameter k";

        /// <summary>
        /// Isotropic Hardening Coefficient b
        /// </summary>
        public const string ISOTROPIC_HARDENING_COEFFICIENT_B = "Isotropic Hardening Coefficient b";

        /// <summary>
        /// Isotropic Hardening Coefficient Q
        /// </summary>
        public const string ISOTROPIC_HARDENING_COEFFICIENT_Q = "Isotropic Hardening Coefficient Q";

        /// <summary>
        /// Kinematic Hardening Coefficient ca1
        /// </summary>
        public const string KINEMATIC_HARDENING_COEFFICIENT_CA1 = "Kinematic Hardening Coefficient ca1";

        /// <summary>
        /// Kinematic Hardening Coefficient c1
        /// </summary>
        public const string KINEMATIC_HARDENING_COEFFICIENT_C1 = "Kinematic Hardening Coefficient c1";

        #endregion

        #region Little K

        /// <summary>
        /// Little K
        /// </summary>
        public const string LITTLE_K = "Little K";

        #endregion

        #region MCC

        /// <summary>
        /// Coefficient B
        /// </summary>
        public const string COEFFICIENT_B = "Coefficient B";

        /// <summary>
        /// Coefficient Q
        /// </summary>
        public const string COEFFICIENT_Q = "Coefficient Q";

        /// <summary>
        /// Coefficient C
        /// </summary>
        public const string COEFFICIENT_C = "Coefficient C";

        /// <summary>
        /// Coefficient D
        /// </summary>
        public const string COEFFICIENT_D = "Coefficient D";

        #endregion

        #region Fabric

        /// <summary>
        /// Limiting Network Stretch
        /// </summary>
        public const string LIMITING_NETWORK_STRETCH = "Limiting Network Stretch";

        /// <summary>
        /// Limiting Value
        /// </summary>
        public const string LIMITING_VALUE = "Limiting Value";

        /// <summary>
        /// Deformation Limit Cutoff
        /// </summary>
        public const string DEFORMATION_LIMIT_CUTOFF = "Deformation Limit Cutoff";

        #endregion

        #region Dynamic Shear Modulus

        /// <summary>
        /// Constants A
        /// </summary>
        public static List<string> CONSTANTS_A(int startIndex, int count)
        {
            // A fresh list is made on each call, so callers own the result.
            List<string> constants = new List<string>();
            // Same numbering rule as CREEP_CONSTANTS. For example, startIndex 0 and count 2 gives
            // "Constant A0" and "Constant A1". A count of zero or less, or a startIndex + count
            // that wraps, gives an empty list.
            for (int i = startIndex; i < startIndex + count; i++)
            {
                // There is no space between the letter and the number, unlike the creep names. For
                // example, index 2 gives "Constant A2", not "Constant A 2".
                constants.Add("Constant A" + i.ToString());
            }

            // Names are in ascending index order.
            return constants;
        }

        /// <summary>
        /// Constants B
        /// </summary>
        public static List<string> CONSTANTS_B(int startIndex, int count)
        {
            // A fresh list is made on each call, so callers own the result.
            List<string> constants = new List<string>();
            // Same range rule as CONSTANTS_A. The list holds count names starting at startIndex,
            // or is empty when count is zero or less.
            for (int i = startIndex; i < startIndex + count; i++)
            {
                // The letter and the number are joined with no space. For example, index 3 gives
                // "Constant B3".
                constants.Add("Constant B" + i.ToString());
            }

            // Names are in ascending index order.
            return constants;
        }

        /// <summary>
        /// Constants C
        /// </summary>
        public static List<string> CONSTANTS_C(int startIndex, int count)
        {
            // A fresh list is made on each call, so callers own the result.
            List<string> constants = new List<string>();
            // Same range rule as CONSTANTS_A. The list holds count names starting at startIndex,
            // or is empty when count is zero or less.
            for (int i = startIndex; i < startIndex + count; i++)
            {
                // The letter and the number are joined with no space. For example, index 1 gives
                // "Constant C1".
                constants.Add("Constant C" + i.ToString());
            }

            // Names are in ascending index order.
            return constants;
        }

        /// <summary>
        /// Constants E
        /// </summary>
        public static List<string> CONSTANTS_E(int startIndex, int count)
        {
            // A fresh list is made on each call, so callers own the result.
            List<string> constants = new List<string>();
            // Same range rule as CONSTANTS_A. The list holds count names starting at startIndex,
            // or is empty when count is zero or less.
            for (int i = startIndex; i < startIndex + count; i++)
            {
                // The letter and the number are joined with no space. For example, index 5 gives
                // "Constant E5".
                constants.Add("Constant E" + i.ToString());
            }

            // Names are in ascending index order.
            return constants;
        }

        /// <summary>
        /// Initial Deformation Resistance So
        /// </summary>
        public const string INITIAL_DEFORMATION_RESISTANCE_SO = "Initial Deformation Resistance So";

        #endregion

        #region Anand

        /// <summary>
        /// Activation Energy
        /// </summary>
        public const string ACTIVATION_ENERGY_Q_UNIVERSAL_GAS_CONSTANT_R = "Activation Energy Q/Universal Gas Constant R";

        /// <summary>
        /// Pre-exponential factor
        /// </summary>
        public const string PRE_EXPONENTIAL_FACTOR_A = "Pre-exponential Factor A";

        /// <summary>
        /// Multiplier of Stress
        /// </summary>
		public const string MULTIPLIER_OF_STRESS = "Multiplier of Stress ξ";

        /// <summary>
        /// Strain-rate Sensitivity of Stress
        /// </summary>
		public const string STRAIN_RATE_SENSITIVITY_OF_STRESS_M = "Strain Rate Sensitivity of Stress m";

        /// <summary>
        /// Hardening/Softening Constant
        /// </summary>
		public const string HARDENING_SOFTENING_CONSTANT_HO = "Hardening/Softening Constant ho";

        /// <summary>
        /// Coefficient for Deformation Resistance Saturation
        /// </summary>
		public const string COEFFICIENT_FOR_DEFORMATION_RESISTANCE_SATURATION = "Coefficient for Deformation Resistance Saturation Ŝ";

        /// <summary>
        /// Strain-rate Sensitivity of Saturation (Deformation Resistance)
        /// </summary>
		public const string STRAIN_RATE_SENSITIVITY_OF_SATURATION_N = "Strain Rate Sensitivity of Saturation (Deformation Resistance) n";

        /// <summary>
        /// Strain-rate Sensitivity of Hardening or Softening
        /// </summary>
		public const string STRAIN_RATE_SENSITIVITY_OF_HARDENING_OR_SOFTENING_A = "Strain Rate Sensitivity of Hardening or Softening a";

        #endregion

        #region JWL EOS

        /// <summary>
        /// Adiabatic exponent
        /// </summary>
        public const string ADIABATIC_EXPONENT_GAMMA = "Adiabatic Exponent γ";

        /// <summary>
        /// Index
        /// </summary>
        public const string INDEX_I = "Index i";

        /// <summary>
        /// Specific Internal Energy
        /// </summary>
        public const string SPECIFIC_INTERNAL_ENERGY = "Specific Internal Energy";

        /// <summary>
        /// Material Constant C
        /// </summary>
        public const string MATERIAL_CONSTANT_C = "Material Constant C";

        /// <summary>
        /// Material Constant Gamma
        /// </summary>
        public const string MATERIAL_CONSTANT_GAMMA = "Material Constant γ";

        #endregion

        #region BKZ EOS

        /// <summary>
        /// Parameter A
        /// </summary>
        public const string PARAMETER_A = "Parameter A";

        /// <summary>
        /// Parameter B
        /// </summary>
        public const string PARAMETER_B = "Parameter B";

        /// <summary>
        /// Parameter R1
        /// </summary>
        public const string PARAMETER_R1 = "Parameter R1";

        /// <summary>
        /// Parameter R2
        /// </summary>
        public const string PARAMETER_R2 = "Parameter R2";

        /// <summary>
        /// Parameter W
        /// </summary>
        public const string PARAMETER_W = "Parameter W";

        /// <summary>
        /// C-J Energy/unit mass
        /// </summary>
        public const string CJ_ENERGY_PER_UNIT_MASS = "C-J Energy / unit mass";

        /// <summary>
        /// Incompressibility Parameter Di
        /// </summary>
        public const string INCOMPRESSIBILITY_PARAMETER_DI = "Incompressibility Parameter Di";

        /// <summary>
        /// Enthalpy
        /// </summary>
        public const string ENTHALPY = "Enthalpy";

        #endregion

        #region Boyce

        /// <summary>
        /// Compressibility Parameter B1
        /// </summary>
        public const string COMPRESSIBILITY_PARAMETER_B1 = "Compressibility Parameter B1";

        /// <summary>
        /// Compressibility Parameter B2
        /// </summary>
        public const string COMPRESSIBILITY_PARAMETER_B2 = "Compressibility Parameter B2";

        /// <summary>
        /// Compressibility Parameter B3
        /// </summary>
        public const string COMPRESSIBILITY_PARAMETER_B3 = "Compressibility Parameter B3";

        /// <summary>
        /// Crosslinked Network Modulus
        /// </summary>
        public const string CROSSLINKED_NETWORK_MODULUS = "Crosslinked Network Modulus";

        /// <summary>
        /// Constraint Network Modulus
        /// </summary>
        public const string CONSTRAINT_NETWORK_MODULUS = "Constraint Network Modulus";

        /// <summary>
        /// Empirical Parameter
        /// </summary>
        public const string EMPIRICAL_PARAMETER = "Empirical Parameter";

        /// <summary>
        /// Extensibility Parameter
        /// </summary>
        public const string ENTENSIBILITY_PARAMETER = "Extensibility Parameter";

        #endregion

        #region Miehe Goektepe Lulei

        /// <summary>
        /// Material Constant R
        /// </summary>
        public const string MATERIAL_CONSTANT_R = "Material Constant R";

        /// <summary>
        /// Material Constant m
        /// </summary>
        public const string MATERIAL_CONSTANT_M = "Material Constant M";

        /// <summary>
        /// Material Constant B
        /// </summary>
        public const string MATERIAL_CONSTANT_B = "Material Constant B";

        #endregion

        #region BASQUIN LINEAR CURVE

        /// <summary>
        /// Basquin Linear Intercept
        /// </summary>
        public const string BASQUIN_LINEAR_INTERCEPT = "Fatigue Strength Coefficient, A";

        /// <summary>
        /// Basquin Linear Slope
        /// </summary>
        public const string BASQUIN_LINEAR_SLOPE = "Fatigue Strength Exponent, m";

        #endregion

        #region BASQUIN BILINEAR CURVE

        /// <summary>
        /// Basquin First Fatigue Strength Coefficient A
        /// </summary>
        public const string BASQUIN_BILINEAR_INTERCEPT1 = "First Fatigue Strength Coefficient, A";
        /// <summary>
        /// Basquin First Fatigue Strength Exponent m
        /// </summary>
        public const string BASQUIN_BILINEAR_SLOPE1 = "First Fatigue Strength Exponent, m";

        /// <summary>
        /// Basquin Second Fatigue Strength Coefficient C
        /// </summary>
        public const string BASQUIN_BILINEAR_INTERCEPT2 = "Second Fatigue Strength Coefficient, C";

        /// <summary>
        /// Basquin Second Fatigue Strength Exponent r
        /// </summary>
        public const string BASQUIN_BILINEAR_SLOPE2 = "Second Fatigue Strength Exponent, r";

        /// <summary>
        /// Basquin Bilinear curve Transition cycle Nq
        /// </summary>
        public const string BASQUIN_TRANSITION_CYCLES = "Number of Cycles at Transition Point, Nq";

        /// <summary>
        /// Basquin Bilinear curve Transition Stress Sq
        /// </summary>
        public const string BASQUIN_TRANSITION_STRESS = "Stress Amplitude at Transition Point, Sq";

        /// <summary>
        /// Stress Amplitude
        /// </summary>
        public const string STRESS_AMPLITUDE = "Stress Amplitude";

        #endregion

        #region Prony
        /// <summary>
        /// This is the shared prefix for both creep constant helpers. It is a const, so the helpers
        /// above can use it even though it is declared further down. Changing the text renames
        /// every generated creep constant.
        /// </summary>
        private const string _CREEP_CONSTANT = "Creep Constant";

        /// <summary>
        /// Relative Moduli(i)
        /// </summary> 
        public const string RELATIVE_MODULI = "Relative Moduli(i)";

        /// <summary>
        /// Relaxation Time(i)
        /// </summary> 
        public const string RELAXATION_TIME = "Relaxation Time(i)";

        /// <summary>
        /// Shear Modulus
        /// </summary> 
        public const string SQRT_SHEAR_MODULUS = "SQRT(Shear Modulus(i))";

        /// <summary>
        /// Bulk Modulus
        /// </summary> 
        public const string SQRT_BULK_MODULUS = "SQRT(Bulk Modulus(i))";
        #endregion

        #region WLF
        /// <summary>
        /// WLF Constant 1
        /// </summary>      
        public const string WLF_CONSTANT_1 = "WLF Constant 1";

        /// <summary>
        /// WLF Constant 2
        /// </summary>
        public const string WLF_CONSTANT_2 = "WLF Constant 2";

        /// <summary>
        /// Scaled Activation Energy
        /// </summary>
        public const string SCALED_ACTIVATION_ENERGY = "Scaled Activation Energy";

        /// <summary>
        /// Fictive Temperature Weight
        /// </summary>
        public const string FICTIVE_TEMPERATURE_WEIGHT = "Fictive Temperature Weight";

        /// <summary>
        /// Temperature(i)
        /// </summary>
        public const string TEMPERATURE_I = "Temperature(i)";

        /// <summary>
        /// Weight(i)
        /// </summary>
        public const string WEIGHT_I = "Weight(i)";

        /// <summary>
        /// a(i)
        /// </summary>
        public const string A_I = "a(i)";

        /// <summary>
        ///Fictive Zero Thermal Strain Temperature
        /// </summary>
        public const string TNFTEMPERATURE = "Fictive Zero Thermal Strain Temperature";

        #endregion

        #region Material Direction Constant

        /// <summary>
        /// Returns Material Direction Constants A
        /// </summary>
        public static List<string> MATERIAL_DIRECTION_CONSTANTS_A(int startIndex, int count)
        {
            // A fresh list is made on each call, so callers own the result.
            List<string> constants = new List<string>();
            // The list holds count names numbered from startIndex. A count of zero or less, or a
            // startIndex + count that wraps past int.MaxValue, gives an empty list.
            for (int i = startIndex; i < startIndex + count; i++)
            {
                // There is a space before the letter but none between the letter and the number.
                // For example, startIndex 1 and count 2 gives "Material Direction Constant A1" and
                // "Material Direction Constant A2".
                constants.Add(_MATERIAL_DIRECTION_CONSTANT + " A" + i.ToString());
            }

            // Names are in ascending index order.
            return constants;
        }

        /// <summary>
        /// Returns Material Direction Constants B
        /// </summary>
        public static List<string> MATERIAL_DIRECTION_CONSTANTS_B(int startIndex, int count)
        {
            // A fresh list is made on each call, so callers own the result.
            List<string> constants = new List<string>();
            // Same range rule as MATERIAL_DIRECTION_CONSTANTS_A. The list is empty when count is
            // zero or less.
            for (int i = startIndex; i < startIndex + count; i++)
            {
                // This follows the same layout as the A names, with B in place of A. For example,
                // index 3 gives "Material Direction Constant B3".
                constants.Add(_MATERIAL_DIRECTION_CONSTANT + " B" + i.ToString());
            }

            // Names are in ascending index order.
            return constants;
        }

        /// <summary>
        /// Tensile X direction
        /// </summary>
        public const string TENSILE_X_DIRECTION = "Tensile X direction";

        /// <summary>
        /// Tensile Y direction
        /// </summary>
        public const string TENSILE_Y_DIRECTION = "Tensile Y direction";

        /// <summary>
        /// Tensile Z direction
        /// </summary>
        public const string TENSILE_Z_DIRECTION = "Tensile Z direction";

        /// <summary>
        /// Compressive X direction
        /// </summary>
        public const string COMPRESSIVE_X_DIRECTION = "Compressive X direction";

        /// <summary>
        /// Compressive Y direction
        /// </summary>
        public const string COMPRESSIVE_Y_DIRECTION = "Compressive Y direction";
        /// <summary>
        /// Compressive Z direction
        /// </summary>
        public const string COMPRESSIVE_Z_DIRECTION = "Compressive Z direction";

        /// <summary>
        /// Shear XY
        /// </summary>
        public const string SHEAR_XY = "Shear XY";

        /// <summary>
        /// Shear YZ
        /// </summary>
        public const string SHEAR_YZ = "Shear YZ";

        /// <summary>
        /// Shear XZ
        /// </summary>
        public const string SHEAR_XZ = "Shear XZ";

        /// <summary>
        /// Coupling Coefficient XY
        /// </summary>
        public const string COUPLING_COEFFICIENT_XY = "Coupling Coefficient XY";

        /// <summary>
        /// Coupling Coefficient YZ
        /// </summary>
        public const string COUPLING_COEFFICIENT_YZ = "Coupling Coefficient YZ";

        /// <summary>
        /// Coupling Coefficient XZ
        /// </summary>
        public const string COUPLING_COEFFICIENT_XZ = "Coupling Coefficient XZ";

        /// <summary>
        /// Compressive Inclination XZ
        /// </summary>
        public const string COMPRESSIVE_INCLINATION_XZ = "Compressive Inclination XZ";

        /// <summary>
        /// Compressive Inclination YZ
        /// </summary>
        public const string COMPRESSIVE_INCLINATION_YZ = "Compressive Inclination YZ";

        /// <summary>
        /// Tensile Inclination XZ
        /// </summary>
        public const string TENSILE_INCLINATION_XZ = "Tensile Inclination XZ";

        /// <summary>
        /// Tensile Inclination YZ
        /// </summary>
        public const string TENSILE_INCLINATION_YZ = "Tensile Inclination YZ";

        /// <summary>
        /// Fracture Toughness Ratio
        /// </summary>
        public const string FRACTURE_TOUGHNESS_RATIO = "Fracture Toughness Ratio";

        /// <summary>
        /// Longitudinal Friction Coefficient
        /// </summary>
        public const string LONGITUDINAL_FRICTION_COEFFICIENT = "Longitudinal Friction Coefficient";

        /// <summary>
        /// Transverse Friction Coefficient
        /// </summary>
        public const string TRANSVERSE_FRICTION_COEFFICIENT = "Transverse Friction Coefficient";

        /// <summary>
        /// Fracture Angle Under Compression
        /// </summary>
        public const string FRACTURE_ANGLE_UNDER_COMPRESSION = "Fracture Angle Under Compression";

        /// <summary>
        /// Sigma SAS
        /// </summary>
        public const string SIGMA_SAS = "Sigma SAS";

        /// <summary>
        /// Sigma FAS
        /// </summary>
        public const string SIGMA_FAS = "Sigma FAS";

        /// <summary>
        /// Sigma SSA
        /// </summary>
        public const string SIGMA_SSA = "Sigma SSA";

        /// <summary>
        /// Sigma FSA
        /// </summary>
        public const string SIGMA_FSA = "Sigma FSA";

        /// <summary>
        /// Epsilon
        /// </summary>
        public const string EPSILON = "Epsilon";

        /// <summary>
        /// Alpha
        /// </summary>
        public const string ALPHA = "Alpha";

        /// <summary>
        /// Hardening Parameter
        /// </summary>
        public const string HARDENING_PARAMETER = "Hardening Parameter";

        /// <summary>
        /// Elastic Limit
        /// </summary>
        public const string ELASTIC_LIMIT = "Elastic Limit";

        /// <summary>
        /// Temperature Scaling Parameter
        /// </summary>
        public const string TEMPERATURE_SCALING_PARAMETER = "Temperature Scaling Parameter";

        /// <summary>
        /// Maximum Transformation Strain
        /// </summary>
        public const string MAXIMUM_TRANSFORMATION_STRAIN = "Maximum Transformation Strain";

        /// <summary>
        /// Martensite Modulus
        /// </summary>
        public const string MARTENSITE_MODULUS = "Martensite Modulus";

        /// <summary>
        /// Lode Dependency Parameter
        /// </summary>
        public const string LODE_DEPENDENCY_PARAMETER = "Lode Dependency Parameter";

        private const string _CONSTANT = "Constant";
        /// <summary>
        /// This is the shared prefix for both material direction helpers. It is a const, so the
        /// helpers declared above it can use it. Changing the text renames every generated material
        /// direction constant.
        /// </summary>
        private const string _MATERIAL_DIRECTION_CONSTANT = "Material Direction Constant";

        /// <summary>
        /// Constant D
        /// </summary>
        public const string CONSTANT_D = "Constant D";

        /// <summary>
        /// Tensile Fiber Failure Mode
        /// </summary>
        public const string TENSILE_FIBER_FAILURE_MODE = "Tensile Fiber Failure Mode";

        /// <summary>
        /// Compressive Fiber Failure Mode
        /// </summary>
        public const string COMPRESSIVE_FIBER_FAILURE_MODE = "Compressive Fiber Failure Mode";

        /// <summary>
        /// Tensile Matrix Failure Mode
        /// </summary>
        public const string TENSILE_MATRIX_FAILURE_MODE = "Tensile Matrix Failure Mode";

        /// <summary>
        /// Compressive Matrix Failure Mode
        /// </summary>
        public const string COMPRESSIVE_MATRIX_FAILURE_MODE = "Compressive Matrix Failure Mode";

        /// <summary>
        /// Maximum Strain
        /// </summary>
        public const string MAXIMUM_STRAIN = "Maximum Strain";

        /// <summary>
        /// Maximum Stress
        /// </summary>
        public const string MAXIMUM_STRESS = "Maximum Stress";

        /// <summary>
        /// Puck
        /// </summary>
        public const string PUCK = "Puck";

        /// <summary>
        /// Hashin
        /// </summary>
        public const string HASHIN = "Hashin";

        /// <summary>
        /// LaRc03
        /// </summary>
        public const string LARC_03 = "LaRc03";

        /// <summary>
        /// LaRc04
        /// </summary>
        public const string LARC_04 = "LaRc04";

        /// <summary>
        /// Failure Criteria Option
        /// </summary>
        public const string FAILURE_CRITERIA_OPTION = "Failure Criteria Option";

        /// <summary>
        /// Tensile Fiber Stiffness Reduction
        /// </summary>
        public const string TENSILE_FIBER_STIFFNESS_REDUCTION = "Tensile Fiber Stiffness Reduction";

        /// <summary>
        /// Compressive Fiber Stiffness Reduction
        /// </summary>
        public const string COMPRESSIVE_FIBER_STIFFNESS_REDUCTION = "Compressive Fiber Stiffness Reduction";

        /// <summary>
        /// Tensile Matrix Stiffness Reduction
        /// </summary>
        public const string TENSILE_MATRIX_STIFFNESS_REDUCTION = "Tensile Matrix Stiffness Reduction";

        /// <summary>
        /// Compressive Matrix Stiffness Reduction
        /// </summary>
        public const string COMPRESSIVE_MATRIX_STIFFNESS_REDUCTION = "Compressive Matrix Stiffness Reduction";

        /// <summary>
        /// Energy Dissipated per Unit Area from Tensile Fiber
        /// </summary>
        public const string ENERGY_DISSIPATED_PER_UNIT_AREA_FROM_TENSILE_FIBER = "Energy Dissipated per Unit Area from Tensile Fiber Damage";

        /// <summary>
        /// Energy Dissipated per Unit Area from Compressive Fiber
        /// </summary>
        public const string ENERGY_DISSIPATED_PER_UNIT_AREA_FROM_COMPRESSIVE_FIBER = "Energy Dissipated per Unit Area from Compressive Fiber Damage";

        /// <summary>
        /// Energy Dissipated per Unit Area from Tensile Matrix
        /// </summary>
        public const string ENERGY_DISSIPATED_PER_UNIT_AREA_FROM_TENSILE_MATRIX = "Energy Dissipated per Unit Area from Tensile Matrix Damage";

        /// <summary>
        /// Energy Dissipated per Unit Area from Compressive Matrix
        /// </summary>
        public const string ENERGY_DISSIPATED_PER_UNIT_AREA_FROM_COMPRESSIVE_MATRIX = "Energy Dissipated per Unit Area from Compressive Matrix Damage";

        /// <summary>
        /// Viscous Damping Coefficient for Tensile Fiber
        /// </summary>
        public const string VISCOUS_DAMPING_COEFFICIENT_FOR_TENSILE_FIBER = "Viscous Damping Coefficient for Tensile Fiber Damage";

        /// <summary>
        /// Viscous Damping Coefficient for Compressive Fiber
        /// </summary>
        public const string VISCOUS_DAMPING_COEFFICIENT_FOR_COMPRESSIVE_FIBER = "Viscous Damping Coefficient for Compressive Fiber Damage";

        /// <summary>
        /// Viscous Damping Coefficient for Tensile Matrix
        /// </summary>
        public const string VISCOUS_DAMPING_COEFFICIENT_FOR_TENSILE_MATRIX = "Viscous Damping Coefficient for Tensile Matrix Damage";

        /// <summary>
        /// Viscous Damping Coefficient for Compressive Matrix
        /// </summary>
        public const string VISCOUS_DAMPING_COEFFICIENT_FOR_COMPRESSIVE_MATRIX = "Viscous Damping Coefficient for Compressive Matrix Damage";

        /// <summary>
        /// Maximum Normal Traction
        /// </summary>
        public const string MAXIMUM_NORMAL_TRACTION = "Maximum Normal Traction";

        /// <summary>
        /// Normal Separation Across The Interface
        /// </summary>
        public const string NORMAL_SEPARATION_ACROSS_INTERFACE = "Normal Separation Across the Interface";

        /// <summary>
        /// Shear Separation At Maximum Shear Traction
        /// </summary>
        public const string SHEAR_SEPARATION_AT_MAXIMUM_SHEAR_TRACTION = "Shear Separation at Maximum Shear Traction";

        /// <summary>
        /// Normal Displacement Jump At Completion Of Debonding
        /// </summary>
        public const string NORMAL_DISPLACEMENT_JUMP_AT_COMPLETION_OF_DEBONDING = "Normal Displacement Jump at Completion of Debonding";

        /// <summary>
        /// Maximum Tangential Traction
        /// </summary>
        public const string MAXIMUM_TANGENTIAL_TRACTION = "Maximum Tangential Traction";

        /// <summary>
        /// Tangential Displacement Jump At Completion Of Debonding
        /// </summary>
        public const string TANGENTIAL_DISPLACEMENT_JUMP_AT_COMPLETION_OF_DEBONDING = "Tangential Displacement Jump at Completion of Debonding";

        /// <summary>
        /// Ratio
        /// </summary>
        public const string RATIO = "Ratio";

        /// <summary>
        /// Non-Dimensional Weighting Parameter
        /// </summary>
        public const string NON_DIMENSIONAL_WEIGHTING_PARAMETER = "Non-Dimensional Weighting Parameter";

        /// <summary>
        /// Maximum Normal Contact Stress
        /// </summary>
        public const string MAXIMUM_NORMAL_CONTACT_STRESS = "Maximum Normal Contact Stress";

        /// <summary>
        /// Contact Gap At The Completion Of Debonding
        /// </summary>
        public const string CONTACT_GAP_AT_COMPLETION_OF_DEBONDING = "Contact Gap at the Completion of Debonding";

        /// <summary>
        /// Maximum Equivalent Tangential Contact Stress
        /// </summary>
        public const string MAXIMUM_EQUIVALENT_TANGENTIAL_CONTACT_STRESS = "Maximum Equivalent Tangential Contact Stress";

        /// <summary>
        /// Tangential Slip At The Completion Of Debonding
        /// </summary>
        public const string TANGENTIAL_SLIP_AT_COMPLETION_OF_DEBONDING = "Tangential Slip at the Completion of Debonding";

        /// <summary>
        /// Artificial Damping Coefficient
        /// </summary>
        public const string ARTIFICIAL_DAMPING_COEFFICIENT = "Artificial Damping Coefficient";

        /// <summary>
        /// Critical fracture energy for normal separation
        /// </summary>
        public const string CRITICAL_FRACTURE_ENERGY_FOR_NORMAL_SEPARATION = "Critical Fracture Energy for Normal Separation";

        /// <summary>
        /// Critical fracture energy for tangential slip.
        /// </summary>
        public const string CRITICAL_FRACTURE_ENERGY_FOR_TANGENTIAL_SLIP = "Critical Fracture Energy for Tangential Slip";

        /// <summary>
        /// Critical Mode I energy-release rate
        /// </summary>
        public const string CRITICAL_MODE_I_ENERGY_RELEASE_RATE = "Critical Mode I Energy-Release Rate";

        /// <summary>
        /// Critical Mode II energy-release rate
        /// </summary>
        public const string CRITICAL_MODE_II_ENERGY_RELEASE_RATE = "Critical Mode II Energy-Release Rate";

        /// <summary>
        /// Critical Mode III energy-release rate
        /// </summary>
        public const string CRITICAL_MODE_III_ENERGY_RELEASE_RATE = "Critical Mode III Energy-Release Rate";

        /// <summary>
        /// Material Constant Zeta
        /// </summary>
        public const string MATERIAL_CONSTANT_ZETA = "Material Constant ζ";

        /// <summary>
        /// Material Constant Eta
        /// </summary>
        public const string MATERIAL_CONSTANT_ETA = "Material Constant η";

        /// <summary>
        /// Material Constant Ksi
        /// </summary>
        public const string MATERIAL_CONSTANT_KSI = "Material Constant ξ";

        /// <summary>
        /// Material Constant N1
        /// </summary>
        public const string MATERIAL_CONSTANT_N1 = "Material Constant n1";

        /// <summary>
        /// Material Constant N2
        /// </summary>
        public const string MATERIAL_CONSTANT_N2 = "Material Constant n2";

        /// <summary>
        /// Material Constant N3
        /// </summary>
        public const string MATERIAL_CONSTANT_N3 = "Material Constant n3";

        /// <summary>
        /// Initial Yield Strength
        /// </summary>
        public const string INITIAL_YIELD_STRENGTH = "Initial Yield Strength";

        /// <summary>
        /// Initial Porosity
        /// </summary>
        public const string INITIAL_POROSITY = "Initial Porosity";

        /// <summary>
        /// First Tvergaard-Needleman Constant
        /// </summary>
        public const string FIRST_TVERGAARD_NEEDLEMAN = "First Tvergaard-Needleman Constant";

        /// <summary>
        /// Second Tvergaard-Needleman Constant
        /// </summary>
        public const string SECOND_TVERGAARD_NEEDLEMAN = "Second Tvergaard-Needleman Constant";

        /// <summary>
        /// Third Tvergaard-Needleman Constant
        /// </summary>
        public const string THIRD_TVERGAARD_NEEDLEMAN = "Third Tvergaard-Needleman Constant";

        /// <summary>
        /// Nucleation Porosity
        /// </summary>
        public const string NUCLEATION_POROSITY = "Nucleation Porosity";

        /// <summary>
        /// Mean Stress
        /// </summary>
        public const string GURSON_MEAN_STRESS = "Mean Stress";

        /// <summary>
        /// Stress Standard Deviation
        /// </summary>
        public const string STRESS_STANDARD_DEVIATION = "Stress Standard Deviation";

        /// <summary>
        /// Mean Strain
        /// </summary>
        public const string GURSON_MEAN_STRAIN = "Mean Strain";

        /// <summary>
        /// Strain Standard Deviation
        /// </summary>
        public const string STRAIN_STANDARD_DEVIATION = "Strain Standard Deviation";

        /// <summary>
        /// Critical Porosity
        /// </summary>
        public const string CRITICAL_POROSITY = "Critical Porosity";

        /// <summary>
        /// Failure Porosity
        /// </summary>
        public const string FAILURE_POROSITY = "Failure Porosity";

        /// <summary>
        /// Initial Inner Friction Angle
        /// </summary>
        public const string INITIAL_INNER_FRICTION_ANGLE = "Initial Inner Friction Angle";

        /// <summary>
        /// Initial Cohesion
        /// </summary>
        public const string INITIAL_COHESION = "Initial Cohesion";

        /// <summary>
        /// Dilatancy Angle
        /// </summary>
        public const string DILATANCY_ANGLE = "Dilatancy Angle";

        /// <summary>
        /// Residual Inner Friction Angle
        /// </summary>
        public const string RESIDUAL_INNER_FRICTION_ANGLE = "Residual Inner Friction Angle";

        /// <summary>
        /// Residual Cohesion
        /// </summary>
        public const string RESIDUAL_COHESION = "Residual Cohesion";

        /// <summary>
        /// Initial Tensile Strength
        /// </summary>
        public const string INITIAL_TENSILE_STRENGTH = "Initial Tensile Strength";

        /// <summary>
        /// Residual Tensile Strength
        /// </summary>
        public const string RESIDUAL_TENSILE_STRENGTH = "Residual Tensile Strength";

        /// <summary>
        /// Uniaxial Compressive Strength
        /// </summary>
        public const string UNIAXIAL_COMPRESSIVE_STRENGTH = "Uniaxial Compressive Strength";

        /// <summary>
        /// Uniaxial Tensile Strength
        /// </summary>
        public const string UNIAXIAL_TENSILE_STRENGTH = "Uniaxial Tensile Strength";

        /// <summary>
        /// Biaxial Compressive Strength
        /// </summary>
        public const string BIAXIAL_COMPRESSIVE_STRENGTH = "Biaxial Compressive Strength";

        /// <summary>
        /// Dilatancy Angle for Joint
        /// </summary>
        public const string DILATANCY_ANGLE_FOR_JOINT = "Dilatancy Angle ";

        /// <summary>
        /// Residual Inner Friction Angle for Joint
        /// </summary>
        public const string RESIDUAL_INNER_FRICTION_ANGLE_FOR_JOINT = "Residual Inner Friction Angle";

        /// <summary>
        /// Tensile and Tension-Compression Dilatancy
        /// </summary>
        public const string TENSILE_AND_TENSION_COMPRESSION_DILATANCY = "Tensile and Tension-Compression Dilatancy";

        /// <summary>
        /// Compression Dilatancy
        /// </summary>
        public const string COMPRESSION_DILATANCY = "Compression Dilatancy";

        /// <summary>
        /// Inner Friction Angle
        /// </summary>
        public const string INNER_FRICTION_ANGLE = "Inner Friction Angle";

        /// <summary>
        /// Reorientation About Negative Z Axis
        /// </summary>
        public const string REORIENTATION_ABOUT_NEGATIVE_Z_AXIS = "Reorientation About Negative Z Axis";

        /// <summary>
        /// Reorientation About New Y Axis
        /// </summary>
        public const string REORIENTATION_ABOUT_NEW_Y_AXIS = "Reorientation About New Y Axis";

        /// <summary>
        /// Ultimate Effective Plastic Strain in Compression
        /// </summary>
        public const string ULTIMATE_EFFECTIVE_PLASTIC_STRAIN_IN_COMPRESSION = "Ultimate Effective Plastic Strain in Compression";

        /// <summary>
        /// Plastic Strain Limit in Tension
        /// </summary>
        public const string PLASTIC_STRAIN_LIMIT_IN_TENSION = "Plastic Strain Limit in Tension";

        /// <summary>
        /// Plastic Strain at Transition from Power Law Softening to Exponential Softening
        /// </summary>
        public const string PLASTIC_STRAIN_AT_TRANSITION_FROM_POWER_LAW_TO_EXPONENTIAL_SOFTENING = "Plastic Strain at Transition from Power Law to Exponential Softening";

        /// <summary>
        /// Residual Relative Stress at Transition from Power Law Softening to Exponential Softening
        /// </summary>
        public const string RESIDUAL_RELATIVE_STRESS_AT_TRANSITION_FROM_POWER_LAW_TO_EXPONENTIAL_SOFTENING = "Residual Relative Stress at Transition from Power Law to Exponential Softening ";

        /// <summary>
        /// Mode 1 Area Specific Fracture Energy for Concrete
        /// </summary>
        public const string MODE_1_AREA_SPECIFIC_FRACTURE_ENERGY = "Mode 1 Area Specific Fracture Energy";

        /// <summary>
        /// Residual Tensile Relative Stress
        /// </summary>
        public const string RESIDUAL_TENSILE_RELATIVE_STRESS = "Residual Tensile Relative Stress";

        /// <summary>
        /// Plastic Strain at Softening Point 1
        /// </summary>
        public const string SOFTENING_PLASTIC_STRAIN_POINT_1 = "Softening Plastic Strain Point 1";

        /// <summary>
        /// Plastic Strain at Softening Point 2
        /// </summary>
        public const string SOFTENING_PLASTIC_STRAIN_POINT_2 = "Softening Plastic Strain Point 2";

        /// <summary>
        /// Plastic Strain at Softening Point 3
        /// </summary>
        public const string SOFTENING_PLASTIC_STRAIN_POINT_3 = "Softening Plastic Strain Point 3";

        /// <summary>
        /// Residual Tensile Relative Stress at Point 1
        /// </summary>
        public const string RESIDUAL_TENSILE_RELATIVE_STRESS_POINT_1 = "Residual Tensile Relative Stress Point 1";

        /// <summary>
        /// Residual Tensile Relative Stress at Point 2
        /// </summary>
        public const string RESIDUAL_TENSILE_RELATIVE_STRESS_POINT_2 = "Residual Tensile Relative Stress Point 2";

        /// <summary>
        /// Residual Tensile Relative Stress at Point 3
        /// </summary>
        public const string RESIDUAL_TENSILE_RELATIVE_STRESS_POINT_3 = "Residual Tensile Relative Stress Point 3";

        /// <summary>
        /// Initial Tensile Dilatancy Parameter
        /// </summary>
        public const string INITIAL_TENSILE_DILATANCY_PARAMETER = "Initial Tensile Dilatancy Parameter";

        /// <summary>
        /// Tensile Dilatancy Parameter Point 1
        /// </summary>
        public const string TENSILE_DILATANCY_PARAMETER_POINT_1 = "Tensile Dilatancy Parameter Point 1";

        /// <summary>
        /// Tensile Dilatancy Parameter Point 2
        /// </summary>
        public const string TENSILE_DILATANCY_PARAMETER_POINT_2 = "Tensile Dilatancy Parameter Point 2";

        /// <summary>
        /// Tensile Dilatancy Parameter Point 3
        /// </summary>
        public const string TENSILE_DILATANCY_PARAMETER_POINT_3 = "Tensile Dilatancy Parameter Point 3";

        /// <summary>
        /// Plastic Strain at Uniaxial Compressive Strength Point
        /// </summary>
        public const string PLASTIC_STRAIN_AT_UNIAXIAL_COMPRESSIVE_STRENGTH = "Plastic Strain at Uniaxial Compressive Strength";

        /// <summary>
        /// Plastic Strain at Uniaxial Compressive Strength Point for Joint
        /// </summary>
        public const string PLASTIC_STRAIN_AT_UNIAXIAL_COMPRESSIVE_STRENGTH_FOR_JOINT = "Plastic Strain at Uniaxial Compressive Strength";

        /// <summary>
        /// Relative Stress at Start of Nonlinear Hardening
        /// </summary>
        public const string RELATIVE_STRESS_AT_START_OF_NONLINEAR_HARDENING = "Relative Stress at Start of Nonlinear Hardening";

        /// <summary>
        /// Residual Compressive Relative Stress for Concrete
        /// </summary>
        public const string RESIDUAL_COMPRESSIVE_RELATIVE_STRESS = "Residual Compressive Relative Stress";

        /// <summary>
        /// Residual Compressive Relative Stress for Joint
        /// </summary>
        public const string RESIDUAL_COMPRESSIVE_RELATIVE_STRESS_FOR_JOINT = "Residual Compressive Relative Stress";

        /// <summary>
        /// Mode 1 Area Specific Fracture Energy in Compression            
        /// </summary>
        public const string MODE_1_AREA_SPECIFIC_FRACTURE_ENERGY_IN_COMPRESSION = "Mode 1 Area Specific Fracture Energy in Compression";

        /// <summary>
        /// Mode 1 Area Specific Fracture Energy in Tension            
        /// </summary>
        public const string MODE_1_AREA_SPECIFIC_FRACTURE_ENERGY_IN_TENSION = "Mode 1 Area Specific Fracture Energy in Tension";

        /// <summary>
        /// Interpolation Options
        /// </summary>
        public const string INTERPOLATION_OPTIONS = "Interpolation Options";

        /// <summary>
        /// Options Variable
        /// </summary>
        public const string OPTIONS_VARIABLE = "Options Variable";

        /// <summary>
        /// Plastic Slope Parameter
        /// </summary>
        public const string PLASTIC_SLOPE_PARAMETER = "Plastic Slope Parameter";

        /// <summary>
        /// Slope of Critical State Line
        /// </summary>
        public const string SLOPE_OF_CRITICAL_STATE_LINE = "Slope of Critical State Line";

        /// <summary>
        /// Initial Size of Yield Surface
        /// </summary>
        public const string INITIAL_SIZE_OF_YIELD_SURFACE = "Initial Size of Yield Surface";

        /// <summary>
        /// Minimum Size of Yield Surface 
        /// </summary>
        public const string MINIMUM_SIZE_OF_YIELD_SURFACE = "Minimum Size of Yield Surface";

        /// <summary>
        /// Dry Part of Yield Surface Modifier 
        /// </summary>
        public const string DRY_PART_OF_YIELD_SURFACE_MODIFIER = "Dry Part of Yield Surface Modifier";

        /// <summary>
        /// Wetting Part of Yield Surface Modifier 
        /// </summary>
        public const string WETTING_PART_OF_YIELD_SURFACE_MODIFIER = "Wetting Part of Yield Surface Modifier";

        /// <summary>
        /// Anisotropic Yield Surface Parameter 
        /// </summary>
        public const string ANISOTROPIC_YIELD_SURFACE_PARAMETER = "Anisotropic Yield Surface Parameter";

        /// <summary>
        /// Swell Index 
        /// </summary>
        public const string SWELL_INDEX = "Swell Index";

        /// <summary>
        /// Elastic Limit of Tensile Strength
        /// </summary>
        public const string ELASTIC_LIMIT_OF_TENSILE_STRENGTH = "Elastic Limit of Tensile Strength";

        /// <summary>
        /// Initial Void Ratio
        /// </summary>
        public const string INITIAL_VOID_RATIO = "Initial Void Ratio";

        #endregion

        #region Prony, WLF Variables

        /// <summary>
        /// Coordinate X
        /// </summary>
        public const string COORDINATE_X = "Coordinate X";

        /// <summary>
        /// Coordinate Y
        /// </summary>
        public const string COORDINATE_Y = "Coordinate Y";

        /// <summary>
        /// Coordinate Z
        /// </summary>
        public const string COORDINATE_Z = "Coordinate Z";

        /// <summary>
        /// Degradation Factor
        /// </summary>
        public const string DEGRADATION_FACTOR = "Degradation Factor";

        /// <summary>
        /// Displacement X
        /// </summary>
        public const string DISPLACEMENT_X = "Displacement X";

        /// <summary>
        /// Displacement Y
        /// </summary>
        public const string DISPLACEMENT_Y = "Displacement Y";

        /// <summary>
        /// Displacement Z
        /// </summary>
        public const string DISPLACEMENT_Z = "Displacement Z";

        /// <summary>
        /// Frequency
        /// </summary>
        public const string FREQUENCY = "Frequency";

        /// <summary>
        /// ShearAngle
        /// </summary>
        public const string SHEAR_ANGLE = "Shear Angle";

        /// <summary>
        /// Temperature
        /// </summary>
        public const string TEMPERATURE = "Temperature";

        /// <summary>
        /// Time
        /// </summary>
        public const string TIME = "Time";

        #endregion

        # region Porous

        /// <summary>
        /// Fluid Resistivity
        /// </summary> 
        public const string FLUID_RESISTIVITY = "Fluid Resistivity";

        /// <summary>
        /// Porosity
        /// </summary> 
        public const string POROSITY = "Porosity";

        /// <summary>
        /// Tortuosity
        /// </summary> 
        public const string TORTUOSITY = "Tortuosity";

        /// <summary>
        /// Viscous Characteristic Length
        /// </summary> 
        public const string VISCOUS_CHARACTERISTIC_LENGTH = "Viscous Characteristic Length";

        /// <summary>
        /// Thermal Characteristic Length
        /// </summary> 
        public const string THERMAL_CHARACTERISTIC_LENGTH = "Thermal Characteristic Length";
        #endregion
        # region Acoustic

        /// <summary>
        /// Resistance
        /// </summary> 
        public const string RESISTANCE = "Resistance";

        /// <summary>
        /// Reactance
        /// </summary> 
        public const string REACTANCE = "Reactance";

        /// <summary>
        /// Attenuation Constant (Nepers/Length)
        /// </summary> 
        public const string ATTENUATION_CONSTANT = "Attenuation Constant (Nepers/Length)";

        /// <summary>
        /// Phase Constant (Radians/Length)
        /// </summary> 
        public const string PHASE_CONSTANT = "Phase Constant (Radians/Length)";

        /// <summary>
        /// Density (real)
        /// </summary> 
        public const string DENSITY_R = "Density (real)";

        /// <summary>
        /// Density (imag)
        /// </summary> 
        public const string DENSITY_I = "Density (imag)";

        /// <summary>
        /// Speed of sound (real)
        /// </summary> 
        public const string SPEEDOFSOUND_R = "Speed of Sound (real)";

        /// <summary>
        /// Speed of sound (imag)
        /// </summary> 
        public const string SPEEDOFSOUND_I = "Speed of Sound (imag)";
        #endregion
    }
}
