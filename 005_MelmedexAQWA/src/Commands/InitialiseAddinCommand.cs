/*
 * Creates a callback context from the session context and stores it in the static
 * CoreAddin.Context member, replacing whatever value an earlier run stored there.
 */
using Melmedex.Core.Commands;
using System.ComponentModel.Design;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.AQWA.DataModel;
using Melviren.AQWA.RemoteItf;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Units;

namespace Melmedex.AQWA.Commands
{
    [SessionCommand("InitializeAddin", Namespace = "AQWA", Exposure = ExposureLevel.Internal)]
    public class InitialiseAddinCommand : ICommand
    {
        public void Execute(IFullContext context)
        {
            CoreAddin.Context = context.CreateCallbackContext();
        }
    }
}
