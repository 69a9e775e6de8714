// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class View
    {
        public delegate void OperationDelegate();
    }
}
