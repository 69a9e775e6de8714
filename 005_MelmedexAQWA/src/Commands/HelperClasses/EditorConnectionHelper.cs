using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
 
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using static Melmedex.AQWA.CoreAddin;
using Melmedex.Core.DataModel;

namespace Melmedex.AQWA.Commands.HelperClasses
{
    /// <summary>
    /// This class stores all the required variables for the life of the Editor Connection.  Where usage changes before 
    /// the connection gets shutdown, other classes may store current information rather than a reference to this 
    /// class.
    /// This class starts and connects to the add-in and opens the setup in the editor.
    /// </summary>
    internal class EditorConnectionHelper : IDisposable
    {
        IFullContext context = null;                   //!< The Editor context that should be used by each command.
        DataContainerReference modelContainer = null;  //!< Model container
        AddinConnectionManager addinConnection;
        // Downstream containers to be updated (e.g. result containers))
        List<DataContainerReference> remainingDownstreamContainers;

        /// <summary>
        /// Explicit constructor to start up the Editor connection.
        /// </summary>
        /// <param name="context">The context for the associated project.</param>
        /// <param name="modelContainer">The model container the editor connects to.</param>
        /// <param name="remainingDownstreamContainers">List of containers that have not been processed so far (excluding current model)</param>
        public EditorConnectionHelper(IFullContext context, DataContainerReference modelContainer, ReadOnlyCollection<DataContainerReference> remainingDownstreamContainers)
        {
            this.context = context;
            this.modelContainer = modelContainer;
            if (remainingDownstreamContainers != null)
            {
                // The list is copied, so later changes to the caller's collection do not show up
                // here.
                this.remainingDownstreamContainers = new List<DataContainerReference>(remainingDownstreamContainers);
            }
            else
            {
                // A null argument gives an empty list, so later code can iterate without a null
                // check.
                this.remainingDownstreamContainers = new List<DataContainerReference>();
            }
            addinConnection = CoreAddin.StartAndConnectToAQWA(context, modelContainer);

            //Start up the Editor connection in SmartEditor
            DataReference aSystem = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, modelContainer);
            // The setup container is looked up through the system that owns the model container,
            // not from the model container itself.
            DataContainerReference aqwaSetupContainer = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaSetup", context, aSystem);
            // Cell-state events stay blocked only while the setup editor is starting, and the
            // using block lifts the block even if InvokeAndWait throws.
            using (new AddinConnectionManager.BlockCellStateEventsHelper(context, modelContainer))
            {
                SmartEditorStartInvoker.InvokeAndWait(context, aqwaSetupContainer);
            }
        }

        /// <summary>
        /// Finalizer that will attempt to call Dispose if not already done so.
        /// </summary>
        ~EditorConnectionHelper()
        {
            Dispose(false);
        }

        /// <summary>
        /// The add-in connection manager created when the connection was started.
        /// </summary>
        public AddinConnectionManager AddinConnectionManager
        {
            get { return addinConnection;}
        }

        /// <summary>
        /// Implementation of IDisposable Dispose method.  This will suppress
        /// the finalizer from running later.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is suppressed, so Dispose(false) does not
            // run later.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Standard Dispose(bool) implementation
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
        }

        private bool MoreContainersInUpdate(IFullContext context, DataContainerReference modelContainer,
            List<DataContainerReference> remainingDownstreamContainers)
        {
            if (remainingDownstreamContainers != null)
            {
                DataSourceHelper dsHelper = new DataSourceHelper(context);

                foreach (DataContainerReference downstreamContainer in remainingDownstreamContainers)
                {
                    // A stage counts only if all three hold: its type has the Aqwa prefix, it has
                    // left the NotStarted state, and its AqwaModel source is this model container.
                    // The first match returns true.
                    if (
                        (context.Project.GetContainerType(downstreamContainer).StartsWith("Melmedex.AQWA.CoreAddin:Aqwa"))
                        && (StateHelper.GetComponentState(context, downstreamContainer) != State.NotStarted) // Ignore Not started state
                        && (modelContainer == dsHelper.GetSourceContainer(downstreamContainer, "Melmedex.AQWA.CoreAddin:AqwaModel"))
                    )
                    {
                        return true;
                    }
                }
            }

            // A null list, an empty list or a list with no match all give false.
            return false;
        }

    }
}
