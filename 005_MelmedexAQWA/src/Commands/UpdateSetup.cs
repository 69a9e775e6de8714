using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.AQWA.Commands.HelperClasses;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// 
    /// </summary>
    [Command("UpdateSetup", Namespace = "AQWA", Exposure = ExposureLevel.Extension)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaSetup", "Update")]
    public partial class UpdateSetup : ICommand
    {
        /// <summary>
        /// Data Container required to associate an editor.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The containers downstream of this one that still need to be updated.
        /// </summary>
        [Parameter]
        public ReadOnlyCollection<DataContainerReference> RemainingDownstreamContainers;

        /// <summary>
        /// Implementation method. The user does not call this method directly. 
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Setup is updated by finding the solution container in the same system and updating
            // that, passing on the remaining downstream containers.
            DataReference modelReference = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, Container);
            DataContainerReference containerReference = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSolution", context, modelReference);
            object vagueContainerObject = context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
            // The solution update must finish before the state request, because InvokeAndWait
            // blocks until it completes.
            UpdateSolutionInvoker.InvokeAndWait(context, containerReference, RemainingDownstreamContainers);
            // State is requested for the solution container, not for the setup container this
            // command received.
            SendStateRequest.InvokeAndWait(context, containerReference);
        }
    }
}
