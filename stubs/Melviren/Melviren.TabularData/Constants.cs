// Stand-in of the host's Melviren.TabularData interop type (not in the code base); written from its callers.
namespace Melviren.TabularData
{
    public static partial class Constants
    {
        /// <summary>The unit text of a value whose unit is not defined.</summary>
        public const string UndefUnitStr = "[undefval]";

        /// <summary>The qualifier that holds the unit of a field variable.</summary>
        public const string FieldUnitsName = "Field Units";

        // Qualifier names of field variables.
        public const string FieldVariable = "Field Variable";
        public const string FieldVariableCompatible = "Field Variable Compatible";
        public const string DefaultData = "Default Data";
        public const string FieldUnits = "Field Units";
        public const string Resolution = "Resolution";
        public const string UpperLimit = "Upper Limit";
        public const string LowerLimit = "Lower Limit";
        public const string Temperature = "Temperature";

        public static class BehaviorType
        {
            public const string Isotropic = "Isotropic";
            public const string Orthotropic = "Orthotropic";
            public const string Anisotropic = "Anisotropic";
        }

        public static class MaterialPropertyTypes
        {
            public const string Elasticity = "Elasticity";
            public const string StressLimits = "Stress Limits";
            public const string StrainLimits = "Strain Limits";
            public const string PuckConstants = "Puck Constants";
        }
    }
}
