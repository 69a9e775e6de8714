/*
 * Names a UDF folder for the Fluent application through the folder attribute.
 */
using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    [PublishedApplication("Fluent")]
    [XmlTag("udf", Description = "UDF folder")]
    public class Udf : Tag
    {
        #region Members

        private string _folderPath;

        #endregion // Members

        #region Properties

        /// <summary>
        /// The property passes straight through to the backing field, with no check on the path.
        /// </summary>
        [XmlAttribute("folder")]
        public string FolderPath
        {
            get { return this._folderPath; }
            set { this._folderPath = value; }
        }

        #endregion // Properties
    }
}
