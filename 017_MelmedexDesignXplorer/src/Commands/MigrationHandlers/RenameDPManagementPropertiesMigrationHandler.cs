/*
 * Renames two stored properties, KeepDPs and RetainDPs, inside the persisted member data of
 * selected model objects during project archive migration. Visit filters the storage tree by
 * container type and then by object class type, using the lists built in the constructor. It hands
 * each matching object to RenameProperties. RenameProperties writes the member-data string back
 * only when at least one rename happened, and then reports the old-to-new names to the
 * MigrationManager.
 */
using System.Collections.Generic;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.DesignXplorer.Commands;
using Melmedex.Utilities;
using Melmedex.Core.DataModel;


namespace Melmedex.DesignXplorer.Commands.MigrationHandlers
{
    /// <summary>
    /// Migration handler to rename DPManagementProperties on relevant models
    /// </summary>
    public class RenameDPManagementPropertiesMigrationHandler : MigrationHandlerBase
    {
        /// <summary>
        /// Container types whose objects are inspected; List.Contains matches them exactly and
        /// case-sensitively.
        /// </summary>
        readonly List<string> _targetContainerTypes;
        /// <summary>
        /// Class-type values of the objects whose member data gets renamed; any other object in a
        /// matched container is left as is.
        /// </summary>
        readonly List<string> _entityTypes;
        readonly Dictionary<string, string> _renameProperties;

        /// <summary> Constructor. </summary>
        public RenameDPManagementPropertiesMigrationHandler()
            : base(Owned.By<Addin>("Rename DP management properties"),
                    "This migration handler renames DP management properties on meta models.", PersistenceScope.ProjectArchive)
        {
            // Maps each old property name to its new name; RenameProperties walks these pairs one
            // after another.
            _renameProperties = new Dictionary<string, string>(2)
            {
                { "KeepDPs", "PreserveDesignPoints" },
                { "RetainDPs", "ExportDesignPoints" },
            };

            _entityTypes = new List<string>(6)
            {
                "DOEModel",
                "ResponseSurfaceModel",
                "OptimizationModel",
                "CorrelationModel",
                "SixSigmaModel",
                "ROModel"
            };

            _targetContainerTypes = new List<string>(6)
            {
                "Melmedex.DesignXplorer.Commands.Addin:DOE",
                "Melmedex.DesignXplorer.Commands.Addin:ResponseSurface",
                "Melmedex.DesignXplorer.Commands.Addin:Optimization",
                "Melmedex.DesignXplorer.Commands.Addin:Correlation",
                "Melmedex.DesignXplorer.Commands.Addin:SixSigma",
                "Melmedex.DesignXplorer.Commands.Addin:ReducedOrderModel"
            };
        }

        /// <inheritdoc/>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // The Containers node is passed with true and no change.
            if (storage.Name == "Containers")
                return true;

            // A Container node is fully handled here and answers false, whether or not its type
            // could be read or matched; every other node falls through to the base Visit.
            if (storage.Name == "Container")
            {
                MethodResult<string> type = storage.TryReadString("container-type");

                if (type.Success)
                {
                    string containerType = type.ResultObject;

                    if (_targetContainerTypes.Contains(containerType))
                    {
                        var objSubName = storage.SubName;

                        foreach (IStorageObjectWriter objectStorage in storage.Objects)
                        {
                            // Only children named Object are considered; their class-type decides
                            // whether their member data is renamed.
                            if (objectStorage.Name.Equals("Object"))
                            {
                                string objClassName = objectStorage.ReadString("class-type");

                                if (_entityTypes.Contains(objClassName))
                                {
                                    XmlStorageObject objectStorage2 = objectStorage as XmlStorageObject;
                                    RenameProperties(objectStorage2);
                                }
                            }
                        }
                    }
                }

                return false;
            }

            return base.Visit(storage, context);
        }

        internal void RenameProperties(XmlStorageObject objectStorage)
        {
            // Copies the parsed member data into a new dictionary so that entries can be removed
            // and added while the pairs are processed.
            var objectMemberData = new Dictionary<string, string>(
                ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));

            // An object with no member data at all throws a MigrationException naming this
            // handler, out of Visit.
            if (objectMemberData.Count == 0)
            {
                throw new MigrationException(Message.Format(
                    "No object member data was found to rename property data for handler: {0}",
                    this.FullyQualifiedHandlerName));
            }

            var renamedProperties = new Dictionary<string, string>();

            // Example: member data {KeepDPs: "True", Other: "1"} becomes {Other: "1",
            // PreserveDesignPoints: "True"}, and renamedProperties gets {KeepDPs:
            // PreserveDesignPoints}; RetainDPs is absent, so only a trace line is written for it.
            // An entry already stored under a new name is overwritten by the old value.
            foreach (KeyValuePair<string, string> property in _renameProperties)
            {
                if (objectMemberData.ContainsKey(property.Key))
                {
                    var memberValue = objectMemberData[property.Key];
                    objectMemberData.Remove(property.Key);
                    objectMemberData[property.Value] = memberValue;
                    renamedProperties[property.Key] = property.Value;
                }
                else
                {
                    TraceWriter.WriteLine(@"    No property named {0} was found from data object {1} in order to rename it.",
                        property.Key, objectStorage.SubName);
                }
            }

            // When neither old name is present, nothing is written back and no rename is
            // signalled.
            if (renamedProperties.Count > 0)
            {
                string memberData = ProjectPersistDataHelper.ConvertDictionaryToString(objectMemberData);
                objectStorage.WriteString("member-data", memberData);

                //Signal that properties changed:
                DataIdentifier targetIdentifier = DataIdentifier.Parse(objectStorage.SubName);
                // The object's SubName is parsed as its data identifier, and an unbound reference
                // to it is sent along with the map of old to new names.
                this.MigrationManager.SignalPersistedEntityPropertiesRenamed(DataReference.CreateUnbound(targetIdentifier), renamedProperties);
            }
        }
    }
}
