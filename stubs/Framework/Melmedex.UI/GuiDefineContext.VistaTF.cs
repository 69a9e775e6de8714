// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public partial class GuiDefineContext
    {
        /// <summary>Names a tree of data references: the entity types at its roots and those it lists.</summary>
        public void RegisterDataReferenceTreeModel(string name, string[] rootTypes, string[] listedTypes)
        {
            Manager.DataReferenceTreeModels[name] = new[] { rootTypes, listedTypes };
        }
    }
}
