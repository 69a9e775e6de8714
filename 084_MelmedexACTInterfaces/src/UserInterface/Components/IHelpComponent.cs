using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities;
using Melmedex.Utilities.Sdk;


namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
    /// <summary>
    /// API to Create and use IHelpComponent, a specific Html component that can also display png, svg, jpg and pdf
    /// </summary>
    [Published]
    [PublishedApplication("All")]
    public interface IHelpComponent : IComponentRenderer
    {
        /// <summary>
        /// Set the content datas
        /// </summary>
        /// <param name="htmlFolder">Local Path for HmlFile</param>
        /// <param name="content">The content</param>
        [Published]
        void SetHtmlContent(string htmlFolder, string content);

		/// <summary>
		/// Set the content datas
		/// </summary>
		/// <param name="filename">The filename</param>
		[Published]
		void SetHtmlContent(string filename);
	}
}
