/*
 * Defines the fixed English strings that label material property types, the data tables stored
 * under them, qualifier names and values, interpolation algorithms, behaviors and interpolated
 * table names. Every member is a public const string, so each value is compiled into any assembly
 * that uses it: changing a value means rebuilding those callers, while renaming only an identifier
 * leaves stored strings untouched. Several values recur across classes, so a string alone does not
 * show which class it came from. C# string == and Contains are ordinal and case-sensitive, so the
 * exact spelling, spacing and case of each value matter.
 */
using System;

namespace Melmedex.EngineeringData
{
	/// <summary>
	/// Names of data tables kept inside a material property, grouped by #region per model; the
	/// regions only arrange the source and add nothing to the values.
	/// </summary>
	public class MaterialPropertyDataTypeName
	{

		#region Material Data Types

		public const string COLOR = "Color";

		public const string MODEL_COEFICIENTS = "Model Coefficients";

		public const string MODEL_STATE_VARIABLES = "Model State Variables";

		public const string TEMPERATURE = "Temperature";

		public const string COMPRESSION = "Compression";

		/// <summary>
		/// Ordinal containment is case-sensitive, so "Linear Unloading" is not a substring of
		/// "Nonlinear Unloading", whose l is lowercase; a Contains test with one value will not hit
		/// the other.
		/// </summary>
		public const string NONLINEARUNLOADING = "Nonlinear Unloading";

		public const string LINEARUNLOADING = "Linear Unloading";

		public const string TRANSVERSESHEAR = "Transverse Shear";

		public const string GASKETPARAM = "Gasket Parameters";

		/// <summary>
		/// This value begins with TRANSVERSESHEAR's "Transverse Shear", so a Contains test for that
		/// shorter value also hits this one; only an exact comparison tells them apart.
		/// </summary>
		public const string TRANSVERSESHEAR_AND_MEMBRANESTIFFNESS = "Transverse Shear and Membrane Stiffness";

		#region TNF Stored Data
		public const string TNFC1C3 = "C1-C3";

		/// <summary>
		/// Same value as MaterialPropertyTypeName.PARTIAL_FICTIVE, so the two constants cannot be
		/// told apart once stored as strings.
		/// </summary>
		public const string TNFPARAMSET = "Partial Fictive Temperature Parameter Set";

		/// <summary>
		/// Same value as MaterialPropertyTypeName.GLASS_COEFFICIENT, and it contains
		/// COEFFICIENT_OF_THERMAL_EXPANSION's value, so a Contains test for "Coefficient of Thermal
		/// Expansion" also matches it.
		/// </summary>
		public const string TNFGLASS = "Glass Coefficient of Thermal Expansion";

		/// <summary>
		/// Same value as MaterialPropertyTypeName.LIQUID_COEFFICIENT and, like the glass value,
		/// contains "Coefficient of Thermal Expansion".
		/// </summary>
		public const string TNFLIQUID = "Liquid Coefficient of Thermal Expansion";

		public const string TNFTEMPERATURE = "Fictive Zero Thermal Strain Temperature";
		#endregion

        /// <summary>
        /// Not interchangeable with TNFTEMPERATURE: this value is hyphenated and ordered
        /// differently ("Zero-Thermal-Strain Reference Temperature" against "Fictive Zero Thermal
        /// Strain Temperature").
        /// </summary>
        public const string ZERO_THERMAL_STRAIN_TEMPERATURE_REFERNECE = "Zero-Thermal-Strain Reference Temperature";

        #region Gurson stored data

        /// <summary>
        /// The Gurson values carry no model name ("Coalescence", "Yield Function"), so any code
        /// telling them apart from other models' tables needs more context than the string.
        /// </summary>
        public const string GURSON_VOID_COALESCENCE = "Coalescence";

		public const string GURSON_BASE = "Yield Function";

		public const string GURSON_STRAIN_CONTROLLED_NUCLEATION = "Nucleation Strain Controlled";

