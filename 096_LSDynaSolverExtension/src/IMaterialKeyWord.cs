using Melmedex.ACT.Interfaces.Mechanical;
using Melmedex.EngineeringData.Material;
using Melmedex.ACT.Interfaces.Geometry;

namespace LSDynaSolverExtension
{
    /// <summary>
    /// LsDyna material definition using the key word MAT.
    /// </summary>
    public interface IMaterialKeyWord : IKeyWord
    {
        /// <summary>
        /// Gets the deviatorique component behavior.
        /// </summary>
        string DeviatoriqueBehavior { get; }

        /// <summary>
        /// Gets the strength model.
        /// </summary>
        string StrengthModel { get; }

        /// <summary>
        /// Gets the plasticity method.
        /// </summary>
        string PlasticityMethod { get; }

        /// <summary>
        /// Gets the failure model option.
        /// </summary>
        string FailureModel { get; }

        /// <summary>
        /// Indicates the material has temperature-dependancy.
        /// </summary>
        bool HasTemperatureDependency { get; }

        /// <summary>
        /// Indicates the material definition requires an equation of state.
        /// </summary>
        bool NeedEos { get; }

        /// <summary>
        /// Indicates the definition of the failure model is internal. The failure paramters must be defined within the material.
        /// </summary>
        bool HasOwnFailureModel { get; }

        /// <summary>
        /// Checks if a material is fully defined by properties.
        /// </summary>
        /// <param name="material">The material.</param>
        /// <param name="api">The Mechanical API.</param>
        /// <returns>True if material fully defined, false otherwise.</returns>
        bool IsCompletelyDefinedBy(IMaterial material, IMechanicalExtAPI api);

        /// <summary>
        /// Checks if a materail is appropriate for the Melmedex body type.
        /// </summary>
        /// <param name="bodytype">The type of body.</param>
        /// <param name="edaMat">The Engineering Data Material.</param>
        /// <param name="main">The MelmedexApi object.</param>
        bool MaterialIsAppropriateForBodyType(GeoBodyTypeEnum bodytype, IMaterial edaMat, IMechanicalExtAPI main);

        /// <summary>
        /// Assigns a curve id for a specific variable.
        /// </summary>
        /// <param name="id">The variable cell index.</param>
        /// <param name="curveid">The gst curve index.</param>
        void SetCurveId(int id, int curveid);

        /// <summary>
        /// Creates a new material LS DYNA key word.
        /// </summary>
        /// <param name="material">The Engineering Data material</param>
        /// <returns>The new Ls DYNA material.</returns>
        IMaterialKeyWord Create(IMaterial material);
    }
}
