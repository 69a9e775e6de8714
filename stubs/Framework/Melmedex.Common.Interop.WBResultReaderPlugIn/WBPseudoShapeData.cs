// Stand-in of the host framework's result-reader plug-in COM enum WBPseudoShapeData (an item of pseudo element shape data).
// No caller names a member, so none is declared.
namespace Melmedex.Common.Interop.WBResultReaderPlugIn
{
    public enum WBPseudoShapeData
    {
    }
}