		public const string GURSON_STRESS_CONTROLLED_NUCLEATION = "Nucleation Stress Controlled";

		#endregion

        public const string MATERIAL_PROPERTY_DEGRADATION = "Material Property Degradation";


        #region CDM Stored Data

        public const string CONTINUUM_DAMAGE_MECHANICS = "Continuum Damage Mechanics";

        #endregion

        #region Mohr-Coulomb stored data

        /// <summary>
        /// "Yield Surface" names no model, unlike TENSION_RANKINE_YIELD_SURFACE,
        /// DRUCKER_PRAGER_BASE and MENETREY_WILLAM_BASE, which do.
        /// </summary>
        public const string MOHR_COULOMB_YIELD_SURFACE = "Yield Surface";

        /// <summary>
        /// Same value as MaterialPropertyDataQualifier.RESIDUAL_STRENGTH_COUPLING; the same string
        /// serves as a data table name here and as a qualifier there.
        /// </summary>
        public const string RESIDUAL_STRENGTH_COUPLING = "Residual Strength Coupling";

        /// <summary>
        /// Same value as MaterialPropertyTypeName.FIELD_VARIABLE_DEFUALT_VALUES.
        /// </summary>
        public const string FIELD_VARIABLE_DEFUALT_VALUES = "Field Variable Default Values";

        #endregion

        #region Tension-Rankine stored data

        public const string TENSION_RANKINE_YIELD_SURFACE = "Tension Rankine Yield Surface";

        #endregion

        /// <summary>
        /// Differs from the qualifier FIELD_VARIABLES ("Field Variables") by its "Material "
        /// prefix, so the two never compare equal.
        /// </summary>
        public const string MATERIAL_FIELD_VARIABLES = "Material Field Variables";

        #region DruckerPrager Stored data
        public const string DRUCKER_PRAGER_BASE = "Drucker-Prager Base";
        #endregion

        #region MenetreyWillam Stored data

        public const string MENETREY_WILLAM_BASE = "Menetrey-Willam Base";

        #endregion

        #region Shared Stored data

        /// <summary>
        /// "Dilatancy" is a prefix of DILATANCY_ANGLE's value, so a StartsWith or Contains test for
        /// it also matches "Dilatancy Angle".
        /// </summary>
        public const string DILATANCY = "Dilatancy";

        public const string DILATANCY_ANGLE = "Dilatancy Angle";

        public const string FAILURE_PLANE = "Failure Plane";

        /// <summary>
        /// A separate value from TENSION_RANKINE_YIELD_SURFACE; "Tension Yield Surface" is not a
        /// substring of "Tension Rankine Yield Surface" because "Rankine" sits in the middle.
        /// </summary>
        public const string TENSION_YIELD_SURFACE = "Tension Yield Surface";

        public const string ORIENTATION = "Orientation";

        public const string SOFTENING = "Softening";
        #endregion

        #endregion

    }


	/// <summary>
	/// Names of qualifiers and some of their values. Most are title case with spaces, but STATE and
	/// BETA are all capitals and SOURCE is lowercase, so each must be written exactly as given
	/// here.
	/// </summary>
	public class MaterialPropertyDataQualifier
	{
        #region Qualifier group
        public const string STATE = "STATE";

        public const string PROGRAM_CONTROLLED = "Program Controlled";

        /// <summary>
        /// UPPER_LIMIT and LOWER_LIMIT share their values with the members of the same names in
        /// MaterialPropertyDataCustomData.
        /// </summary>
        public const string UPPER_LIMIT = "Upper Limit";

		public const string LOWER_LIMIT = "Lower Limit";

        public const string DEFAULT_DATA = "Default Data";

		public const string FIELD_UNITS = "Field Units";

		public const string RESOLUTION = "Resolution";

		/// <summary>
		/// Same value as MaterialPropertyBehavior.BEHAVIOR_NAME.
		/// </summary>
		public const string BEHAVIOR = "Behavior";

