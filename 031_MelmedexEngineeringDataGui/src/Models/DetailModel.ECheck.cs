// Missing from the first commit: the selection check flags the detail model reads from a selection tag's kind
// (SelectionTag.ESelectionType carries them in its low bits), written from DetailModel.cs.
namespace Melmedex.EngineeringData.Gui.Models
{
    public partial class DetailModel
    {
        [System.Flags]
        internal enum ECheck
        {
            NormalSelection = 0,
            Extended = 1,
            DefinitionMethod = 2,
            PropertyData = 4
        }
    }
}
