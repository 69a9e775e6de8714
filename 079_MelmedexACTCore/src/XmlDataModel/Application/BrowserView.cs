/*
 * View tag named BrowserView that adds nothing beyond the inherited mandatory name.
 */
using Melmedex.ACT.Core.Attributes;

namespace Melmedex.ACT.Core.XmlDataModel.Application
{
    [Interfaces.System.PublishedApplication("Wizard")]
    [XmlTag("BrowserView", Description = "Browser entities.")]
    public class BrowserView : View
    {
    }
}
