/*
 * Declares building an identified extension into an output folder, with an optional progress
 * component that defaults to null.
 */
using Melmedex.ACT.Interfaces.UserInterface.Components;
using Melmedex.ACT.Interop;

namespace Melmedex.ACT.Core
{
	public interface IBuildBinaryExtensions
	{
		void BuildBinaryExtension(IDefinitionIdentifier identifier, string outputFolder, int securityOption, string appStoreId,
								  IProgressComponent progressComponent = null);
	}
}
