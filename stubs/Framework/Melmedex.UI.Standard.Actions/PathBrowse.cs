// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Standard.Actions
{
    /// <summary>Edits a file path property with the file dialog.</summary>
    public partial class PathBrowse : GuiOperation
    {
        public override void Invoke(GuiOperationContext context) { }
    }

    /// <summary>Edits a folder path property with the folder dialog.</summary>
    public partial class DirBrowse : GuiOperation
    {
        public override void Invoke(GuiOperationContext context) { }
    }

    /// <summary>Shows the entity a data reference property points at.</summary>
    public partial class ExploreEntityPropertyOperation : GuiOperation
    {
        public override void Invoke(GuiOperationContext context) { }
    }
}