		public const string BETA = "BETA";

		public const string DATASET = "Data Set";

		public const string DATASET_INFORMATION = "Data Set Information";

		public const string DEFINITION_METHOD = "Definition";

		public const string DISPLAY = "Display";

		public const string HAS_LATERAL_STRAIN = "Has Lateral Strain";

		public const string KINEMATIC_MODELS = "Number of Kinematic Models";

		public const string LOCALIZED_NAME = "Localized Name";

		public const string MATERIAL_CLASSIFICATION = "Material Classification";

		/// <summary>
		/// Lowercase "source", unlike its neighbours; ordinal comparison would not match "Source".
		/// </summary>
		public const string SOURCE = "source";

		public const string TYPE = "Type";

        public const string TANGENTIAL_SLIP_OPTION = "Tangential Slip Under Normal Compression";

        public const string DEBONDING_INTERFACE_MODE = "Debonding Interface Mode";

        public const string USERMAT = "UserMat";

        public const string USERMAT_CONSTANT = "UserMat Constant";

		/// <summary>
		/// Same value as MaterialPropertyTypeName.FIELD_VARIABLE. The values of
		/// FIELD_VARIABLE_COMPATIBLE, FIELD_VARIABLES, FIELD_VARIABLE_Temperature,
		/// FIELD_VARIABLE_Shear_Angle and FIELD_VARIABLE_Degradation_Factor all begin with "Field
		/// Variable", so a prefix test on that string matches all six.
		/// </summary>
		public const string FIELD_VARIABLE = "Field Variable";

		public const string FIELD_VARIABLE_COMPATIBLE = "Field Variable Compatible";

		public const string FIELD_VARIABLES = "Field Variables";

		public const string FIELD_VARIABLE_Temperature = "Field Variable Temperature";


        /// <summary>
        /// After "Field Variable " this value and FIELD_VARIABLE_Degradation_Factor continue with
        /// an "_FV" segment, whereas FIELD_VARIABLE_Temperature continues with a plain word.
        /// </summary>
        public const string FIELD_VARIABLE_Shear_Angle = "Field Variable _FVShearAngle";

        public const string FIELD_VARIABLE_Degradation_Factor = "Field Variable _FVDegradationFactor";

		public const string NUMBER_OF_TERMS = "Number of Terms";

		public const string ACTIVE_TABLE = "Active Table";

		public const string TABLE = "Table";

		public const string INTERPOLATION_CACHED = "Cached";

		public const string INTERPOLATION_QUANTIZED = "Quantized";

		public const string INTERPOLATION_NORMALIZED = "Normalized";

		/// <summary>
		/// "AlgorithmType" has no space, unlike the other multi-word values in this class.
		/// </summary>
		public const string INTERPOLATION_ALGORITHM_TYPE = "AlgorithmType";

		public const string RESIDUAL_STRENGTH_COUPLING = "Residual Strength Coupling";

        public const string NAME = "Name";

        public const string SYMBOL = "Symbol";

        public const string DERIVE_FROM = "Derive from";

        public const string COEFF_AND_EXPO = "Coefficients and Exponents";

        public const string TRANSITION_POINT = "Transition Point";

        #endregion
    }

	/// <summary>
	/// Algorithm names listed under the region heading "Normalized InterpolationAlgorithms"; all
	/// three are title case with spaces.
	/// </summary>
	public class InterpolationAlgorithms
	{
		#region Normalized InterpolationAlgorithms

		public const string NEAREST_NEIGHBOR = "Nearest Neighbor";
		public const string LINEAR_MULTIVARIATE = "Linear Multivariate";
		public const string RADIAL_BASIS = "Radial Basis";

		#endregion
	}

	/// <summary>
	/// Keys for stored custom data. LOWER_LIMIT and UPPER_LIMIT repeat
	/// MaterialPropertyDataQualifier's values, so a key alone does not show which set it belongs
	/// to.
	/// </summary>
	public class MaterialPropertyDataCustomData
	{
		#region Special Stored Data

