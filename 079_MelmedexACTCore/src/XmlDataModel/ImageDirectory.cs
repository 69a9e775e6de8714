namespace Melmedex.ACT.Core.XmlDataModel
{
    using Melmedex.ACT.Core.Attributes;

    /// <summary>
    /// Add a folder to find images.
    /// </summary>
    [XmlTag("ImageDirectory", Description="Add a folder to find images.")]
    public class ImageDirectory : Tag
    {
        /// <summary>
        /// Directory to search. Can be an absolute or relative (to the extension) path. 
        /// </summary>
        [XmlContent]
        public string Directory { get; set; }
    }
}
