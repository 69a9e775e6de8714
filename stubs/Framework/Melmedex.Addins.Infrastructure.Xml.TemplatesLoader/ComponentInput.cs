// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
    /// <summary>An extra input a system type's component takes: its transfer type and how many links it allows (-1: any).</summary>
    public partial class ComponentInput
    {
        public string TransferType { get; set; }
        public bool IsExternal { get; set; }
        public int MaxNumberOfInputs { get; set; } = -1;
    }
}
