using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;


namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    /// <summary>
    /// API to Create and use IHtmlComponent
    /// </summary>
    [Published]
    [PublishedApplication("All")]
    public interface IHtmlComponent : IComponentRenderer
    {
        /// <summary>
        /// Set Content datas
        /// </summary>
        /// <param name="content">HTML Conten</param>
        [Published]
        void SetHtmlContent(string content);
    }
}
