/*
 * Subscribes to the framework's application-about-to-exit UI event on construction and, when it
 * fires, calls Core.Addin.ThrowApplicationBusyExceptionIfAnyDMIsBusy.
 */
using System;

using Melmedex.Addins.Infrastructure.Events;
using Melmedex.DesignModeler.Core;


namespace Melmedex.DesignModeler.GUI
{
	/// <summary>
	/// Event handler for Project framework UI events
	/// (OnApplicationAboutToExit)
	/// </summary>
	class FrameworkUIEventHandler
	{
		internal FrameworkUIEventHandler()
	{
			FrameworkEvents fwEvents = FrameworkEvents.Instance;
			// Each constructed instance adds another handler, so the check runs once per instance.
			fwEvents.UIEvents.ApplicationAboutToExit +=
				new EventHandler<FrameworkEventArgs>(UIEvents_ApplicationAboutToExit);
		}

		private void UIEvents_ApplicationAboutToExit(object sender, FrameworkEventArgs e)
		{
			// This handler does not catch any exception thrown here.
			Core.Addin.ThrowApplicationBusyExceptionIfAnyDMIsBusy();
		}
	}
}
