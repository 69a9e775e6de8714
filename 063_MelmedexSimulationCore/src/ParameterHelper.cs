/*
 * Finds simulation parameter adapters in the project and moves modified input parameter values
 * into Mechanical through each connection's MechanicalApplicationApi. A push runs in this order:
 * AnyParameterValueModifiedInContainer gates the work, GetParameters picks the input adapters, and
 * SendParameterValuesToMechanical starts the simulation, fetches units, converts values, clears
 * remote job data and scratch directories, sends the values and resets the dirty flags. The file
 * also creates, moves and removes parameters through synchronous commands, and finds the container
 * that owns a simulation object id. It maps the simulation access and type enums onto the
 * parameter manager's enums.
 */
namespace Melmedex.Simulation.Core
{
    using System;
    using Melmedex.Addins;
    using Melmedex.Utilities.Collections;
    using System.Collections.Generic;
    using System.Collections;
    using Melmedex.Core;
    using Melmedex.Core.Units;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Simulation.Core.DataModel.Parameters;
    using Melmedex.Simulation.Core.DataModel.StringConstants;
    using Melmedex.Simulation.Core.Providers.Queries;
    using System.IO;
    using Dir = System.IO.Directory;
    using StaticHelpers = Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Utilities;
    using Melmedex.Core.ProjectSchematic;
    using Melviren.Simulation.RemoteItf;
    using Melmedex.Simulation.Core.Commands;
    using static Melmedex.Simulation.Core.Commands.SimulationEventHandlers;
    using Melmedex.SolverManager;
    using Melmedex.ParameterManager;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Simulation.Core.DataModel;

    /// <summary>
    /// Holds no fields; every member reads project state fresh, through the context it is given or
    /// through CurrentContext.
    /// </summary>
    internal static class ParameterHelper
    {
        /// <summary>
        /// Returns the bound parameter object whose adapter carries paramId, searching only
        /// containers served by the given connection. Candidate containers are those whose type
        /// string contains the add-in name and whose connection reference has the same
        /// DataIdentifier as SimulationConnection. Returns null when no adapter matches.
        /// </summary>
        public static DynamicParameterObject FindSimulationParameter(IFullContext context, string paramId, DataReference SimulationConnection)
        {
            DataSourceHelper helper = new DataSourceHelper(context);

            // iterate over all systems looking for Simulation model systems.  then look within the simulation
            // model systems for the parameter that we are looking for.
            foreach (DataContainerReference system in context.Project.GetContainers())
            {
                string systemType = context.Project.GetContainerType(system);
                // Contains is a substring test, so any container type string that includes the
                // add-in name qualifies.
                if (systemType.Contains(Addin.AddinName))
                {
                    // compare the mechanical systems connection object with our connection object
                    DataReference geometrySystemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainer(context, system);
                    // A container with no system reference cannot be matched to a connection, so
                    // it is skipped rather than treated as an error.
                    if (null == geometrySystemReference)
                    {
                        continue;
                    }

                    // Connections are matched by DataIdentifier rather than by reference identity,
                    // so two references to the same connection object still match.
                    DataReference thisSimulationSystemMechanicalConnection = Addin.GetSimulationConnectionReference(context, geometrySystemReference, system);
                    if (null == thisSimulationSystemMechanicalConnection ||
                        thisSimulationSystemMechanicalConnection.DataIdentifier != SimulationConnection.DataIdentifier)
                    {
                        // this mechanical model doesnt correspond to our model.  go to the next model.
                        continue;
                    }

                    IEnumerable<DataReference> frameworkParameterReferences = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, system, ParameterAdapterDataSource.EntityName);
                    if (frameworkParameterReferences != null && !frameworkParameterReferences.IsEmpty())
                    {
                        foreach (DataReference frameworkParameterReference in frameworkParameterReferences)
                        {
                            string currentId = StaticHelpers.DataModelHelper.GetProperty<string>(context, frameworkParameterReference, ParameterAdapterDataSource.Props.STR_WB_PARAMETER_ID);
                            // Case-sensitive ordinal comparison; the first matching adapter is
                            // returned, and containers that come later in GetContainers are never
                            // examined.
                            if (currentId.Equals(paramId))
                            {
                                // found it!  now 'bind' and get the object that is associated with the framework parameter reference.
                                DynamicParameterObject param = StaticHelpers.DataModelHelper.TryBind<DynamicParameterObject>(context, frameworkParameterReference);
                                return param;
                            }
                        }
                    }
                }
            }

