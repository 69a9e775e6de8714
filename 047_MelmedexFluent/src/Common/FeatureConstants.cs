/*
 * String constants for the embedded features resource name and for feature identifiers: two AIM
 * mesh transfers, an AIM physics definition transfer and a DesignXplorer ROM builder.
 */
namespace Melmedex.Fluent.Common
{
    public class FeatureConstants
    {
        //fluent features file
        public const string FeatureResourceName = "Melmedex.Fluent.Fluent.features.xml";

        //AIM data transfer Features
        public const string IMeshTransferFromAIM = "Fluent.IMeshTransferFromAIM";
        public const string VolumeMeshTransferFromAIM = "Fluent.VolumeMeshTransferFromAIM";

        //DesignXplorer
        public const string RomBuilder = "DesignXplorer.RomBuilder";

        //Fluent Solver
        public const string AIMPHysicsDefTransfer = "Fluent.PhysicsDefinitionTransferFromAIM";
    }
}
