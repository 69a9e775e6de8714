/*
 * Declares a WizardSelected event whose arguments carry an application definition.
 */
namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
	public delegate void ApplicationSelectedEventHandler(object sender, Melmedex.ACT.Core.CustomApplication.IApplicationDefinitionEventArgs e);

	public interface IApplicationActivator
	{
		event ApplicationSelectedEventHandler WizardSelected;
	}
}
