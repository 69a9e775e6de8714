/*
 * Responds only to SystemAboutToDelete events, which IsMatch selects by name. For each
 * external-connection container being deleted, Receive reads every ParameterAdapter's
 * ParameterReference under a read lock. After releasing the lock, it disassociates each referenced
 * parameter and then deletes it.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Interfaces;

namespace Melmedex.ExternalConnectionAddin
{
    internal class SystemDeleteObserver : IEventObserver, IEventFilter
    { // observes when a system is closing. used to delete param admin associations

        public void Receive(IEvent eventinfo)
        {
            // Receive relies on the event carrying both CommandContext and DataContainers; with
            // either missing, the casts give null and the loop fails.
            IFullContext context = eventinfo.GetData("CommandContext") as IFullContext;
            System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> containers =
                                    eventinfo.GetData("DataContainers") as System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference>;
            foreach (DataContainerReference cont in containers)
            {
                if (context.Project.GetContainerType(cont).Equals("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer"))
                {
                    Dictionary<DataReference, DataReference> _associations = new Dictionary<DataReference, DataReference>();
                    // get the associations
                    using (context.ContainerReadLock(cont))
                    {
                        // The adapter-to-parameter pairs are gathered first, so the commands below
                        // run after the read lock has been released.
                        foreach (DataReference pa in context.Project.GetDataReferencesByType(cont, "ParameterAdapter"))
                        {
                            _associations.Add(pa, context.Project.GetProperty(pa, "ParameterReference") as DataReference);
                        }
                    }
                    // remove the associations
                    foreach (KeyValuePair<DataReference, DataReference> item in _associations)
                    {
                            // Adapters with no associated parameter are skipped.
                            if (item.Value == null) continue;
                            // The parameter's Value is disassociated from the adapter before the
                            // parameter itself is deleted.
                            ParameterManager.Commands.DisassociateParameterCommand.InvokeAndWait(context, item.Value, item.Key, "Value");
                            ParameterManager.Commands.DeleteParameterCommand.InvokeAndWait(context, item.Value);
                    }
                } //end if
            } //end foreach
        }

        #region IEventFilter Members
        public bool IsMatch(IEvent eventinfo )
        {
            if (eventinfo.Name.Equals("SystemAboutToDelete"))
            {
                return true;
            }
            return false;
        }
        #endregion // IEventFilter Members
    }
}
