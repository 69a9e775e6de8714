// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.Common.Interop.DSGUIState
{
    public partial interface IDSGUIState
    {
        dynamic GUIDriver { get; set; }
    }

    public class DSGUIState : IDSGUIState
    {
        public dynamic GUIDriver { get; set; }
    }
}
