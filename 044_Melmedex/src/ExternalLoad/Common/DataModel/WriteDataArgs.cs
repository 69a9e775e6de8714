namespace Melmedex.ExternalLoad.Common.DataModel
{
    using System.Collections.Generic;
    using System.Xml;
    using Melmedex.Core.Commands;
    using Melmedex.ExternalLoad.Core.DataModel;

    /// <summary>
    /// Immutable holder for the arguments used when writing data to an XML element. All values are
    /// fixed at construction.
    /// </summary>
    internal class WriteDataArgs
    {
        private XmlElement element;
        private IFullContext context;
        private List<FormatType> formatTypes;
        private bool materialFieldData;

        /// <summary>
        /// Initializes a new instance of the <see cref="WriteDataArgs"/> class.
        /// </summary>
        /// <param name="element">The Element.</param>
        /// <param name="context">The Context.</param>
        /// <param name="formatTypes">The Format Types.</param>
        /// <param name="materialFieldData">Material Field Data.</param>
        public WriteDataArgs(
        XmlElement element,
        IFullContext context,
        List<FormatType> formatTypes = null,
        bool materialFieldData = false)
        {
            this.element = element;
            this.context = context;
            // formatTypes defaults to null when omitted, so readers of FormatTypes must handle
            // null as well as a list.
            this.formatTypes = formatTypes;
            // This defaults to false, which means standard data rather than material field data is
            // being written.
            this.materialFieldData = materialFieldData;
        }

        /// <summary>
        /// Gets a value indicating whether the material field data.
        /// </summary>
        /// <value><c>true</c> if material field data; otherwise, <c>false</c>.</value>
        public bool MaterialFieldData
        {
            get
            {
                return materialFieldData;
            }
        }

        /// <summary>
        /// Gets the format types.
        /// </summary>
        /// <value>The format types.</value>
        public List<FormatType> FormatTypes
        {
            get
            {
                return formatTypes;
            }
        }

        /// <summary>
        /// Gets the file for the element.
        /// </summary>
        /// <value>The element.</value>
        public XmlElement Element
        {
            get
            {
                return element;
            }
        }

        /// <summary>
        /// Gets the file for the context.
        /// </summary>
        /// <value>The context.</value>
        public IFullContext Context
        {
            get
            {
                return context;
            }
        }
    }
}
