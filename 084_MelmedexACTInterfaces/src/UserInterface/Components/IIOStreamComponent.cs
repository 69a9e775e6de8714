/*
 * Declares writing one IIOStream or a list of them; it does not extend IComponentRenderer.
 */
using Melmedex.ACT.Interfaces.Common;
using Melmedex.Utilities.Sdk;

using System.Collections.Generic;

namespace Melmedex.ACT.Interfaces.UserInterface.Components
{
	public interface IIOStreamComponent
	{
		void Write(IList<IIOStream> streams);
		void Write(IIOStream stream);
	}
}
