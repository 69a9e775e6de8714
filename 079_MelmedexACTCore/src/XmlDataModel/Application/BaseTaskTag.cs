/*
 * Common base for task tags, holding a mandatory name and an optional caption.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    public class BaseTaskTag : Tag
    {
        private string _caption;

        [XmlAttribute("name", Mandatory = true)]
        public string Name { get; set; }

        [XmlAttribute("caption")]
        public string Caption
        {
            // Returns Name until a caption is set.
            get { return _caption ?? Name; }
            set { _caption = value; }
        }
    }
}
