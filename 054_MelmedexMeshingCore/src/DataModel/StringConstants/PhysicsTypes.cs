namespace Melmedex.Meshing.Core.DataModel.StringConstants
{
    /// <summary>
    /// Class containing supplied string constants that define the supported modules.
    /// </summary>
    public class PhysicsTypes
    {
        /// <summary>
        /// Constant to define an Fluids
        /// </summary>
        public const string Fluids = "Fluids";

        /// <summary>
        /// Constant to define Any
        /// </summary>
        public const string Any = "Any";

        /// <summary>
        /// Matched by exact string value, so the text must stay identical wherever this physics
        /// type is compared or stored.
        /// </summary>
        public const string ImportedFluids = "ImportedFluids";
    }
}
