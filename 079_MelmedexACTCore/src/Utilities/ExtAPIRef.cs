/*
 * Holds an ExtensionAPI reference in a marshal-by-reference object.
 */
namespace Melmedex.ACT.Core.Utilities
{
    public class ExtAPIRef : ACTMarshalByRefObject
    {
        public ExtensionAPI ExtensionAPI { get; set; }
    }
}
