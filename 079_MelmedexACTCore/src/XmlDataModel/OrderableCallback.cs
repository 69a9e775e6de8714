using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Orderable calback
    /// </summary>
    [XmlTag("OrderableCallback")]
    public class OrderableCallback : CallbackBase
    {
        /// <summary>
        /// Order of the callback
        /// </summary>
        [XmlAttribute("order", DefaultValue = 0, Mandatory = false)]
        public int Order { get; set; }
    }
}
