/*
 * View tag for a dialog progress monitor, holding a list of task tags that each give a name, a
 * message and a percentage.
 */
using Melmedex.ACT.Core.Attributes;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("DialogProgressMonitorView")]
    public class DialogProgressMonitorView : View
    {
        [XmlChildrenTags]
        public List<ProgressMonitorTask> Tasks { get; set; }
    }
}
