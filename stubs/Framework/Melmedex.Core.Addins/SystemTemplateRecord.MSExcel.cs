// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Addins
{
    public partial class SystemTemplateRecord
    {

        /// <summary>Whether the toolbox shows the system; a hidden one still lets projects resolve its types.</summary>
        public bool Visible { get; set; } = true;

    }
}
