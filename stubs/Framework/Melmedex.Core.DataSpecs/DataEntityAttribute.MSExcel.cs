// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataSpecs
{
    public partial class DataEntityAttribute
    {
        /// <summary>The container types the entity lives in ("Addin:Type").</summary>
        public string ContainerTypes { get; set; }
        public string Label { get; set; }
    }
}
