// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Toolkit
{
    /// <summary>A widget shown in a grid cell; its tag is the model's object.</summary>
    public partial class WidgetBase
    {
        public object Tag { get; set; }
    }
}
