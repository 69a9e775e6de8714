using System;
using Melmedex.ACT.Interfaces.Common;

namespace Melmedex.ACT.Core.UI.UIPanels.Debugger
{
	/// <summary>
	/// See <see cref="EventArgs" />.
	/// </summary>
	public class BreakpointChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="breakpoint"></param>
		public BreakpointChangedEventArgs(IBreakpoint breakpoint)
		{
			// The breakpoint is stored as given; null is not rejected.
			Breakpoint = breakpoint;
		}

		/// <summary>
		/// Breakpoint that raised the event itself.
		/// </summary>
		public IBreakpoint Breakpoint
		{
			get; set;
		}
	}
}
