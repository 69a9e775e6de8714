/*
 * View tag for a predefined file toolbar with an optional buttons component name.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [XmlTag("FileToolbarView", Description = "Predefined File toolbar (New/Open/Save actions).")]
    [Interfaces.System.PublishedApplication("Wizard")]
    public class FileToolbarView : View
    {
        /// <summary>
        /// Optional, unlike the inherited name attribute.
        /// </summary>
        [XmlAttribute("buttonsComponent", Mandatory = false)]
        public string ButtonsComponent { get; set; }
    }
}
