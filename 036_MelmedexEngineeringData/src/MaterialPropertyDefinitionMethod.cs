namespace Melmedex.EngineeringData
{
    /// <summary>
    /// ***** INTERNAL USE ONLY ***** This class only exists as a convenient way
    /// to reference the various possible values of MaterialPropertyDefinitionMethod.
    /// </summary>
    public class MaterialPropertyDefinitionMethod
    {
        /// <summary>
        /// This string indicates what definition method a particular material property uses.
        /// </summary>
        public const string DEFINITION_NAME = "Definition";

        #region S-N Curve

        /// <summary>
        /// Definition method names used as qualifier values for S-N curves; the value string is
        /// what gets stored and compared.
        /// </summary>
        public const string MEAN_STRESS = "Mean Stress";

        /// <summary>
        /// Track the r-ratio of stress.
        /// </summary>
        public const string R_RATIO = "R-Ratio";

        #endregion

        #region Stress / Strain

        /// <summary>
        /// Stress/strain definition method names; the strings are compared exactly, so changing one
        /// alters what existing data matches.
        /// </summary>
        public const string SECANT = "Secant";

        public const string INSTANTANEOUS = "Instantaneous";

        public const string THERMSTRAIN = "Thermal Strain";

        #endregion

        #region Strain-Life

        /// <summary>
        /// Used for Stabilized Strain-Life
        /// </summary>
        public const string LINEAR = "Linear";

        /// <summary>
        /// Used for Stabilized Strain-Life
        /// </summary>
        public const string BILINEAR = "Bilinear";

        /// <summary>
        /// Used for Stabilized Strain-Life
        /// </summary>
        public const string MULTILINEAR = "Multilinear";

        /// <summary>
        /// Strain-life and hardening model names; each constant's value is the text compared
        /// against a property's definition.
        /// </summary>
        public const string VOCE = "Voce";

        public const string CHABOCHE = "Chaboche";

        public const string ORDER1 = "1st Order";

        public const string ORDER2 = "2nd Order";

        public const string ORDER3 = "3rd Order";

        #endregion

        #region Viscoelastic Material

        /// <summary>
        /// Viscoelastic relaxation modulus in shear
        /// </summary>
        public const string SHEAR_RELAXATION = "Shear Relaxation";

        /// <summary>
        /// Viscoelastic relaxation modulus in volume
        /// </summary>
        public const string VOLUMETRIC_RELAXATION = "Volumetric Relaxation";

        #endregion

        #region Viscoelasticity Option

        /// <summary>
        /// Williams-Landel-Ferry equation
        /// </summary>
        public const string WLF = "William-Landel-Ferry";
        /// <summary>
        /// Tool-Narayanaswamy equation (based on effective time only)
        /// </summary>
        public const string TN = "Tool-Narayanaswamy";
        /// <summary>
        /// Tool-Narayanaswamy equation with fictive temperature
        /// </summary>
        public const string TNF = "Tool-Narayanaswamy w/ Fictive Temperature";

        #endregion

        #region Specific Heat

        /// <summary>
        /// Specific heat with constant pressure
        /// </summary>
        public const string CONSTANT_PRESSURE = "Constant Pressure";

        /// <summary>
        /// Specific heat with constant volume
        /// </summary>
        public const string CONSTANT_VOLUME = "Constant Volume";

        #endregion

        #region Bulk Modulus

        /// <summary>
        /// Bulk modulus definition method names.
        /// </summary>
        public const string DYNAMIC = "Dynamic";

        public const string BULK = "Bulk";

        #endregion
    }

    /// <summary>
    /// A reference for the Reference Unit method of dealing with the material property.
    /// </summary>
    public class MaterialPropertyReferenceUnit
    {
        /// <summary>
        /// The constant reference unit name.
        /// </summary>
        public const string REFERENCE_UNIT = "Reference Unit";
    }
}
