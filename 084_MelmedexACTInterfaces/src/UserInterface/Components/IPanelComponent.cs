/*
 * Declares a panel renderer with initialization, a named layout and dialog creation; the
 * IDialogComponent it returns itself extends IPanelComponent.
 */
using Melmedex.ACT.Interfaces.System;
using Melmedex.ACT.Interfaces.UserObject;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	public interface IPanelComponent : IPanel, IComponentRenderer
	{
		void Initialize();
		void SetLayout(string layoutName);
		IDialogComponent CreateDialog(string dialogCompName, string componentType, string componentName, string caption, int width, int height, int margin=0);
	}
}
