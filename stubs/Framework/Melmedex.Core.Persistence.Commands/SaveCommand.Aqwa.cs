// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Persistence.Commands
{
    public partial class SaveCommand
    {
        /// <summary>Saves the project; the stand-in saves the whole project whichever container is named.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference containerToBeSaved, bool? forceSaveEvenWhenDirty)
        {
            InvokeAndWait(context, (string)null, forceSaveEvenWhenDirty == true);
        }
    }
}
