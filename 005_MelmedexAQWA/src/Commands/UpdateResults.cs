/*
 * Runs the AQWA results update for a data container. It resolves the source model container, opens
 * an editor connection for that model and the remaining downstream containers, and passes the
 * setup entity's stable hash to that connection's helper. It then sends a state request for the
 * model container.
 */
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.Commands.HelperClasses;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// 
    /// </summary>
    [Command("UpdateResults", Namespace = "AQWA", Exposure = ExposureLevel.Extension)]
    [DataContainerMethodForJournaling("Melmedex.AQWA.CoreAddin:AqwaResults", "Update")]
    public partial class UpdateResults : ICommand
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
            DataSourceHelper dsh = new DataSourceHelper(context);
            // Resolves the model container that feeds this one, so that both the editor connection
            // and the final state request target the model rather than this container.
            DataContainerReference modelContainer = dsh.GetSourceContainer(Container, "Melmedex.AQWA.CoreAddin:AqwaModel");
            object vagueContainerObject = context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
            using (EditorConnectionHelper editorConnectionHelper = new EditorConnectionHelper(context, modelContainer, RemainingDownstreamContainers))
            {
                CoreAddin.AddinConnectionManager connectionManager = editorConnectionHelper.AddinConnectionManager;
                DataReference setupReference = dsh.GetEntity(Container, "AqwaSetup");
                // The setup's StableHash, read as a string, is the only value passed to the
                // results update.
                string setupHash = DataModelHelper.GetProperty<string>(context, setupReference, "StableHash");
                connectionManager._melvirenHelper.WB2UdpateResults(setupHash);
            }
            // Runs after the using block has disposed the editor connection.
            SendStateRequest.InvokeAndWait(context, modelContainer);
        }
    }
}
