/*
 * Declares a Close method and a Closing event carrying CloseEventArgs.
 */
using System;

namespace Melmedex.ACT.Core.UI
{
	public interface ICloseAttachable
	{
		event EventHandler<CloseEventArgs> Closing;
		void Close();
	}
}
