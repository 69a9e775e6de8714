/*
 * Lower-case task tag inside a progress monitor view, with a mandatory Name and an optional
 * Message and percentage.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [XmlTag("task", Description = "ProgressMonitor associeated task.")]
    [Interfaces.System.PublishedApplication("Wizard")]
    public class ProgressMonitorTask : Tag
    {
        [XmlAttribute("Name", Mandatory = true)]
        public string Name { get; set; }
        [XmlAttribute("Message", Mandatory = false)]
        public string Message { get; set; }
        /// <summary>
        /// An int, so percentages are whole numbers.
        /// </summary>
        [XmlAttribute("Pct", Mandatory = false)]
        public int Pct { get; set; }
    }
}
