// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure
{
    /// <summary>Names the mechanical systems' templates use.</summary>
    public static class AddinConstants
    {
        /// <summary>Physics types of a mechanical system, as its system type names them.</summary>
        public static class MechanicalPhysicsType
        {
            public const string Customizable = "Customizable";
        }

        /// <summary>Analysis types of a mechanical system, as its system type names them.</summary>
        public static class MechanicalAnalysisType
        {
            public const string DesignAssessment = "DesignAssessment";
        }
    }
}
