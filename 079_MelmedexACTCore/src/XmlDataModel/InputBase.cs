/*
 * Common base for a single input and an input group, with a read-only group flag.
 */
namespace Melmedex.ACT.Core.XmlDataModel
{
    public class InputBase : Tag
    {
        protected bool _isGroup;
        public bool IsGroup
        {
            get
            {
                return _isGroup;
            }
        }
    }
}
