// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public partial class SystemTemplateRecord
    {
        /// <summary>The name a new system of the template is shown with.</summary>
        public string DisplayName { get { return DefaultSystemName; } }
    }
}
