// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public abstract partial class ViewModel
    {
        /// <summary>The model's name: its class name.</summary>
        public string Name { get { return GetType().Name; } }
    }
}
