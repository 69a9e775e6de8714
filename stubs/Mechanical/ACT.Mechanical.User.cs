// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.ACT.Mechanical.User
{
    public partial class MechanicalUserLoad
    {
        public dynamic Suppressed { get; set; }
        public dynamic Controller { get; set; }
        public dynamic NotifyChange()
        {
            throw new System.NotImplementedException("MechanicalUserLoad.NotifyChange");
        }
        public dynamic SetDefaultSelection(object a0, object a1)
        {
            throw new System.NotImplementedException("MechanicalUserLoad.SetDefaultSelection");
        }
    }
}
