using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Commands;
using Melmedex.ExternalConnectionAddin.CustomSystems.Commands.DataTransfer;
using Melmedex.ExternalConnectionAddin.CustomSystems.Utilities;
using System;
using System.Collections.Generic;

using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.ExternalConnectionAddin.CustomSystems.Commands
{
    /// <summary>
    /// Used in system definitions to set up a generic transfer component
    /// </summary>
    [Command("CreateGenericTransferComponent")]
    public class CreateGenericTransferComponentCommand : ICommand
    {
        internal static string UpstreamTrackingTypeSuffix = "UpstreamTracker";

        /// <summary>
        /// Name of the new data container
        /// </summary>
        [Parameter]
        public String Name;

        /// <summary>
        /// Data reference (in another container) of a template object for initialization of the new container
        /// </summary>
        [Parameter(IsOptional = true)]
        public DataReference FromTemplate;

        /// <summary>
        /// Reference to the new data container
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        /// <summary>
        /// The usual way to invoke this command
        /// </summary>
        /// <param name="context">The protected context in which this command should be invoked</param>
        public void Execute(IFullContext context)
        {
            // A template is required even though the parameter is optional, because the output
            // types come only from it.
            if (FromTemplate == null)
            {
                throw new UserReadableFailureException("Can't create component without template information!");
            }

            // Create a new data container
            var createdData = new ExternalConnectionContainer("Melmedex.ExternalConnectionAddin.Addin:ExternalConnectionContainer");
            // The container is added to the project before the template is read, so a template
            // that fails to read still leaves this new container in the project.
            var containerReference = context.Project.AddContainer(createdData, Name, Utilities.Utilities.key);

            // Starts empty so that a template without "OutputTypes", or with a value of an
            // unexpected shape, produces a component with no transfer records, only the upstream
            // tracker and connection object.
            List<string> transferTypes = new List<string>();
            using (context.ContainerReadLock(FromTemplate.Container))
            {
                // Get the valid set of type properties from the input template
                ReadOnlyDictionary<string, object> outputTypeProperties = context.Project.GetProperty(FromTemplate, "OutputTypes") as ReadOnlyDictionary<string, object>;
                if (outputTypeProperties != null)
                {
                    // The property value is itself a dictionary whose "OutputTypes" entry holds
                    // the rows; the indexer throws if that key is absent, while a value of another
                    // type only leaves the list empty.
                    IEnumerable<IList<string>> typePropertyArray = outputTypeProperties["OutputTypes"] as IEnumerable<IList<string>>;
                    if (typePropertyArray != null)
                    {
                        ComponentOutputTypeCollection outputTypes = new ComponentOutputTypeCollection(typePropertyArray);

                        // Collect the transfer types
                        transferTypes = outputTypes.All();
                    }
                }
            }

            // Add the member transfer properties
            foreach (string transferType in transferTypes)
            {
                // Each transfer type name becomes the prefix of its own hidden entity spec, so one
                // record is created per type; two identical type names from the template would
                // produce two specs with the same prefix.
                var prefix = new string[] { transferType };
                var connectionActionStaticsEntitySpec = new DataEntitySpec(prefix);
                connectionActionStaticsEntitySpec.Exposure = ExposureLevel.Hidden;

                // Define the connection properties based on transfer type being used
                var propertyTypes = new Dictionary<string, string>();
                // Types listed in the shared map get their properties in the map's enumeration
                // order; all others get the single "TransferFile" member below.
                if (Utilities.Utilities.transferTypePropertyMap.ContainsKey(transferType))
                {
                    foreach (var entry in Utilities.Utilities.transferTypePropertyMap[transferType])
                    {
                        // Add throws on a duplicate key, so each map entry for a type must use
                        // distinct property names.
                        propertyTypes.Add(entry.Key, entry.Value);
                    }
                }
                else
                {
                    // All other transfer types use a single property for the data reference
                    propertyTypes.Add("TransferFile", "DataReference");
                }

                // Add the transfer type specific properties in the specified order
                foreach (var propertyType in propertyTypes)
                {
                    // The switch maps a type-name string from the property map to a member spec;
                    // unrecognized names fall through to the default and become a single
                    // DataReference member, so a misspelled type name yields a DataReference
                    // property rather than an error.
                    DataSpec t = null;
                    string typeName = propertyType.Value;
                    switch (typeName)
                    {
                        case "List[DataReference]":
                            t = new ListSpec<DataReference>();
                            break;
                        case "DataReferenceSet":
                            t = new DataReferenceSetSpec();
                            break;
                        case "Dictionary[string,DataReference]":
                            t = new DictionarySpec<string, DataReference>();
                            break;
                        case "Dictionary[string, List[string]]":
                            t = new DictionarySpec<string, List<string>>();
                            break;
                        case "string":
                            t = new StringSpec();
                            break;
                        case "List[Dictionary[string,string]]":
                            t = new ListSpec<Dictionary<string, string>>();
                            break;
                        case "DataReference":
                        default:
                            t = new DataReferenceSpec();
                            break;
                    }
                    // The container record stays hidden while its members are exposed normally, so
                    // the properties are reachable through the record without the record itself
                    // being listed.
                    t.Exposure = ExposureLevel.Normal;
                    connectionActionStaticsEntitySpec.AddMember(propertyType.Key, t);
                }

                // Add the guids location
                var guidsArray = new ListSpec<Guid>();
                guidsArray.Usage = SpecUsage.Settable;
                guidsArray.Exposure = ExposureLevel.Normal;
                connectionActionStaticsEntitySpec.AddMember("Guids", guidsArray);

                // Add the template output flag
                var templateOutput = new BooleanSpec();
                templateOutput.Usage = SpecUsage.Settable;
                templateOutput.Exposure = ExposureLevel.Normal;
                // New transfer records start marked as template output until a caller clears the
                // flag.
                templateOutput.Default = true;
                connectionActionStaticsEntitySpec.AddMember("IsTemplateOutput", templateOutput);

                // Add the acquire method
                connectionActionStaticsEntitySpec.AddMethod("AcquireDataConnection", typeof(AcquireGenericTransferDataConnectionCommand));

                // Add the receive method
                connectionActionStaticsEntitySpec.AddMethod("RetrieveData", typeof(RetrieveGenericTransferDataCommand));

                // Add the release method
                connectionActionStaticsEntitySpec.AddMethod("ReleaseDataConnection", typeof(ReleaseGenericTransferDataConnectionCommand));

                // Create the new object
                using (context.ContainerWriteLock(containerReference))
                {
                    // The constructor registers the object with the container; the write lock must
                    // be held during it.
                    new DynamicDataObject(connectionActionStaticsEntitySpec, createdData);
                }
            }

            // Define the run-time properties for sharing state between Upstream and this container and define objects with these properties
            {
                // The tracker record uses a fixed prefix, one per container, independent of the
                // transfer types.
                var prefix = new string[] { UpstreamTrackingTypeSuffix };
                var upstreamTrackerObjectSpec = new DataEntitySpec(prefix);
                upstreamTrackerObjectSpec.Exposure = ExposureLevel.Hidden;

                // set of all data objects upstream and connected either directly or indirectly to this.  Same type (but not this or connected).
                var upstreamDataObjects = new DictionarySpec<string, List<object>>();
                // Only this member is read-only; the upstream types and connections below are
                // settable so other components can update them at run time.
                upstreamDataObjects.Usage = SpecUsage.Read;
                upstreamDataObjects.Exposure = ExposureLevel.Normal;
                upstreamTrackerObjectSpec.AddMember("UpstreamData", upstreamDataObjects);

                // set of types upstream and connected either directly or indirectly to this - calculated by Upstream
                var upstreamTypes = new DictionarySpec<string, List<DataReference>>();
                upstreamTypes.Usage = SpecUsage.Settable;
                upstreamTypes.Exposure = ExposureLevel.Normal;
                upstreamTrackerObjectSpec.AddMember("UpstreamTypes", upstreamTypes);

                // map of upstream connections connected directly to this
                var upstreamConnections = new DictionarySpec<DataReference, Guid>();
                upstreamConnections.Usage = SpecUsage.Settable;
                upstreamConnections.Exposure = ExposureLevel.Normal;
                upstreamTrackerObjectSpec.AddMember("Connections", upstreamConnections);

                // Create the new object
                using (context.ContainerWriteLock(containerReference))
                {
                    new DynamicDataObject(upstreamTrackerObjectSpec, createdData);

                    // Additional required object
                    new ExternalConnectionDataObject(Constants.ExternalConnectionReferenceName, createdData);
                }

                // Set only after every record exists, so a caller receiving the reference sees a
                // fully populated container.
                CreatedContainer.SetIfNotNull(containerReference);
            }
        }
    }
}
