// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.Core.Addins
{
    public partial class SystemTemplateRecord
    {
        /// <summary>Whether the system is offered as a beta feature.</summary>
        public bool IsBeta { get; private set; }

        public SystemTemplateRecord SetIsBeta(bool value) { IsBeta = value; return this; }
    }
}
