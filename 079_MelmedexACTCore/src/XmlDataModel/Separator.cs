using Melmedex.ACT.Core.Attributes;
using Melmedex.ACT.Interfaces.System;

namespace Melmedex.ACT.Core.XmlDataModel
{
    /// <summary>
    /// Definition of a toolbar separator of a user interface page.
    /// </summary>
    [PublishedApplication("All", ExcludedApplications = new [] { "Wizard" })]
    [XmlTag("separator", Description = "Add a separator in the toolbar")]
    public class Separator : EntryBase
    {
    }
}
