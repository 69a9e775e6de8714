using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

using System.Windows.Controls;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	/// <summary>
	/// API to Create and use IImageComponent
	/// </summary>
	[Published]
	[PublishedApplication("All")]
	public interface IImageComponent : IComponentRenderer
	{
		/// <summary>
		/// Set the image source
		/// </summary>
		string Source { set; }

		/// <summary>
		/// Set the displayed size of the image
		/// </summary>
		/// <param name="width">Width of the image</param>
		/// <param name="height">Height of the image</param>
		void SetSize(int width, int height);

		/// <summary>
		/// Set the AlternateText
		/// </summary>
		string AlternateText { set; }

		/// <summary>
		/// Centre the image
		/// </summary>
		bool Center { set; }
	}
}
