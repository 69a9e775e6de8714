/*
 * Keeps a container's system coupling participant in step with an XML description.
 * UpdateParticipantFromXml rebuilds only when the XML is non-empty and either the current
 * participant fails IsParticipantValid or the XML differs from the persisted copy. A rebuild
 * deletes existing participants, clears the persisted XML and name, and loads a new participant
 * from the XML into the container's data object container. It then points the setup data's
 * TransferDataObject at that participant and stores the XML and name again. The other helpers read
 * or write these pieces, some under container read or write locks.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.CFXCore;
using Melmedex.CFX.CFXCore.Data;
using SystemCouplingDataTransferProvider = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider;

namespace Melmedex.CFX.CFXCore.Utils
{
    public class SystemCouplingParticipantHelper
    {
        public static SystemCouplingParticipant BuildParticipantFromXml(IFullContext context, string xml, DataContainerReference container)
        {
            // Fetched under its own read lock before the write lock below is taken.
            DataObjectContainer doContainer = SystemCouplingParticipantHelper.GetDataObjectContainer(context, container);

            SystemCouplingParticipant participant = null;
            // Name of the solution container in the same system, handed to the loader along with
            // the XML.
            var solutionId = SystemCouplingParticipantHelper.GetSolutionContainerId(context, container);

            // The write lock covers only the load into the container.
            using (context.ContainerWriteLock(container))
                participant = SystemCouplingDataLoader.LoadXml(xml, doContainer, solutionId);

            return participant;
        }

        public static bool IsAttachedToSystemCoupling(IFullContext context, DataContainerReference container)
        {
            bool attached = false;
            // Attached means a SystemCouplingSetupData exists for the container and has at least
            // one data connection; no setup data gives false.
            DataReference setupDataReference = context.Project.GetDataReferencesByType(container, "SystemCouplingSetupData").TryFirst();
            if (setupDataReference != null)
            {
                SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider dataTransferProvider = context.Project.Bind<SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider>(setupDataReference);
                
                if (dataTransferProvider.DataConnections.Count > 0)
                {
                    attached = true;
                }
            }
            return attached;
        }

        public static DataObjectContainer GetDataObjectContainer(IFullContext context, DataContainerReference container)
        {
            DataObjectContainer doContainer = null;
            using (context.ContainerReadLock(container))
            {
                // We are accessing the container object from the TransferData directly so that it's consistent no matter which addin is trying to access it
                doContainer = (DataObjectContainer)context.Project.GetContainerObject(container, FoundationAddin.ContainerKey);
            }
            return doContainer;
        }

        public static void RemoveOldCouplingParticipants(IFullContext context, DataContainerReference container)
        {
            DataObjectContainer doContainer = SystemCouplingParticipantHelper.GetDataObjectContainer(context, container);

            // The participant list is read before the write lock is taken, and when none are found
            // no lock is taken.
            var participants = doContainer.GetDataObjectsByType<SystemCouplingParticipant>();

            if (participants.IsEmpty() == false)
            {
                using (context.ContainerWriteLock(container))
                {
                    foreach (var v in participants)
                    {
                        // Contained data objects are deleted first, then the participant itself.
                        v.DeleteContainedDataObjects();
                        doContainer.DeleteDataObject(v);
                    }
                }
            }
        }

        public static void ClearPersistedParticipantInformation(IFullContext context, DataContainerReference container)
        {
            // Only the first PersistedSystemCouplingData reference is cleared.
            DataReference resData = ProjectSchematicHelper.GetDataReferencesByType(context, container, "PersistedSystemCouplingData").TryFirst();

            //persisted data
            DataModelHelper.SetProperty<string>(context, resData, "Xml", string.Empty);
            // Blanking the XML here means a later UpdateParticipantFromXml comparison sees a
            // difference until the new XML is stored.
            DataModelHelper.SetProperty<string>(context, resData, "ParticipantName", string.Empty);
        }

        public static void SetSystemCouplingTransferDataObject(IFullContext context, DataContainerReference container, DataReference participant)
        {
            // The lookup goes through the current query context while the write uses the given
            // context; with no setup data nothing is written.
            DataReference setupDataReference = ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsQueryContext, container, "SystemCouplingSetupData").TryFirst();
            if (setupDataReference != null)
            {
                DataModelHelper.SetProperty<DataReference>(context, setupDataReference, "TransferDataObject", participant);
            }
        }

        public static DataReference GetCurrentParticipant(IFullContext context, DataContainerReference container)
        {
            DataReference setupDataReference = ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsQueryContext, container, "SystemCouplingSetupData").TryFirst();

            if (setupDataReference != null)
            {
                // Returns whatever reference TransferDataObject holds; null when the container has
                // no setup data.
                return DataModelHelper.GetProperty<DataReference>(context, setupDataReference, "TransferDataObject");
            }
            return null;
        }

        public static string GetParticipantName(IFullContext context, DataReference participant)
        {
            string participantName = string.Empty;
            if (participant != null)
            {
                // An empty string is returned for a null participant.
                participantName = DataModelHelper.GetProperty<string>(context, participant, "InternalName");
            }
            return participantName;
        }

        public static string GetSolutionContainerId(IFullContext context, DataContainerReference container)
        {
            var systemRef = ProjectHierarchyHelper.GetSystemReferenceFromContainer(context, container);
            // Walks from the container up to its system, then to that system's
            // CFXSolutionContainer; its Name is the solution id that participants are built with
            // and checked against.
            var solutionContainer = ProjectHierarchyHelper.GetDataContainerReferenceByContainerType("Melmedex.CFX.CFXCore.CFXCoreAddin:CFXSolutionContainer", context, systemRef);
            return solutionContainer.Name;
        }

        public static bool IsParticipantValid(IFullContext context, DataReference participant)
        {
            if (participant != null)
            {
                // TryBind gives null when the reference does not bind as a participant, which
                // counts as invalid.
                var p = DataModelHelper.TryBind<SystemCouplingParticipant>(context, participant);
                if (p != null)
                {
                    // Valid only when the participant's InternalName equals the id of the solution
                    // container in its own container's system.
                    var solutionId = SystemCouplingParticipantHelper.GetSolutionContainerId(context, participant.Container);
                    if (p.InternalName == solutionId)
                        return true;
                }
            }

            return false;
        }

        public static DataReference UpdateParticipantFromXml(IFullContext context, DataContainerReference container, string xml)
        {
            DataReference participant = null;
            DataReference persistedDataReference = ProjectSchematicHelper.GetDataReferencesByType(context, container, "PersistedSystemCouplingData").TryFirst();
            // The bound persisted data is written directly at the end, after the property clears
            // done by ClearPersistedParticipantInformation.
            var resDataCopy = DataModelHelper.TryBind<PersistedSystemCouplingData>(context, persistedDataReference) as PersistedSystemCouplingData;
            DataReference currentParticipant = GetCurrentParticipant(context, container);

            if (!string.IsNullOrEmpty(xml))
            {
                // For example, the same XML with a valid participant skips the rebuild and returns
                // null, while changed XML or a participant whose InternalName no longer matches
                // the solution id forces a rebuild.
                if (!IsParticipantValid(context, currentParticipant) || xml != resDataCopy.Xml)
                {
                    RemoveOldCouplingParticipants(context, container);
                    ClearPersistedParticipantInformation(context, container);
                    var sysCouplingParticipant = BuildParticipantFromXml(context, xml, container);

                    var name = string.Empty;
                    if (sysCouplingParticipant != null)
                    {
                        // If the loader returns null, the transfer object is set to null and the
                        // stored name stays empty.
                        participant = sysCouplingParticipant.GetDataReference();
                        name = sysCouplingParticipant.InternalName;
                    }
                    SetSystemCouplingTransferDataObject(context, container, participant);

                    resDataCopy.Xml = xml;
                    resDataCopy.ParticipantName = name;
                }
            }
            // Null unless a rebuild produced a participant, so the return value does not report
            // the current participant when nothing changed.
            return participant;
        }
    }
}