		public const string DATA = "Data";

		public const string UNITS = "Units";

		public const string INDEPENDENT = "Independent";

		public const string QUANTITY_TYPE = "Quantity Type";

		public const string LOWER_LIMIT = "Lower Limit";

		public const string UPPER_LIMIT = "Upper Limit";

		#endregion
	}

	/// <summary>
	/// <para><b>Tip 1!</b> Avoid correcpondence with local language settings!</para>
	/// </summary>

	public class MaterialPropertyTypeName
	{
        /// <summary>
        /// First member of MaterialPropertyTypeName, the names of material property types. Several
        /// values here also appear in MaterialPropertyDataTypeName or
        /// MaterialPropertyDataQualifier, and many contain one another as substrings, so lookups
        /// need exact equality rather than containment.
        /// </summary>
        public const string APPEARANCE = "Appearance";


		public const string POROUS_ELASTICITY = "Porous Elasticity";

		public const string CAM_CLAY = "Cam-Clay";

		public const string JOINTED_ROCK = "Jointed Rock";

		/// <summary>
		/// "Drucker-Prager" is a prefix of DRUCKER_PRAGER_STRENGTH's value and of
		/// MaterialPropertyDataTypeName.DRUCKER_PRAGER_BASE's value, so a prefix or Contains test
		/// for it hits all three.
		/// </summary>
		public const string DRUCKER_PRAGER = "Drucker-Prager";

		public const string MENETREY_WILLAM = "Menetrey-Willam";

		public const string GURSON_MODEL = "Gurson Model";


		/// <summary>
		/// This value sits inside GLASS_COEFFICIENT, LIQUID_COEFFICIENT and the matching TNF
		/// values, so only ordinal equality selects it alone.
		/// </summary>
		public const string COEFFICIENT_OF_THERMAL_EXPANSION = "Coefficient of Thermal Expansion";

		public const string COMPRESSIVE_ULTIMATE_STRENGTH = "Compressive Ultimate Strength";

		public const string COMPRESSIVE_YIELD_STRENGTH = "Compressive Yield Strength";

		public const string DENSITY = "Density";

		public const string ELASTICITY = "Elasticity";

		public const string SPECIFIC_HEAT = "Specific Heat";
		
		public const string TENSILE_YIELD_STRENGTH = "Tensile Yield Strength";
		
		public const string TENSILE_ULTIMATE_STRENGTH = "Tensile Ultimate Strength";
		
		public const string THERMAL_CONDUCTIVITY = "Thermal Conductivity";

        public const string ALTERNATING_STRESS = "Alternating Stress";

        public const string RESISTIVITY = "Resistivity";

        public const string MOONEY_RIVLIN = "Mooney-Rivlin";

        public const string ARRUDA_BOYCE = "Arruda-Boyce";

        public const string RESPONSE_FUNCTION = "Response Function";

        /// <summary>
        /// The value "Experimental Data" does not include "Response Function", so a Contains test
        /// on RESPONSE_FUNCTION does not find it.
        /// </summary>
        public const string RESPONSE_FUNCTION_EXP = "Experimental Data";

        public const string GENT = "Gent";

        #region Shock material model
        
        public const string BLATZ_KO = "Blatz-Ko";

        public const string CONSTANT_DAMPING_COEFFICIENT = "Constant Damping Coefficient";

        /// <summary>
        /// This value and DAMPING_FACTOR_ALPHA contain non-ASCII Greek letters; the source file's
        /// encoding must keep them, and an ordinal match needs the same code points.
        /// </summary>
        public const string DAMPING_FACTOR = "Damping Factor (β)";

        public const string DAMPING_FACTOR_ALPHA = "Damping Factor (α)";
        #endregion

		public const string ISOTROPIC_HARDENING = "Isotropic Hardening";

		public const string KINEMATIC_HARDENING = "Kinematic Hardening";

