/*
 * Declares a ChildSelected event with a plain EventHandler signature.
 */
using System;

namespace Melmedex.ACT.Core.UI.Presentations
{
	public interface ISelectableCollection
	{
		event EventHandler ChildSelected;
	}
}
