// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.Common.Interop.AAPWBAddin
{
    public partial interface IAAPWBAddin
    {
        dynamic CurrentBranch { get; set; }
    }

    /// <summary>The editor's add-in object (the extension API's internal object): the branch (analysis) current in its tree.</summary>
    public class AAPWBAddin : IAAPWBAddin
    {
        public dynamic CurrentBranch { get; set; }
    }
}