		public const string RELATIVE_PERMEABILITY = "Relative Permeability";

		public const string B_H_CURVE = "B-H Curve";

		public const string DEMAGNETIZATION_B_H_CURVE = "Demagnetization B-H Curve";

		public const string COERCIVE_FORCE_AND_RESIDUAL_INDUCTION = "Coercive Force & Residual Induction";

		public const string RELATIVE_PERMITTIVITY = "Relative Permittivity";

		public const string ELECTRIC_LOSS_TANGENT = "Electric Loss Tangent";

		public const string SEEBECK_COEFFICIENT = "Seebeck Coefficient";

        public const string STRAIN_LIFE_PARAMETERS = "Strain-Life Parameters";

        public const string NEO_HOOKEAN = "Neo-Hookean";

        public const string POLYNOMIAL = "Polynomial";

        public const string YEOH = "Yeoh";

        public const string OGDEN = "Ogden";

        public const string OGDEN_FOAM = "Ogden Foam";

        public const string UNIAXIAL_TEST_DATA = "Uniaxial Test Data";

        public const string UNIAXIAL_TENSION_TEST_DATA = "Uniaxial Tension Test Data";

        public const string UNIAXIAL_COMPRESSION_TEST_DATA = "Uniaxial Compression Test Data";

        public const string UNIAXIAL_PLASTIC_STRAIN_TEST_DATA = "Uniaxial Plastic Strain Test Data";

        public const string BIAXIAL_TEST_DATA = "Biaxial Test Data";

        /// <summary>
        /// "Shear Test Data" is a substring of SIMPLE_SHEAR_TEST_DATA's "Simple Shear Test Data".
        /// </summary>
        public const string SHEAR_TEST_DATA = "Shear Test Data";

        public const string SIMPLE_SHEAR_TEST_DATA = "Simple Shear Test Data";

        public const string VOLUMETRIC_TEST_DATA = "Volumetric Test Data";

        public const string SHEAR_DATA_VISCOELASTIC = "Shear Data - Viscoelastic";

        public const string BULK_DATA_VISCOELASTIC = "Bulk Data - Viscoelastic";

        #region Gasket Material Properties

        public const string GASKET_MODEL = "Gasket Model";

        #endregion

        #region Shock Material Properties

        public const string SHOCK_EOS = "Shock EOS";

        /// <summary>
        /// The Johnson Cook values (strength and failure) have no hyphen, whereas
        /// JOHNSON_HOLMQUIST_STRENGTH's value has one; each must be spelled exactly as given.
        /// </summary>
        public const string JOHNSON_COOK_STRENGTH = "Johnson Cook Strength";

        public const string COWPER_SYMONDS_STRENGTH = "Cowper Symonds Strength";

        public const string STEINBERG_GUINAN_STRENGTH = "Steinberg Guinan Strength";

        public const string ZERILLI_ARMSTRONG_STRENGTH = "Zerilli Armstrong Strength";

        public const string DRUCKER_PRAGER_STRENGTH = "Drucker-Prager Strength";

        public const string JOHNSON_HOLMQUIST_STRENGTH = "Johnson-Holmquist Strength";

        public const string RHT_CONCRETE_STRENGTH = "RHT Concrete Strength";

        public const string MO_GRANULAR = "MO Granular";

        public const string VISCOELASTIC = "Viscoelastic";

        public const string POLYNOMIAL_EOS = "Polynomial EOS";

        public const string PLASTIC_STRAIN_FAILURE = "Plastic Strain Failure";

        public const string PRINCIPAL_STRESS_FAILURE = "Principal Stress Failure";

        public const string PRINCIPAL_STRAIN_FAILURE = "Principal Strain Failure";

        public const string STOCHASTIC_FAILURE = "Stochastic Failure";

        public const string CRACK_SOFTENING_FAILURE = "Crack Softening Failure";

        public const string JOHNSON_COOK_FAILURE = "Johnson Cook Failure";