            // didnt find it!
            return null;
        }

        /// <summary>
        /// Returns the adapter reference itself, not a bound object, whose
        /// FRAMEWORK_PARAMETER_REFERENCE equals the given reference. Unlike the id-based overload,
        /// there is no connection filter, so every add-in container in the project is searched.
        /// Returns null when nothing matches.
        /// </summary>
        public static DataReference FindSimulationParameter(IFullContext context, DataReference frameworkParameterRef)
        {
            // iterate over all systems looking for Simulation model systems.  then look within the simulation
            // model systems for the corresponding parameter using the framework parameter reference passed in
            foreach (DataContainerReference system in context.Project.GetContainers())
            {
                string systemType = context.Project.GetContainerType(system);
                if (systemType.Contains(Addin.AddinName))
                {
                    IEnumerable<DataReference> frameworkParameterReferences = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, system, ParameterAdapterDataSource.EntityName);
                    if (frameworkParameterReferences != null && !frameworkParameterReferences.IsEmpty())
                    {
                        foreach (DataReference frameworkParameterReference in frameworkParameterReferences)
                        {
                            DataReference simReference = StaticHelpers.DataModelHelper.GetProperty<DataReference>(context, frameworkParameterReference, ParameterAdapterDataSource.Props.FRAMEWORK_PARAMETER_REFERENCE);
                            // The first adapter whose stored framework reference compares equal
                            // ends the search.
                            if (frameworkParameterRef == simReference)
                            {
                                return frameworkParameterReference;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Resolves the live connection object from its reference and asks Mechanical to extract
        /// the parameters of the model with this id; nothing is returned to the caller.
        /// </summary>
        public static void ExtractSimulationParameters(int modelId, IFullContext context, DataReference connectionRef)
        {
            SimulationConnection connection = Addin.GetSimulationConnectionObject(context, connectionRef);
            connection.MechanicalApplicationApi.ExtractParameters(modelId);
        }

        /// <summary>
        /// Publishes parameters through the command named here, passing only the container of
        /// geomRef under the "Container" key.
        /// </summary>
        public static void PublishDMParameters(IFullContext context, DataReference geomRef)
        {
            ArgumentDictionary args = new ArgumentDictionary();
            args.Add("Container", geomRef.Container);
            CommandAsyncResult result = context.InvokeAsync("DesignModeler.PublishParameters", args);
            // Blocking on the async result makes the call synchronous, so callers see the
            // published parameters once it returns.
            result.Wait();
        }

        /// <summary>
        /// Sends modified input parameter values of Container to Mechanical and returns the result
        /// of that send. It returns false when the container has no modified flag set or has no
        /// input parameters, so false does not by itself mean a send failed.
        /// </summary>
        public static bool PushChangedParameterValuesToMechanical(IFullContext context, DataContainerReference Container, bool bIsBatchMode)
        {
            bool noErrors = false;
            // The container-level flag is checked first, so an unchanged container never starts or
            // talks to Mechanical.
            if (ParameterHelper.AnyParameterValueModifiedInContainer(context, Container))
            {
                List<DataReference> parameters = ParameterHelper.GetParameters(context, Container);

                if (parameters.Count > 0)
                {
                    noErrors = SendParameterValuesToMechanical(context, Container, bIsBatchMode, parameters);
                    // Trace: in a model container whose send succeeds, the flag stays set; in a
                    // model container whose send fails, or in any setup or results container, the
                    // flag is cleared.
                    if (context.Project.GetContainerType(Container) != SimulationModelDefinition.Type || noErrors == false)
                    {
                        // Do not reset the parameter state if we are in the model. Otherwise the model's parameter state is lost on refresh
                        SetNoParameterValuesModifiedInContainer(context, Container);
                    }
                }
                else if (parameters.Count == 0 &&
                    context.Project.GetContainerType(Container) != SimulationModelDefinition.Type)
                {
                    SetNoParameterValuesModifiedInContainer(context, Container);
                }
            }
            return noErrors;
        }

        /// <summary>
        /// Returns the adapters in this container whose access is input, in enumeration order;
        /// output parameters are left out because only inputs are written to Mechanical.
        /// SendParameterValuesToMechanical relies on this order, since the units it receives are
        /// matched to these adapters by index.
        /// </summary>
        public static List<DataReference> GetParameters(IFullContext context, DataContainerReference container)
        {
            List<DataReference> parameters = new List<DataReference>();

            IEnumerable<DataReference> paramDataReferenceAdapters = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, ParameterAdapterDataSource.EntityName);
            foreach (DataReference paramDataReferenceAdapter in paramDataReferenceAdapters)
            {
                ParameterAccess access = StaticHelpers.DataModelHelper.GetProperty<ParameterAccess>(context, paramDataReferenceAdapter, ParameterAdapterDataSource.Props.ACCESS);
                if (access == ParameterAccess.eSimulationParameterInput)
                {
                    parameters.Add(paramDataReferenceAdapter);
                }
            }

            return parameters;
        }

        /// <summary>
        /// Same input-only filter as GetParameters, but returns the STR_WB_PARAMETER_ID of each
        /// adapter, in the same order.
        /// </summary>
        public static List<string> GetParameterIds(IFullContext context, DataContainerReference container)
        {
            List<string> ids = new List<string>();

            IEnumerable<DataReference> paramDataReferenceAdapters = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, container, ParameterAdapterDataSource.EntityName);
            foreach (DataReference paramDataReferenceAdapter in paramDataReferenceAdapters)
            {
                ParameterAccess access = StaticHelpers.DataModelHelper.GetProperty<ParameterAccess>(context, paramDataReferenceAdapter, ParameterAdapterDataSource.Props.ACCESS);
                if (access == ParameterAccess.eSimulationParameterInput)
                {
                    string id = StaticHelpers.DataModelHelper.GetProperty<string>(context, paramDataReferenceAdapter, ParameterAdapterDataSource.Props.STR_WB_PARAMETER_ID);
                    ids.Add(id);
                }
            }

            return ids;
        }

        /// <summary>
        /// Clears remote job information for every setup affected by a change to container. A model
        /// container collects each setup whose source model container is this one. A setup
        /// container collects only itself. Any other type collects nothing, though the connection
        /// is still looked up. Each collected setup is then cleared in Mechanical by its PropEnvId.
        /// </summary>
        public static void ClearRemoteJobInformationIfNecessary(IFullContext context, DataContainerReference container)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            List<DataReference> setupDataReferences = new List<DataReference>();
            if (context.Project.GetContainerType(container) == SimulationModelDefinition.Type)
            {
                IEnumerable<DataContainerReference> setupContainers = context.Project.GetContainersByType(SimulationSetupDefinition.Type);
                foreach (var setupContainer in setupContainers)
                {
                    // Every setup in the project is scanned, and only setups fed by this model are
                    // kept.
                    var sourceContainer = helper.GetSourceContainer(setupContainer, SimulationModelDefinition.Type, false);
                    if (sourceContainer == container)
                    {
                        DataReference setupDataReference = ProjectHierarchyHelpers.GetSetupObjectDataReference(context, setupContainer);
                        // A setup without a setup object reference is skipped, so it gets no clear
                        // call.
                        if (setupDataReference != null)
                        {
                            setupDataReferences.Add(setupDataReference);
                        }
                    }
                }
            }
            else if (context.Project.GetContainerType(container) == SimulationSetupDefinition.Type)
            {
                DataReference setupDataReference = ProjectHierarchyHelpers.GetSetupObjectDataReference(context, container);
                if (setupDataReference != null)
                {
                    setupDataReferences.Add(setupDataReference);
                }
            }

            // The connection entity is read from the container passed in, not from each setup.
            DataReference connectionRef = helper.GetEntity(container, SimulationConnectionDataSource.EntityName);
            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);
            foreach (DataReference setupDataReference in setupDataReferences)
            {
                // PropEnvId is the integer id that Mechanical uses to address the setup's
                // environment.
                int setupId = StaticHelpers.DataModelHelper.GetProperty<int>(context, setupDataReference, EnvironmentBaseObject.PropEnvId);
                connectionObject.MechanicalApplicationApi.ClearRemoteJobInformation(setupId);
            }
        }

        /// <summary>
        /// Performs the actual push for the given input adapters and returns what
        /// ChangeParameterValues reports. The numbered steps are order-dependent: remote and
        /// scratch data must be cleared before values change, and the dirty flags are reset last.
        /// </summary>
        private static bool SendParameterValuesToMechanical(IFullContext context, DataContainerReference Container, bool bIsBatchMode, List<DataReference> parameters)
        {
            DataSourceHelper helper = new DataSourceHelper(context);
            DataReference connectionRef = helper.GetEntity(Container, SimulationConnectionDataSource.EntityName);

            SimulationConnection connectionObject = Addin.GetSimulationConnectionObject(context, connectionRef);

            // Mechanical must be running and initialized before units can be queried or values
            // changed; the boolean flags are passed through exactly as shown.
            ExternalProcessHandlers.StartAndInitializeSimulation(context, Container, bIsBatchMode, true, false, false, false);

            List<string> parameterIds = new List<string>();
            // The model entity is looked up by the literal entity name "MechanicalModel"; its
            // ModelId addresses every API call below.
            DataReference modelReference = helper.GetEntity(Container, "MechanicalModel");
            int modelId = StaticHelpers.DataModelHelper.GetProperty<int>(context, modelReference, SimulationModelDefinition.Props.ModelId);
            foreach (DataReference parameter in parameters)
            {
                parameterIds.Add(StaticHelpers.DataModelHelper.GetProperty<string>(context, parameter, ParameterAdapterDataSource.Props.STR_WB_PARAMETER_ID));
            }

            // The returned list is read by position: units[i] belongs to parameterIds[i] and
            // therefore to parameters[i].
            List<string> units = connectionObject.MechanicalApplicationApi.GetParameterUnits(modelId, parameterIds);
            if (null == units)
            {
                // Without units, double values cannot be converted, so the push stops with an
                // exception before anything is cleared or sent.
                throw new InvalidOperationException(Message.Format("Unable to obtain units for parameters."));
            }

            List<object> values = new List<object>();
            for (int i = 0; i < parameters.Count; i++)
            {

                // Trace with parameters [P0 double, P1 bool]: values[0] is P0's Quantity converted
                // into units[0], and values[1] is P1's stored value passed through unchanged. The
                // values list therefore lines up with parameterIds by index.
                if (StaticHelpers.DataModelHelper.GetProperty<ParameterType>(context, parameters[i], ParameterAdapterDataSource.Props.Type) == ParameterType.eSimulationParameterDouble)
                {
                    Quantity val = StaticHelpers.DataModelHelper.GetProperty<Quantity>(context, parameters[i], ParameterAdapterDataSource.Props.VALUE);
                    values.Add(val.GetConvertedValue(units[i]));
                }
                else
                {
                    values.Add(StaticHelpers.DataModelHelper.GetProperty<object>(context, parameters[i], ParameterAdapterDataSource.Props.VALUE));
                }
            }

            //// If we are pushing parameter values to the model from a setup, we must clear the remote job information currently setup
            // for the model since we are making a change that will require a reupload and force the user to resolve.
            //// If we are pushing parameter values to the model from the model, it will be up to the model to determine whether it needs
            // to clear the remote job information for all setups. 
            //// This must occur prior to sending the parameter values to Mechanical or else we are very likely to fail in deletion of the remote uploaded data.
            var containersInvolved = new Set<DataContainerReference>();
            // The set collapses duplicates, so a container holding several of the parameters is
            // cleared once.
            foreach (var parameter in parameters)
            {
                containersInvolved.Add(parameter.Container);
            }
            // Remote job information is cleared for the calling Container, while scratch
            // directories are cleared for every container that owns one of the parameters.
            ClearRemoteJobInformationIfNecessary(context, Container);
            ClearProjectScratchDirectoryForAllAnalyses(context, containersInvolved, connectionObject);


            bool noErrors = false;
            // The helper object lives exactly around the value change and is disposed when the
            // using block exits, even if ChangeParameterValues throws.
            using (new ParameterValueChangeHelper(context, modelReference, containersInvolved))
            {
                noErrors = connectionObject.MechanicalApplicationApi.ChangeParameterValues(modelId, parameterIds, values);
            }

            // reset dirty flags
            foreach (DataReference parameter in parameters)
            {
                // Each adapter's own flag, "IsParameterValueModified", is reset whatever
                // ChangeParameterValues returned. It is separate from the container cell's
                // "ParameterValueModified" flag handled by the caller.
                StaticHelpers.DataModelHelper.SetProperty<bool>(context, parameter, "IsParameterValueModified", false);
            }
            return noErrors;
        }



        /// <summary>
        /// Resolves the geometry container that feeds the model's container and delegates to the
        /// container overload. The lookup uses CurrentContext.AsCommandContext rather than the
        /// context parameter, and a null model reference does nothing.
        /// </summary>
        public static void SetParameterVisibilityInMechanical(IQueryContext context, SimulationConnection connectionObject, DataReference modelReference)
        {
            if (null != modelReference)
            {
                DataContainerReference geometryReference = new DataSourceHelper(CurrentContext.AsCommandContext).GetSourceContainer(modelReference.Container, "Melmedex.DesignModeler.Core.Addin:Geometry", false);
                SetParameterVisibilityInMechanical(context, connectionObject, geometryReference);
            }
        }

        /// <summary>
        /// Asks DisplayParametersProvider whether parameters should show for this geometry and
        /// passes the answer to Mechanical; a null geometry container leaves visibility unchanged.
        /// </summary>
        public static void SetParameterVisibilityInMechanical(IQueryContext context, SimulationConnection connectionObject, DataContainerReference geomContainer)
        {
            if (geomContainer != null)
            {
                bool displayParameters = new DisplayParametersProvider().ShouldDisplayParameters(context, geomContainer);
                connectionObject.MechanicalApplicationApi.SetParameterVisibility(displayParameters);
            }
        }


        /// <summary>
        /// Reads the cell-level "ParameterValueModified" flag. It returns false for any container
        /// type other than model, setup or results, and false when no cell reference is found.
        /// </summary>
        public static bool AnyParameterValueModifiedInContainer(IFullContext context, DataContainerReference Container)
        {
            DataReference reference = null;
            string type = context.Project.GetContainerType(Container);
            if (type == SimulationModelDefinition.Type || type == SimulationSetupDefinition.Type || type == SimulationResultsDefinition.Type)
            {
                reference = ProjectHierarchyHelpers.GetCellReference(context, Container);
            }

            return null != reference && StaticHelpers.DataModelHelper.GetProperty<bool>(context, reference, "ParameterValueModified");
        }

        /// <summary>
        /// Counterpart of AnyParameterValueModifiedInContainer: it clears the same cell flag and
        /// does nothing for other container types or when no cell reference exists.
        /// </summary>
        public static void SetNoParameterValuesModifiedInContainer(IFullContext context, DataContainerReference Container)
        {
            DataReference reference = null;
            string type = context.Project.GetContainerType(Container);
            if (type == SimulationModelDefinition.Type || type == SimulationSetupDefinition.Type || type == SimulationResultsDefinition.Type)
            {
                reference = ProjectHierarchyHelpers.GetCellReference(context, Container);
            }

            if (reference != null)
            {
                StaticHelpers.DataModelHelper.SetProperty(context, reference, "ParameterValueModified", false);
            }
        }

        /// <summary>
        /// Deletes every parameter adapter in Container through the RemoveParameter command, then
        /// lets each import options object delete its own parameters. Nothing happens unless the
        /// container object exists and is a DataObjectContainer.
        /// </summary>
        public static void RemoveParametersForContainer(IFullContext context, DataContainerReference Container, DataReference connectionRef)
        {
            IDataContainer dataContainer = context.Project.GetContainerObject(Container, SimulationStringConstants.szMagicKey);
            if (null != dataContainer)
            {
                DataObjectContainer dataObjectContainer = dataContainer as DataObjectContainer;
                if (null != dataObjectContainer)
                {
                    // The adapter list is fetched once before removal starts; each removal runs to
                    // completion before the next begins.
                    IEnumerable<DataReference> paramAdapterDRs = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, Container, ParameterAdapterDataSource.EntityName);
                    foreach (DataReference paramAdapterDR in paramAdapterDRs)
                    {
                        Commands.RemoveParameter.InvokeAndWait(context, StaticHelpers.DataModelHelper.GetProperty<string>(context, paramAdapterDR, ParameterAdapterDataSource.Props.STR_WB_PARAMETER_ID), connectionRef, Container);
                    }
                    // The variable is reused for the import options references, which are looked
                    // up by data source name instead of entity name.
                    paramAdapterDRs = StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, Container, SimulationImportOptionsDataSource.DataSourceName);
                    foreach (DataReference SimulationMaterialFileImportOptionsDR in paramAdapterDRs)
                    {
                        SimulationImportOptions options = StaticHelpers.DataModelHelper.TryBind<SimulationImportOptions>(context, SimulationMaterialFileImportOptionsDR);
                        // References that do not bind to SimulationImportOptions are skipped.
                        if (null != options)
                        {
                            options.DeleteParameters(context);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the request and creates the parameter through CreateParameterInvoker; the created
        /// reference lands in a local Output and is not returned. An empty name or id throws. A
        /// null Value becomes 0, and an empty QuantityName becomes string.Empty.
        /// </summary>
        public static void DoCreateParameter(IFullContext context, DataReference connectionRef, CreateParameterArgs createParamArgs)
        {
            if (string.IsNullOrEmpty(createParamArgs.Name))
            {
                throw new InvalidOperationException(Message.Format("Cannot create parameter in Mechanical Addin, name of the parameter is null or empty."));
            }
            if (string.IsNullOrEmpty(createParamArgs.id))
            {
                throw new InvalidOperationException(Message.Format("Cannot create parameter in Mechanical Addin, id of the parameter is null or empty."));
            }
            if (createParamArgs.Value == null)
            {
                // The caller's args object is changed in place, so the caller sees the defaulted
                // Value and QuantityName after the call.
                createParamArgs.Value = 0;
            }
            if (string.IsNullOrEmpty(createParamArgs.QuantityName))
            {
                createParamArgs.QuantityName = string.Empty;
            }

            Output<DataReference> paramDataReferenceOut = new Output<DataReference>();
            // The access and type enums are converted first; an unmapped value throws before the
            // command runs.
            Commands.CreateParameterInvoker.InvokeAndWait(context, createParamArgs.Name, createParamArgs.id, createParamArgs.folderDSId, ConvertSimulationParameterAccessToParameterAccess(createParamArgs.access), ConvertSimulationTypeAccessToParameterType(createParamArgs.type), createParamArgs.Value, createParamArgs.Unit, paramDataReferenceOut, connectionRef, createParamArgs.QuantityName, createParamArgs.UnitSystemName, createParamArgs.ExpressionID, createParamArgs.Expression);
        }

        /// <summary>
        /// Finds the container that owns the simulation object with id simObjId. It tries four
        /// lookups in order and takes the first non-null result: model by model id, model by mesh
        /// id, setup by environment id, results by answer set id. For example, if simObjId matches
        /// both a mesh id and an environment id, the model container wins. Returns null if none
        /// match.
        /// </summary>
        internal static DataContainerReference GetContainerForParameter(IFullContext context, int simObjId, DataReference SimulationConnection)
        {
            return GetContainerForParameter(SimulationModelDefinition.Type, SimulationModelDefinition.ModelIdKeyString, context, simObjId, SimulationConnection) ??
                   GetContainerForParameter(SimulationModelDefinition.Type, SimulationModelDefinition.MeshIdKeyString, context, simObjId, SimulationConnection) ??
                   GetContainerForParameter(SimulationSetupDefinition.Type, SimulationEnvironmentDefinition.EnvironmentIdKeyString, context, simObjId, SimulationConnection) ??
                   GetContainerForParameter(SimulationResultsDefinition.Type, SimulationExecutionDefinition.AnswerSetIdKeyString, context, simObjId, SimulationConnection);
        }

        /// <summary>
        /// Maps input and output access one-to-one; any other value throws
        /// InvalidOperationException.
        /// </summary>
        internal static ParameterAccess ConvertSimulationParameterAccessToParameterAccess(SimulationParameterAccess parameterAccess)
        {
            if (parameterAccess == SimulationParameterAccess.eSimulationParameterInput)
            {
                return ParameterAccess.eSimulationParameterInput;
            }
            else if (parameterAccess == SimulationParameterAccess.eSimulationParameterOutput)
            {
                return ParameterAccess.eSimulationParameterOutput;
            }

            throw new System.InvalidOperationException(string.Format("Invalid SimulationParameterAccess type {0}.  You probably need to add a corresponding type to the ParameterAccess enum.", parameterAccess));
        }

        /// <summary>
        /// Maps bool, double, integer and string one-to-one; any other value throws
        /// InvalidOperationException.
        /// </summary>
        internal static ParameterType ConvertSimulationTypeAccessToParameterType(SimulationParameterType parameterType)
        {
            if (parameterType == SimulationParameterType.eSimulationParameterBool)
            {
                return ParameterType.eSimulationParameterBool;
            }
            else if (parameterType == SimulationParameterType.eSimulationParameterDouble)
            {
                return ParameterType.eSimulationParameterDouble;
            }
            else if (parameterType == SimulationParameterType.eSimulationParameterInteger)
            {
                return ParameterType.eSimulationParameterInteger;
            }
            else if (parameterType == SimulationParameterType.eSimulationParameterString)
            {
                return ParameterType.eSimulationParameterString;
            }

            throw new System.InvalidOperationException(string.Format("Invalid SimulationParameterType type {0}.  You probably need to add a corresponding type to the ParameterType enum.", parameterType));
        }

        /// <summary>
        /// For each container of container_type, resolves the model container that feeds it and
        /// keeps only those whose connection identifier string equals SimulationConnection's. It
        /// then scans every data reference in the container for a prop_name property whose integer
        /// value equals simObjId, and returns the first container where one is found, or null.
        /// </summary>
        private static DataContainerReference GetContainerForParameter(string container_type, string prop_name, IFullContext context, int simObjId, DataReference SimulationConnection)
        {
            DataSourceHelper helper = new DataSourceHelper(context);

            foreach (DataContainerReference container in context.Project.GetContainersByType(container_type))
            {
                DataContainerReference geomContainerReference = helper.GetSourceContainer(container, SimulationModelDefinition.Type, false);
                if (geomContainerReference != null)
                {
                    DataReference connObjRef = helper.GetEntity(geomContainerReference, SimulationConnectionDataSource.EntityName);
                    if (string.Compare(SimulationConnection.DataIdentifier.ToString(), connObjRef.DataIdentifier.ToString()) == 0)
                    {
                        IEnumerable<DataReference> dataReferences = null;
                        // The read lock is held only while the references are enumerated; each
                        // property read below takes its own lock on that reference's container.
                        using (context.ContainerReadLock(container))
                        {
                            dataReferences = context.Project.GetAllDataReferences(container);
                        }

                        foreach (DataReference dr in dataReferences)
                        {
                            using (context.ContainerReadLock(dr.Container))
                            {
                                Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> properties = context.Project.GetProperties(dr);
                                if (properties.ContainsKey(prop_name))
                                {
                                    object id = null;
                                    properties.TryGetValue(prop_name, out id);
                                    // The cast unboxes, so the stored property must hold a boxed
                                    // int.
                                    int model_id = (int)id;

                                    if (model_id == simObjId)
                                    {
                                        return container;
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
        /// True when the parameter already sits in the container that owns folderDSId for this
        /// connection; the lookup uses CurrentContext.AsWriteContext.
        /// </summary>
        public static bool IsParameterInTheCorrectContainer(DynamicParameterObject parameter, int folderDSId, DataReference simulationConnection)
        {
            return (parameter.Container.ContainerReference == GetContainerForParameter(Melmedex.Core.Commands.CurrentContext.AsWriteContext, folderDSId, simulationConnection));
        }

        /// <summary>
        /// Moves a parameter by removing it and recreating it with the same id, name, access, type,
        /// value, unit, quantity name and expression under the container for folderDsId. All
        /// properties are read before the removal because the recreate step needs them after the
        /// original adapter is gone. The unit system name is passed as empty.
        /// </summary>
        public static void MoveParameterToCorrectContainer(DynamicParameterObject parameter, int folderDsId, DataReference simulationConnection)
        {
            string workbenchParameterId = StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, parameter.GetDataReference(), ParameterAdapterDataSource.Props.STR_WB_PARAMETER_ID);
            string parameterName = StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, parameter.GetDataReference(), ParameterAdapterDataSource.Props.Name);
            ParameterAccess access = StaticHelpers.DataModelHelper.GetProperty<ParameterAccess>(CurrentContext.AsQueryContext, parameter.GetDataReference(), ParameterAdapterDataSource.Props.ACCESS);
            ParameterType type = StaticHelpers.DataModelHelper.GetProperty<ParameterType>(CurrentContext.AsQueryContext, parameter.GetDataReference(), ParameterAdapterDataSource.Props.Type);
            // The value is read through ParamDataRef, while id, name, access and type come from
            // the parameter's own data reference.
            object value = StaticHelpers.DataModelHelper.GetProperty<object>(CurrentContext.AsQueryContext, parameter.ParamDataRef, ParameterAdapterDataSource.Props.VALUE);
            string unit = string.Empty;
            // A Quantity is split: a quantity with Value 5 and Unit u yields value 5 and unit u,
            // passed separately. A non-Quantity value keeps an empty unit.
            if (value is Quantity)
            {
                Quantity quantity = (Quantity)value;
                unit = quantity.Unit;
                value = quantity.Value;
            }
            // The quantity name comes from the type spec of the parameter's Value member, not from
            // a stored property.
            string quantityName = (string)((PropertyObject)parameter).TypeSpec.GetMember("Value").GetProperty("QuantityName");
            string expressionId = StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, parameter.ParamDataRef, ParameterAdapterDataSource.Props.ExpressionId);
            string expression = StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, parameter.ParamDataRef, ParameterAdapterDataSource.Props.Expression);
            Commands.RemoveParameter.InvokeAndWait(CurrentContext.AsCommandContext, workbenchParameterId, simulationConnection, ((DataObject)parameter).Container.ContainerReference);
            Output<DataReference> paramDataReferenceOut = new Output<DataReference>();
            Commands.CreateParameterInvoker.InvokeAndWait(CurrentContext.AsCommandContext, parameterName, workbenchParameterId, folderDsId, access, type, value, unit, paramDataReferenceOut, simulationConnection, quantityName, string.Empty, expressionId, expression);
        }

        /// <summary>
        /// Clears Mechanical scratch directories by container type: a model container clears every
        /// setup fed by it, a setup container clears itself, and other types are skipped.
        /// </summary>
        internal static void ClearProjectScratchDirectoryForAllAnalyses(IFullContext context, IEnumerable<DataContainerReference> containers, SimulationConnection connection)
        {
            foreach (var container in containers)
            {
                var type = context.Project.GetContainerType(container);
                if (type == SimulationModelDefinition.Type)
                {
                    ClearProjectScratchDirectoryForAllAnalysesInModel(context, container, connection);
                }
                else if (type == SimulationSetupDefinition.Type)
                {
                    ClearProjectScratchDirectory(context, container, connection);
                }
            }
        }

        /// <summary>
        /// Scans all setups in the project and clears those whose source model container is
        /// modelContainer.
        /// </summary>
        private static void ClearProjectScratchDirectoryForAllAnalysesInModel(IFullContext context, DataContainerReference modelContainer, SimulationConnection connection)
        {
            var dataSourceHelper = new DataSourceHelper(context);
            var setupContainers = context.Project.GetContainersByType(SimulationSetupDefinition.Type);
            foreach (var setupContainer in setupContainers)
            {
                var sourceContainer = dataSourceHelper.GetSourceContainer(setupContainer, SimulationModelDefinition.Type, false);
                if (modelContainer == sourceContainer)
                {
                    ClearProjectScratchDirectory(context, setupContainer, connection);
                }
            }
        }

        /// <summary>
        /// Clears one setup's scratch directory by its PropEnvId. Passing a container that is not a
        /// setup throws ArgumentException, whose message includes both the expected and the actual
        /// type.
        /// </summary>
        private static void ClearProjectScratchDirectory(IFullContext context, DataContainerReference setupContainer, SimulationConnection connection)
        {
            if (context.Project.GetContainerType(setupContainer) != SimulationSetupDefinition.Type)
            {
                throw new ArgumentException(string.Format("The argument setupContainer must be of type {0}, it is of type {1}.", SimulationSetupDefinition.Type, context.Project.GetContainerType(setupContainer)));
            }

            var helper = new DataSourceHelper(context);
            // The setup entity type is resolved per container; when no setup entity exists, the
            // call does nothing.
            var setupReference = helper.GetEntity(setupContainer, helper.GetSimulationSetupEntityType(setupContainer));
            if (setupReference != null)
            {
                var setupId = StaticHelpers.DataModelHelper.GetProperty<int>(context, setupReference, EnvironmentBaseObject.PropEnvId);
                connection.MechanicalApplicationApi.ClearProjectScratchDirectory(setupId);
            }
        }

        /// <summary>
        /// Returns the property names of dataReference that are driven by parameters of container.
        /// For each parameter, it fetches the map of parameterized entities to property names and
        /// appends the names whose key equals dataReference. Names are not deduplicated, so a
        /// property driven by two parameters appears twice.
        /// </summary>
        internal static List<string> FindPropertyParameters(IFullContext context, DataContainerReference container, DataReference dataReference)
        {
            var rc = new List<string>();
            var parameterSet = GetAllParametersForContainerQuery.InvokeAndWait(context, container);
            foreach (var parameterReference in parameterSet)
            {
                var parameterizedEntityPropertiesCollection =
                    GetParameterizedEntityPropertiesQuery.InvokeAndWait(context, parameterReference, container);
                foreach (var kvp in parameterizedEntityPropertiesCollection)
                {
                    if (kvp.Key.Equals(dataReference))
                    {
                        rc.AddRange(kvp.Value);
                    }
                }
            }
            return rc;
        }
    }
}
