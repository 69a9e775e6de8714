/*
 * Declares a renderer whose HTML comes from a named file, whereas IHtmlComponent takes the content
 * string itself.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;


namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    [Published]
    [PublishedApplication("All")]
    public interface IFrameComponent : IComponentRenderer
    {
        [Published]
        void SetHtmlContent(string filename);
    }
}