        public const string GRADY_SPALL_FAILURE = "Grady Spall Failure";

        public const string RHT_CONCRETE_FAILURE = "RHT Concrete Failure";

        public const string P_ALPHA_EOS = "P-alpha EOS";

        public const string TENSILE_PRESSURE_FAILURE = "Tensile Pressure Failure";

        public const string CRUSHABLE_FOAM = "Crushable Foam";

        public const string COMPACTION_EOS = "Compaction EOS";

        public const string BULK_MODULUS = "Bulk Modulus";

        public const string SHEAR_MODULUS = "Shear Modulus";

        public const string PLAKIN_SPECIAL_HARDENING_LAW = "Plakin Special Hardening Law";

        public const string ANAND_VISCOPLASTICITY = "Anand Viscoplasticity";

        public const string MOLECULAR_WEIGHT = "Molecular Weight";

        public const string IDEAL_GAS_EOS = "Ideal Gas EOS";
   
        #endregion

        public const string STRESS_LIMITS = "Stress Limits";

		public const string STRAIN_LIMITS = "Strain Limits";

		public const string TSAIWU_CONSTANTS = "Tsai-Wu Constants";

		public const string PUCK_CONSTANTS = "Puck Constants";

		public const string ADDITIONAL_PUCK_CONSTANTS= "Additional Puck Constants";

		public const string LARC0304_CONSTANTS = "LaRc03/04 Constants";

		public const string PLY_TYPE = "Ply Type";

		public const string WOVEN_SPECIFICATION_FOR_PUCK = "Woven Specification for Puck";

		public const string ENTHALPY = "Enthalpy";

        public const string EXTENDED_TUBE = "Extended Tube";

        public const string MULLINS_EFFECT = "Mullins Effect";

        /// <summary>
        /// Same value as MaterialPropertyDataQualifier.FIELD_VARIABLE, so the string serves both as
        /// a type name and as a qualifier name.
        /// </summary>
        public const string FIELD_VARIABLE = "Field Variable";

        public const string VISCOSITY = "Viscosity";

        public const string MOHR_COULOMB = "Mohr-Coulomb";

        #region SN Curve group and data

        /// <summary>
        /// "S-N Curve" and SN_DATA's "S-N Data" share only the "S-N " prefix.
        /// </summary>
        public const string SN_CURVE = "S-N Curve";

        #endregion

        public const string SOUND_SPEED = "Speed of Sound";

        #region Creep Data and Group

        /// <summary>
        /// "Strain Hardening" is a substring of MODIFIED_STRAIN_HARDENING's value, and
        /// TIME_HARDENING's value is a substring of MODIFIED_TIME_HARDENING,
        /// COMBINED_TIME_HARDENING and GENERALIZED_TIME_HARDENING.
        /// </summary>
        public const string STRAIN_HARDENING = "Strain Hardening";

        public const string TIME_HARDENING = "Time Hardening";

        public const string GENERALIZED_EXPONENTIAL = "Generalized Exponential";

        public const string GENERALIZED_GRAHAM = "Generalized Graham";

        public const string GENERALIZED_BLACKBURN = "Generalized Blackburn";

        public const string MODIFIED_TIME_HARDENING = "Modified Time Hardening";

        public const string MODIFIED_STRAIN_HARDENING = "Modified Strain Hardening";

        public const string GENERALIZED_GAROFALO = "Generalized Garofalo";

        #endregion

        public const string EXPONENTIAL_FORM = "Exponential Form";

        public const string NORTON = "Norton";

        public const string COMBINED_TIME_HARDENING = "Combined Time Hardening";

        public const string RATIONAL_POLYNOMIAL = "Rational Polynomial";

        public const string GENERALIZED_TIME_HARDENING = "Generalized Time Hardening";

        public const string PRONY = "Prony";

        #region Thermal Non-Linearity

        public const string SHIFT = "Shift Function";

