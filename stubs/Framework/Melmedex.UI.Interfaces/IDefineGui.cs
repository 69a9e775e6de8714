// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Interfaces
{
    /// <summary>An add-in with a GUI part: the host calls this Load once its GUI is up.</summary>
    public partial interface IDefineGui
    {
        void Load(GuiDefineContext context);
    }
}
