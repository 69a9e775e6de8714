/*
 * Sampling definition for custom plus sampling; its Id equals the method ID that
 * CustomDOEPlusSamplingDataObject writes.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    public class CustomDOEPlusSamplingDefinition : BaseSamplingDefinition
    {
        public override string Id()
        {
            return "MELMEDEX_CUSTOMOSFD";
        }

        public override string Caption()
        {
            return "Custom + Sampling";
        }
    }
}