        /// <summary>
        /// PARTIAL_FICTIVE, GLASS_COEFFICIENT and LIQUID_COEFFICIENT repeat the values of
        /// TNFPARAMSET, TNFGLASS and TNFLIQUID in MaterialPropertyDataTypeName.
        /// </summary>
        public const string PARTIAL_FICTIVE = "Partial Fictive Temperature Parameter Set";

        public const string GLASS_COEFFICIENT = "Glass Coefficient of Thermal Expansion";

        public const string LIQUID_COEFFICIENT = "Liquid Coefficient of Thermal Expansion";

        #endregion

        #region Superelatisity

        public const string SUPERELASTICITY = "Superelasticity";

        public const string SHAPE_MEMORY_EFFECT = "Shape Memory Effect";

        public const string EXPONENTIAL_STRAIN_ENERGY_POTENTIAL = "Exponential Strain Energy Potential";

        public const string VECTOR_A = "Vector A";

        public const string VECTOR_B = "Vector B";

        public const string VOLUMETRIC_POTENTIAL = "Volumetric Potential";

        #endregion

        #region Bond

        public const string DAMAGE_INITIATION_CRITERIA = "Damage Initiation Criteria";

        public const string DAMAGE_EVOLUTION_LAW = "Damage Evolution Law";

        public const string EXPONENTIAL_FOR_INTERFACE_DELAMINATION = "Exponential for Interface Delamination";

        public const string BILINEAR_FOR_INTERFACE_DELAMINATION = "Bilinear for Interface Delamination";

        public const string SEPARATION_DISTANCE_BASED_DEBONDING = "Separation-Distance based Debonding";

        public const string FRACTURE_ENERGIES_BASED_DEBONDING = "Fracture-Energies based Debonding";

        public const string LINEAR_FRACTURE_CRITERION = "Linear Fracture Criterion";

        public const string BILINEAR_FRACTURE_CRITERION = "Bilinear Fracture Criterion";

        public const string BK_FRACTURE_CRITERION = "B-K Fracture Criterion";

        public const string MODIFIED_BK_FRACTURE_CRITERION = "Modified B-K Fracture Criterion";

        public const string POWER_LAW_FRACTURE_CRITERION = "Power Law Fracture Criterion";

        #endregion

        public const string SN_DATA = "S-N Data";

        #region Perforated media

        public const string PERFORATED_MEDIA = "Perforated Media";

        public const string PERF_JCA = "Johnson-Champoux-Allard";

        public const string PERF_DLB = "Delany-Bazley";

        public const string PERF_MIKI = "Miki";

        public const string PERF_ZPRO = "Complex Impedance and Propagating-Constant";

        public const string PERF_CDV = "Complex Density and Velocity";

        #endregion

        /// <summary>
        /// Same value as MaterialPropertyDataTypeName.FIELD_VARIABLE_DEFUALT_VALUES.
        /// </summary>
        public const string FIELD_VARIABLE_DEFUALT_VALUES = "Field Variable Default Values";
    }

	/// <summary>
	/// BEHAVIOR_NAME repeats MaterialPropertyDataQualifier.BEHAVIOR; the other three members are
	/// the behavior values.
	/// </summary>
	public class MaterialPropertyBehavior
	{
		public const string BEHAVIOR_NAME = "Behavior";
		public const string ISOTROPIC = "Isotropic";
		public const string ORTHOTROPIC = "Orthotropic";
		public const string ANISOTROPIC = "Anisotropic";
	}

	public class MaterialPropertyTable
	{
		#region Interpolated Table Names

		/// <summary>
		/// "Exponential" here differs from MaterialPropertyTypeName.EXPONENTIAL_FORM ("Exponential
		/// Form"), so the two never compare equal.
		/// </summary>
		public const string LINEAR = "Linear";

		public const string EXPONENTIAL = "Exponential";

		public const string STEEL_REINFORCEMENT = "Steel Reinforcement";

		#endregion

	}
}
