/*
 * Declares a named, styled link whose In and Out strings mirror the inTask and outTask arguments
 * of IWorkflowComponent.AddTaskLink.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.ACT.Interfaces.System;
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	/// <summary>
	/// Not implemented
	/// </summary>
	public interface IWCTaskLink
	{
		string Name { get; set; }
		string In { get; set; }
		string Out { get; set; }
		string Style { get; set; }
	}
}
