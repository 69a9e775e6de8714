/*
 * Sampling definition for the custom method; its Id equals the method ID that
 * CustomDOEMethodDataObject writes.
 */
namespace Melmedex.DesignXplorer.DataModel
{
    public class CustomSamplingDefinition : BaseSamplingDefinition
    {
        public override string Id()
        {
            return "MELMEDEX_USER";
        }

        public override string Caption()
        {
            return "Custom";
        }
    }
}
