/*
 * Static helpers that link the project's parameter adapters to a meshing session reached through a
 * simulation connection. Containers whose type string contains the meshing addin id are scanned
 * for "ParameterAdapter" references, and adapters are matched by their "WorkbenchParameterId" or
 * "FrameworkParameterReference" property or filtered to input access. Pushing values goes through
 * the cell's "ParameterValueModified" flag, collects input adapters, starts the session, converts
 * double values to the session's units, sends them and then clears the modified flags. Other
 * helpers create and remove parameters through commands, map simulation access and type enums to
 * project enums, and set parameter visibility.
 */
namespace Melmedex.Meshing.Core
{
    using System;
    using System.Collections.Generic;
    using Melviren.Meshing.RemoteItf;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Units;
    using Melmedex.Meshing.Core.Commands;
    using static Melmedex.Meshing.Core.Commands.SimulationEventHandlers;
    using Melmedex.Meshing.Core.DataModel;
    using Melmedex.Meshing.Core.DataModel.Parameters;
    using Melmedex.Meshing.Core.DataModel.StringConstants;
    using Melmedex.Meshing.Core.Providers.Queries;
    using Melmedex.Meshing.Core.Queries;
    using Melmedex.ParameterManager;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Utilities;

    /// <summary>
    /// Holds no state; each call works only on the project data reached through the passed context.
    /// </summary>
    internal static class ParameterHelper
    {
        /// <summary>
        /// Looks for the adapter whose "WorkbenchParameterId" equals paramId, but only inside
        /// containers whose system's simulation connection has the same DataIdentifier as
        /// SimulationConnection. Containers are visited in the order GetContainers returns them,
        /// and the first match ends the search. The match is returned through TryBind as a
        /// DynamicParameterObject, and the method returns null when no container or adapter
        /// matches.
        /// </summary>
        public static DynamicParameterObject FindSimulationParameter(IFullContext context, string paramId, DataReference SimulationConnection)
        {
            DataSourceHelper DSHelper = new DataSourceHelper(context);

            foreach (DataContainerReference container in context.Project.GetContainers())
            {
                // Uses a substring test, so any container type that contains the addin id
                // qualifies, for example "Melmedex.Meshing.Core.Addin:SimulationModel".
                if (context.Project.GetContainerType(container).Contains("Melmedex.Meshing.Core.Addin"))
                {
                    DataReference systemRef = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, container);

                    if (systemRef != null)
                    {
                        DataReference connRefInContainer = Addin.GetSimulationConnectionReference(context, systemRef, container);

                        // Containers with no connection, or with a connection whose identifier
                        // differs, are skipped even if they hold an adapter with the requested id.
                        if (connRefInContainer != null && connRefInContainer.DataIdentifier == SimulationConnection.DataIdentifier)
                        {
                            var parameterAdapters = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ParameterAdapter");

                            if (parameterAdapters != null && !parameterAdapters.IsEmpty())
                            {
                                foreach (DataReference paramRef in parameterAdapters)
                                {
                                    string thisId = DataModelHelper.GetProperty<string>(context, paramRef, "WorkbenchParameterId");

                                    // The comparison is an exact, case-sensitive string match on
                                    // the adapter's id.
                                    if (thisId.Equals(paramId))
                                    {
                                        return DataModelHelper.TryBind<DynamicParameterObject>(context, paramRef);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Searches all Mechanical Model Containers present in the Project and checks
        /// if the Parameter Analog of an input parameter is present in any. 
        /// Return null if not present in any of the Mechanical Model Components
        /// </summary>
        public static DataReference FindSimulationParameter(IFullContext context, DataReference frameworkParameterRef)
        {
            // Unlike the overload above, this one applies no connection filter: every addin
            // container is scanned, and the adapter's own DataReference is returned instead of a
            // bound object.
            foreach (DataContainerReference container in context.Project.GetContainers())
            {
                if (context.Project.GetContainerType(container).Contains("Melmedex.Meshing.Core.Addin"))
                {
                    var parameterAdapters = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ParameterAdapter");

                    if (parameterAdapters != null && !parameterAdapters.IsEmpty())
                    {
                        foreach (DataReference paramRef in parameterAdapters)
                        {
                            DataReference thisParamRef = DataModelHelper.GetProperty<DataReference>(context, paramRef, "FrameworkParameterReference");

                            // The first adapter whose stored "FrameworkParameterReference"
                            // compares equal under == wins, so an equal adapter in a later
                            // container is never reached.
                            if (frameworkParameterRef == thisParamRef)
                            {
                                return paramRef;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves the connection object and asks its meshing API to extract parameters for
        /// modelId; nothing is returned and no project property is written here.
        /// </summary>
        public static void ExtractSimulationParameters(int modelId, IFullContext context, DataReference connectionRef)
        {
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            connectionObject.MeshingApplicationApi.ExtractParameters(modelId);
        }

        /// <summary>
        /// Implementation of Command DesignModeler.PublishParameters.
        /// </summary>
        public static void PublishDMParameters(IFullContext context, DataReference geomRef)
        {
            // Only the container of the geometry reference is passed to the command, under the
            // "Container" key.
            ArgumentDictionary publishArgs = new ArgumentDictionary() { { "Container", geomRef.Container} };

            // Waits on the async result, so the caller is blocked until the publish command has
            // finished.
            CommandAsyncResult b = context.InvokeAsync("DesignModeler.PublishParameters", publishArgs);
            b.Wait();
        }

        /// <summary>
        /// Method to Push only changed parameters from WB2 to Mechanical
        /// </summary>
        /// <returns> True for success, false in case of all failures or input parameters not changed.</returns>
        public static bool PushChangedParameterValuesToMechanical(IFullContext context, DataContainerReference Container, bool bIsBatchMode)
        {
            // Stays false when no value was modified, when the container has no input adapters, or
            // when sending fails.
            bool bRetVal = false;

            // AnyParameterValueModifiedInContainer returns true only for a SimulationModel
            // container whose cell flag is set, so any other container type skips all of the work
            // below.
            if (AnyParameterValueModifiedInContainer(context, Container))
            {
                List<DataReference> parameters = GetParameters(context, Container);

                if (parameters.Count != 0)
                {
                    bRetVal = SendParameterValuesToMechanical(context, Container, bIsBatchMode, parameters);

                    // The check at the top lets through only SimulationModel containers, so this
                    // condition comes down to !bRetVal: the cell flag is cleared after a failed
                    // send, and this method leaves it as it is after a successful one.
                    if (context.Project.GetContainerType(Container) != "Melmedex.Meshing.Core.Addin:SimulationModel" || !bRetVal)
                    {
                        SetNoParameterValuesModifiedInContainer(context, Container);
                    }
                }
                // Component might be in Update Required state, In this case the input parameters might be in a Disabled state.
                //  or we simply don't have any input parameters. Eitherway, just Set ParameterValueModified to be false.
                else if (parameters.Count == 0 && context.Project.GetContainerType(Container) != "Melmedex.Meshing.Core.Addin:SimulationModel")
                {
                    SetNoParameterValuesModifiedInContainer(context, Container);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns the container's adapters whose "Access" property is eSimulationParameterInput,
        /// in the order the schematic query yields them. Output adapters are left out, and the list
        /// is empty, never null, when there are no inputs.
        /// </summary>
        public static List<DataReference> GetParameters(IFullContext context, DataContainerReference container)
        {
            List<DataReference> parameters = new List<DataReference>();

            var parameterAdapters = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ParameterAdapter");

            foreach (DataReference paramRef in parameterAdapters)
            {
                ParameterAccess access = DataModelHelper.GetProperty<ParameterAccess>(context, paramRef, "Access");

                if (access == ParameterAccess.eSimulationParameterInput)
                {
                    parameters.Add(paramRef);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Gets all the ids from a workbench container
        /// </summary>
        public static List<string> GetParameterIds(IFullContext context, DataContainerReference container)
        {
            // Applies the same input-only filter as GetParameters to the same adapter query, but
            // collects each adapter's "WorkbenchParameterId" string instead of its reference.
            List<string> parameterIds = new List<string>();

            var parameterAdapters = ProjectSchematicHelper.GetDataReferencesByType(context, container, "ParameterAdapter");

            foreach (DataReference paramRef in parameterAdapters)
            {
                ParameterAccess access = DataModelHelper.GetProperty<ParameterAccess>(context, paramRef, "Access");

                if (access == ParameterAccess.eSimulationParameterInput)
                {
                    string id = DataModelHelper.GetProperty<string>(context, paramRef, "WorkbenchParameterId");
                    parameterIds.Add(id);
                }
            }
            return parameterIds;
        }

        /// <summary>
        /// Finds the "Melmedex.DesignModeler.Core.Addin:Geometry" source container that feeds the
        /// model's container and passes it to the overload below. A null modelReference does
        /// nothing. The helper is built from CurrentContext.AsCommandContext, not from the query
        /// context that was passed in.
        /// </summary>
        public static void SetParameterVisibilityInMeshing(IQueryContext context, SimulationConnection connectionObject, DataReference modelReference)
        {
            if (modelReference != null)
            {
                DataSourceHelper dsHelper = new DataSourceHelper(CurrentContext.AsCommandContext);
                var geomContainer = dsHelper.GetSourceContainer(modelReference.Container, "Melmedex.DesignModeler.Core.Addin:Geometry");
                SetParameterVisibilityInMeshing(context, connectionObject, geomContainer);
            }
        }

        /// <summary>
        /// A null geometry container leaves the session's visibility as it was. Otherwise
        /// DisplayParametersProvider makes the decision and the resulting boolean is sent through
        /// the meshing API.
        /// </summary>
        public static void SetParameterVisibilityInMeshing(IQueryContext context, SimulationConnection connectionObject, DataContainerReference geomContainer)
        {
            if (geomContainer != null)
            {
                bool shouldShowParameters = new DisplayParametersProvider().ShouldDisplayParameters(context, geomContainer);

                connectionObject.MeshingApplicationApi.SetParameterVisibility(shouldShowParameters);
            }
        }

        /// <summary>
        /// Method to Send Parameter Values from WB2 to Mechanical for the given input parameters
        /// </summary>
        /// <returns>True if all the parameters were sent successfully, false if any/all parameters failed to send.</returns>
        private static bool SendParameterValuesToMechanical(IFullContext context, DataContainerReference Container, bool bIsBatchMode, List<DataReference> parameters)
        {
            DataSourceHelper DSHelper = new DataSourceHelper(context);
            // The connection and the model are looked up as entities of the same container by type
            // name, and the model's "ModelId" identifies the model in every API call below.
            DataReference connectionRef = DSHelper.GetEntity(Container, "SimulationConnection");
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);

            // Mechanical need not be launched again if it is already running.
            ExternalProcessHandlers.StartAndInitializeSimulation(context, Container, bIsBatchMode, true);

            // Ids are added in the order of parameters, so index i in the id list, the unit list
            // and the value list all refer to parameters[i].
            List<string> transferParameterNames = new List<string>();
            DataReference modelRef = DSHelper.GetEntity(Container, "MechanicalModel");
            int modelId = DataModelHelper.GetProperty<int>(context, modelRef, "ModelId");

            foreach (DataReference paramRef in parameters)
            {
                transferParameterNames.Add(DataModelHelper.GetProperty<string>(context, paramRef, "WorkbenchParameterId"));
            }

            // The session returns units matched by position to the ids. A null list throws before
            // any value is converted or sent, which leaves every modified flag untouched.
            List<string> mechanicalUnits = connectionObject.MeshingApplicationApi.GetParameterUnits(modelId, transferParameterNames);

            if (mechanicalUnits == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to obtain units for parameters."));
            }
            List<object> parameterValues = new List<object>();

            for (int i = 0; i < parameters.Count; i++)
            {
                object convertedValue;

                // Only double parameters are read as a Quantity and converted into the unit the
                // session reported for that position. Bool, integer and string values are passed
                // on as raw objects.
                if ((ParameterType)DataModelHelper.GetProperty<ParameterType>(context, parameters[i], "Type") == ParameterType.eSimulationParameterDouble)
                {
                    Quantity quantityVal = (Melmedex.Core.Units.Quantity)DataModelHelper.GetProperty<Quantity>(context, parameters[i], "Value");
                    convertedValue = quantityVal.GetConvertedValue(mechanicalUnits[i]);
                }
                else
                {
                    convertedValue = DataModelHelper.GetProperty<object>(context, parameters[i], "Value");
                }
                parameterValues.Add(convertedValue);
            }

            bool retVal = false;

            // The ChangeParameterValues call runs inside a ParameterValueChangeHelper scope on the
            // model reference, and the scope is disposed as soon as the call returns.
            using (new ParameterValueChangeHelper(context, modelRef))
            {
                retVal = connectionObject.MeshingApplicationApi.ChangeParameterValues(modelId, transferParameterNames, parameterValues);
            }

            // Each parameter's own modified flag is cleared whatever retVal is, so a failed send
            // still marks every sent parameter as unmodified. The cell-level flag is handled by
            // the caller.
            foreach (var paramRef in parameters)
            {
                DataModelHelper.SetProperty<bool>(context, paramRef, "IsParameterValueModified", false);
            }

            return retVal;
        }

        /// <summary>
        /// Method to check if any one of the input parameter's has been changed in the given container
        /// </summary>
        /// <returns>True if at least one parameter has been modified. Returns false in case of no parameter modification</returns>
        public static bool AnyParameterValueModifiedInContainer(IFullContext context, DataContainerReference Container)
        {
            DataReference cellRef = null;
            var containerType = context.Project.GetContainerType(Container);

            if (containerType == "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                // Only SimulationModel containers are looked up; for any other type cellRef stays
                // null and the method returns false without reading a property.
                cellRef = ProjectHierarchyHelpers.GetCellReference(context, Container, null);
            }
            // The && short-circuits, so the property is read only when a cell reference was found.
            return cellRef != null && DataModelHelper.GetProperty<bool>(context, cellRef, "ParameterValueModified");
        }

        /// <summary>
        /// Mirrors the check above: it clears "ParameterValueModified" on the cell of a
        /// SimulationModel container and does nothing for other types or when no cell is found.
        /// </summary>
        public static void SetNoParameterValuesModifiedInContainer(IFullContext context, DataContainerReference Container)
        {
            DataReference cellRef = null;
            var containerType = context.Project.GetContainerType(Container);

            if (containerType == "Melmedex.Meshing.Core.Addin:SimulationModel")
            {
                cellRef = ProjectHierarchyHelpers.GetCellReference(context, Container, null);
            }
            if (cellRef != null)
            {
                DataModelHelper.SetProperty<bool>(context, cellRef, "ParameterValueModified", false);
            }
        }

        public static void RemoveParametersForContainer(IFullContext context, DataContainerReference Container, DataReference connectionRef)
        {
            // Continues only when the container object fetched with szMagicKey exists and is a
            // DataObjectContainer; otherwise nothing is removed.
            IDataContainer container = context.Project.GetContainerObject(Container, MeshingStringConstants.szMagicKey);
            if (container != null)
            {
                DataObjectContainer dataObjContainer = container as DataObjectContainer;
                if (dataObjContainer != null)
                {
                    var parameterReferences = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ParameterAdapter");

                    // Remove the corresponding parameter
                    foreach (DataReference paramRef in parameterReferences)
                    {
                        // One RemoveParameter command is run and waited on for each adapter, keyed
                        // by the adapter's "WorkbenchParameterId" together with the given
                        // connection and container.
                        Melmedex.Meshing.Core.Commands.RemoveParameter.InvokeAndWait(context, DataModelHelper.GetProperty<string>(context, paramRef, "WorkbenchParameterId"), connectionRef, Container);
                    }
                }
            }
        }

        /// <summary>
        /// Checks and fills in the arguments before invoking the create command. An empty Name or
        /// id throws InvalidOperationException. A null Value becomes 0 and an empty QuantityName
        /// becomes String.Empty, and these defaults are written back into the caller's args object.
        /// </summary>
        public static void DoCreateParameter(IFullContext context, DataReference connectionRef, CreateParameterArgs createParamArgs)
        {
            if (String.IsNullOrEmpty(createParamArgs.Name))
            {
                throw new System.InvalidOperationException(Message.Format("Cannot create parameter in Meshing Addin, name of the parameter is null or empty."));
            }
            if (String.IsNullOrEmpty(createParamArgs.id))
            {
                throw new System.InvalidOperationException(Message.Format("Cannot create parameter in Meshing Addin, id of the parameter is null or empty."));
            }
            if (createParamArgs.Value == null)
            {
                createParamArgs.Value = 0;
            }
            if (String.IsNullOrEmpty(createParamArgs.QuantityName))
            {
                createParamArgs.QuantityName = String.Empty;
            }
            Output<DataReference> parameterReference = new Output<DataReference>();

            // Access and type are converted while the call's arguments are evaluated, so an
            // unsupported enum value throws before the create command runs.
            Commands.CreateParameterInvoker.InvokeAndWait(context, createParamArgs.Name, createParamArgs.id, createParamArgs.folderDSId, ConvertSimulationParameterAccessToParameterAccess(createParamArgs.access),
                                                                    ConvertSimulationTypeAccessToParameterType(createParamArgs.type), createParamArgs.Value, createParamArgs.Unit, parameterReference,
                                                                    connectionRef, createParamArgs.QuantityName, createParamArgs.UnitSystemName, createParamArgs.ExpressionID, createParamArgs.Expression);
        }

        /// <summary>
        /// Maps Input and Output one to one; any other value throws InvalidOperationException
        /// naming that value.
        /// </summary>
        internal static ParameterAccess ConvertSimulationParameterAccessToParameterAccess(SimulationParameterAccess parameterAccess)
        {
            if (parameterAccess == SimulationParameterAccess.Input)
            {
                return ParameterAccess.eSimulationParameterInput;
            }
            else if (parameterAccess == SimulationParameterAccess.Output)
            {
                return ParameterAccess.eSimulationParameterOutput;
            }
            else
            {
                throw new InvalidOperationException(String.Format("Invalid SimulationParameterAccess type {0}.  You probably need to add a corresponding type to the ParameterAccess enum.", parameterAccess));
            }
        }

        /// <summary>
        /// Maps Boolean, Double, Integer and String to the matching eSimulationParameter values;
        /// any other value throws.
        /// </summary>
        internal static ParameterType ConvertSimulationTypeAccessToParameterType(SimulationParameterType parameterType)
        {
            if (parameterType == SimulationParameterType.Boolean)
            {
                return ParameterType.eSimulationParameterBool;
            }
            else if (parameterType == SimulationParameterType.Double)
            {
                return ParameterType.eSimulationParameterDouble;
            }
            else if (parameterType == SimulationParameterType.Integer)
            {
                return ParameterType.eSimulationParameterInteger;
            }
            else if (parameterType == SimulationParameterType.String)
            {
                return ParameterType.eSimulationParameterString;
            }
            else
            {
                throw new InvalidOperationException(String.Format("Invalid SimulationParameterType type {0}.  You probably need to add a corresponding type to the ParameterType enum.", parameterType));
            }
        }

        /// <summary>
        /// For each parameterized block returned for the container, fetches that block's
        /// entity-to-properties collection and appends the property names listed under a key equal
        /// to dataReference. Lists from several blocks are concatenated without removing
        /// duplicates, and the result is empty when no key matches.
        /// </summary>
        internal static List<string> FindPropertyParameters(IFullContext context, DataContainerReference container, DataReference dataReference)
        {
            List<string> propertyParameters = new List<string>();

            // Get the list of properties of all the dataReferences in this container that contain parameterized entities.
            DataReferenceSet dataReferences = GetAllParametersForContainerQuery.InvokeAndWait(context, container);

            foreach (DataReference dataReferenceBlock in dataReferences)
            {
                ParameterizedEntityPropertiesCollection pepCollection = GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, dataReferenceBlock, container);

                foreach (var pepListforEachEntry in pepCollection)
                {
                    if (pepListforEachEntry.Key.Equals(dataReference))
                    {
                        propertyParameters.AddRange(pepListforEachEntry.Value);
                    }
                }
            }
            return propertyParameters;
        }
    }
}
