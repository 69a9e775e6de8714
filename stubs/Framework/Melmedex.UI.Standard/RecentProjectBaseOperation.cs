// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.FileManagement;
using Melmedex.UI.Interfaces;

namespace Melmedex.UI.Standard
{
    /// <summary>A menu item for one file of a recently-used list (its type and its place in the list, from 1).</summary>
    public abstract partial class RecentProjectBaseOperation : IGuiOperation, IGuiOperationContainer
    {
        private string type;
        private int index = 1;

        protected void SetType(string fileType) { type = fileType; }

        protected void SetIndex(int position) { index = position; }

        /// <summary>The file at the item's place in the list; null where the list is shorter.</summary>
        protected string GetPath()
        {
            var files = RecentlyUsedFilesManager.GetFiles(type);
            return index <= files.Count ? files[index - 1] : null;
        }

        public abstract void Invoke(GuiOperationContext context);

        /// <summary>The item shows the file's path and only while there is one.</summary>
        public virtual void GuiItemCallBack(GuiInformationContext context)
        {
            string path = GetPath();
            context.Visible = path != null;
            context.Text = path;
        }
    }
}
