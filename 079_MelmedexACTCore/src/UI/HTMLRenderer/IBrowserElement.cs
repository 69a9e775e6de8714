/*
 * Declares a tree node with a parent, children, and caption, current path and type strings.
 */
using System;
using System.Collections.Generic;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	public interface IBrowserElement
	{
		IBrowserElement Parent { get; }
		IEnumerable<IBrowserElement> Children { get; }

		String Caption { get; }
		String CurrentPath { get; }
		String Type { get; }
	}
}
