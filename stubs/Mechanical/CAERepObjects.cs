// Stand-in of the structural editor's interop/object model (see README): plain types with only the members
// 096/097 call.
namespace Melmedex.Common.Interop.CAERepObjects
{
    public partial interface ICAEDatabase
    {
        dynamic NextId { get; set; }
        dynamic getCAERep();
        dynamic getFactory();
    }

    public partial interface ICAEFactory
    {
        dynamic createCAEIdentity(object a0, object a1, object a2);
        dynamic createCAEObject(object a0);
    }

    public partial interface ICAEObject
    {
        dynamic addChild(object a0);
        dynamic getChild(object a0, object a1);
        dynamic getProperty(object a0);
        dynamic setProperty(object a0, object a1);
    }
}
