/*
 * Finds and updates the parameter adapters held by AQWA containers in the current project, and
 * pushes changed input values to AQWA. Each project-wide search walks all containers and keeps
 * those whose type contains the AQWA marker. It then matches them to a connection, either through
 * the connection reference the core add-in resolves or through the model entity of the AqwaModel
 * container. Adapter state lives in data-model properties such as "Access", "WorkbenchParameterId"
 * and "IsParameterValueModified", while a cell-level "ParameterValueModified" flag gates pushing.
 * Creation and removal are handed to invokers, and the code waits for them to finish.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.DataModel.Parameters;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Melviren.AQWA.RemoteItf;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;

namespace Melmedex.AQWA.Commands.HelperClasses
{
    /// <summary>
    /// Has no fields; every method reads or writes the project data model through the context it is
    /// given, so each call sees the project as it is at that moment.
    /// </summary>
    public static class ParameterHelper
    {
        /// <summary>
        /// Retrieve the AQWAParameters that exist in other containers, referencing this connection reference
        /// </summary>
        public static DynamicParameterObject FindAQWAParameter(IFullContext context, string paramId, DataReference AQWAConnection)
        {
            DataSourceHelper sourceHelper = new DataSourceHelper(context);
            foreach (var dataContRef in context.Project.GetContainers())
            {
                // The test is a substring match, so "Melmedex.AQWA.CoreAddin:AqwaModel",
                // "...:AqwaSetup" and "...:AqwaResults" all pass it.
                if (context.Project.GetContainerType(dataContRef).Contains("Melmedex.AQWA.CoreAddin:Aqwa"))
                {
                    // A container with no resolvable system is skipped and the search goes on with
                    // the next one.
                    DataReference contSystemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, dataContRef);
                    if (contSystemRef != null)
                    {
                        DataReference connDataRef = CoreAddin.GetAQWAConnectionReference(context, contSystemRef, dataContRef);
                        if (connDataRef != null)
                        {
                            // Connections are matched by DataIdentifier, so only adapters in
                            // containers tied to the same connection identifier are examined.
                            if (connDataRef.DataIdentifier == AQWAConnection.DataIdentifier)
                            {
                                IEnumerable<DataReference> dataRefList = ProjectSchematicHelper.GetDataReferencesByType(context, dataContRef, "ParameterAdapter");
                                if (dataRefList != null && !ListOperations.IsEmpty(dataRefList))
                                {
                                    foreach (DataReference dRef in dataRefList)
                                    {
                                        string PIDRef = DataModelHelper.GetProperty<string>(context, dRef, "WorkbenchParameterId");
                                        // The first adapter whose workbench id equals paramId
                                        // wins; with duplicate ids, the earliest container in
                                        // GetContainers order decides.
                                        if (PIDRef.Equals(paramId))
                                        {
                                            // The search stops here, whatever the bind yields,
                                            // without looking at later containers.
                                            return DataModelHelper.TryBind<DynamicParameterObject>(context, dRef);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when no container matches the connection or no adapter in a matching
            // container has the id.
            return null;
        }

        /// <summary>
        /// Uses the same container and connection filtering as the id lookup, but gathers every
        /// adapter from all matching containers. The result is never null and is empty when nothing
        /// matches.
        /// </summary>
        public static IEnumerable<DataReference> FindAQWAParametersList(IFullContext context, DataReference AQWAConnection)
        {
            DataSourceHelper sourceHelper = new DataSourceHelper(context);

            var dataRefListOut = new List<DataReference>();

            foreach (var dataContRef in context.Project.GetContainers())
            {
                if (context.Project.GetContainerType(dataContRef).Contains("Melmedex.AQWA.CoreAddin:Aqwa"))
                {
                    DataReference contSystemRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, dataContRef);
                    if (contSystemRef != null)
                    {
                        DataReference connDataRef = CoreAddin.GetAQWAConnectionReference(context, contSystemRef, dataContRef);
                        if (connDataRef != null)
                        {
                            if (connDataRef.DataIdentifier == AQWAConnection.DataIdentifier)
                            {
                                IEnumerable<DataReference> dataRefList = ProjectSchematicHelper.GetDataReferencesByType(context, dataContRef, "ParameterAdapter");
                                if (dataRefList != null && !ListOperations.IsEmpty(dataRefList))
                                {
                                    foreach (DataReference dRef in dataRefList)
                                    {
                                        {
                                            // Adapters are appended in container order, then in
                                            // the order each container returns them, with no
                                            // de-duplication.
                                            dataRefListOut.Add(dRef);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return dataRefListOut;
        }

        /// <summary>
        /// Retrieve the AQWA parameter adapter that references the given framework parameter
        /// </summary>
        /// <param name="frameworkParameterRef">The framework parameter to look for</param>
        public static DataReference FindAQWAParameter(IFullContext context, DataReference frameworkParameterRef)
        {
            // Unlike the connection-based searches, this one checks no connection, so the first
            // adapter in any AQWA container that points at the framework parameter is returned.
            foreach (var dataContRef in context.Project.GetContainers())
            {
                if (context.Project.GetContainerType(dataContRef).Contains("Melmedex.AQWA.CoreAddin:Aqwa"))
                {
                    IEnumerable<DataReference> dataRefList = ProjectSchematicHelper.GetDataReferencesByType(context, dataContRef, "ParameterAdapter");
                    if (dataRefList != null && !ListOperations.IsEmpty(dataRefList))
                    {
                        foreach (DataReference dRef in dataRefList)
                        {
                            DataReference frameworkParam = DataModelHelper.GetProperty<DataReference>(context, dRef, "FrameworkParameterReference");
                            // Compares with the DataReference == operator rather than by
                            // DataIdentifier as the other searches do.
                            if (frameworkParameterRef == frameworkParam)
                            {
                                return dRef;
                            }
                        }
                    }
                }
            }
            // Returned when no adapter references the framework parameter.
            return null;
        }

        /// <summary>
        /// Force the last parameter values pushed to Workbench to be out of date
        /// </summary>
        public static bool SetOutputValuesOutofDate(Melmedex.Core.Commands.IFullContext context, DataReference AQWAConnection)
        {
            DataSourceHelper sourceHelper = new DataSourceHelper(context);
            foreach (var dataContRef in context.Project.GetContainers())
            {
                if (context.Project.GetContainerType(dataContRef).Contains("Melmedex.AQWA.CoreAddin:Aqwa"))
                {
                    DataReference sysRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, dataContRef);
                    if (sysRef != null)
                    {
                        // Matching takes a different route here: it takes the AqwaModel container
                        // under the system and compares the identifier of its AqwaModel entity, so
                        // AQWAConnection must identify that model entity.
                        DataContainerReference modContRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, sysRef);
                        DataReference modelDataRef = sourceHelper.GetEntity(modContRef, "AqwaModel");
                        if (modelDataRef != null)
                        {
                            if (modelDataRef.DataIdentifier == AQWAConnection.DataIdentifier)
                            {
                                IEnumerable<DataReference> dataRefList = ProjectSchematicHelper.GetDataReferencesByType(context, dataContRef, "ParameterAdapter");
                                foreach (DataReference dRef in dataRefList)
                                {
                                    ParameterAccess access = DataModelHelper.GetProperty<ParameterAccess>(context, dRef, "Access");

                                    // Only output adapters are touched; input adapters keep their
                                    // flag.
                                    if (access == ParameterAccess.eAQWAParameterOutput)
                                    {
                                        // Only adapters whose flag is set get a property write;
                                        // adapters already false are left alone.
                                        if (DataModelHelper.GetProperty<bool>(context, dRef, "IsParameterValueModified"))
                                        {
                                            DataModelHelper.SetProperty<bool>(context, dRef, "IsParameterValueModified", false);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Returns true whether or not any container or adapter matched.
            return true;
        }


        /// <summary>
        /// Check if there are any out of date outputs values
        /// </summary>
        public static bool GetOutputValuesUpToDate(Melmedex.Core.Commands.IFullContext context, DataReference AQWAConnection)
        {
            DataSourceHelper sourceHelper = new DataSourceHelper(context);
            // Starts true and can only turn false, so with no matching container or no output
            // adapters the result stays true.
            bool UpToDate = true;

            foreach (var dataContRef in context.Project.GetContainers())
            {
                if (context.Project.GetContainerType(dataContRef).Contains("Melmedex.AQWA.CoreAddin:Aqwa"))
                {
                    DataReference sysRef = ContainerHelper.GetSystemReferenceFromAQWAContainerReference(context, dataContRef);
                    if (sysRef != null)
                    {
                        DataContainerReference modContRef = ContainerHelper.GetAQWADataContainerReferenceByContainerType("Melmedex.AQWA.CoreAddin:AqwaModel", context, sysRef);
                        DataReference modelDataRef = sourceHelper.GetEntity(modContRef, "AqwaModel");
                        if (modelDataRef != null)
                        {
                            if (modelDataRef.DataIdentifier == AQWAConnection.DataIdentifier)
                            {
                                IEnumerable<DataReference> dataRefList = ProjectSchematicHelper.GetDataReferencesByType(context, dataContRef, "ParameterAdapter");
                                foreach (DataReference dRef in dataRefList)
                                {
                                    ParameterAccess access = DataModelHelper.GetProperty<ParameterAccess>(context, dRef, "Access");

                                    if (access == ParameterAccess.eAQWAParameterOutput)
                                    {
                                        // For example, two matched output adapters with flags true
                                        // and false give false; flags true on every output give
                                        // true.
                                        if (!DataModelHelper.GetProperty<bool>(context, dRef, "IsParameterValueModified"))
                                        {
                                            UpToDate = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return UpToDate;
        }

        /// <summary>
        /// This will find any changed Input parameters to a container and push the new values to AQWA
        /// </summary>
        public static bool PushChangedParameterValuesToAQWA(Melmedex.Core.Commands.IFullContext context, DataContainerReference Container, bool bIsBatchMode)
        {
            // Stays false when the cell flag is clear or no input adapter is flagged, since
            // nothing is sent then.
            bool success = false;
            // The cell flag is a gate: if it is clear, the adapters are not scanned even when some
            // carry their own modified flag.
            if (AnyParameterValueModifiedInContainer(context, Container))
            {
                List<DataReference> modifiedParametersList = new List<DataReference>();

                foreach (DataReference dataRef in ProjectSchematicHelper.GetDataReferencesByType(context, Container, "ParameterAdapter"))
                {
                    var eAQWAParameterAccess = DataModelHelper.GetProperty<AQWAParameterAccess>(context, dataRef, "Access");

                    // Output adapters are never pushed, and input adapters only when their own
                    // flag is set.
                    if (eAQWAParameterAccess == AQWAParameterAccess.eAQWAParameterInput && DataModelHelper.GetProperty<bool>(context, dataRef, "IsParameterValueModified"))
                    {
                        modifiedParametersList.Add(dataRef);
                    }
                }
                // If the cell flag was set but no input adapter is flagged, nothing is sent and
                // the cell flag is left set.
                if (modifiedParametersList.Count != 0)
                {
                    // Example: in an AqwaSetup container the cell flag is cleared whatever the
                    // result; in an AqwaModel container it is kept when the send returns true.
                    success = SendParameterValuesToAQWA(context, Container, bIsBatchMode, modifiedParametersList);
                    // only when the mdoel is NOT pending (success = false) should we set the parameter values modified to false
                    if ((context.Project.GetContainerType(Container) != "Melmedex.AQWA.CoreAddin:AqwaModel") || (success == false))
                        SetNoParameterValuesModifiedInContainer(context, Container);
                }
            }
            return success;
        }

        /// <summary>
        /// Names, units and values are three lists built in the same index order as parameters, so
        /// element i of each list refers to the same adapter.
        /// </summary>
        private static bool SendParameterValuesToAQWA(IFullContext context, DataContainerReference Container, bool bIsBatchMode, List<DataReference> parameters)
        {
            DataSourceHelper sourceHelper = new DataSourceHelper(context);

            // Retrieve appropriate hash and connection manager.
            DataReference modelDataRef = sourceHelper.GetEntity(Container, "AqwaModel");
            string MDLhash = DataModelHelper.GetProperty<string>(context, modelDataRef, "ModelHash");
            CoreAddin.AddinConnectionManager _addinConMgr;
            // An unknown hash means no connection manager is registered for this model.
            if (!CoreAddin._addinConMgrDic.TryGetValue(MDLhash, out _addinConMgr) || _addinConMgr == null)
            {
                throw new InvalidOperationException(Message.Format("No connection to AQWA is available for this model."));
            }
            // StableHash, not ModelHash, is what identifies the model in the remote calls below.
            string StableHash = DataModelHelper.GetProperty<string>(context, modelDataRef, "StableHash");

            List<string> parameterNames = new List<string>();

            foreach (DataReference paramDataRef in parameters)
            {
                parameterNames.Add(DataModelHelper.GetProperty<string>(context, paramDataRef, "WorkbenchParameterId"));
            }
            List<string> parUnits = new List<string>();
            // Units for all names are requested in one call; a null list stops the method before
            // any value is sent or any flag is cleared.
            parUnits = _addinConMgr._melvirenHelper.GetParameterUnits(StableHash, parameterNames);
            if (parUnits == null)
            {
                throw new InvalidOperationException(Message.Format("Unable to obtain units for parameters."));
            }

            List<object> parameterValues = new List<object>();
            for (int i = 0; i < parameters.Count; i++)
            {
                object value;
                // Double values are stored as a Quantity and converted into the unit returned for
                // the same index; every other type is sent as stored.
                if (DataModelHelper.GetProperty<ParameterType>(context, parameters[i], "Type") == ParameterType.eAQWAParameterDouble)
                {
                    Quantity valueQuantity = DataModelHelper.GetProperty<Quantity>(context, parameters[i], "Value");
                    value = valueQuantity.GetConvertedValue(parUnits[i]);
                }
                else
                {
                    value = DataModelHelper.GetProperty<object>(context, parameters[i], "Value");
                }
                parameterValues.Add(value);
            }

            // Adapter flags are cleared after the call whatever it returns, so a later push will
            // not pick these adapters up again; the call's result is passed back to the caller.
            bool succeed = _addinConMgr._melvirenHelper.ChangeParameterValues(StableHash, parameterNames, parameterValues);
            foreach (DataReference paramRef in parameters)
                DataModelHelper.SetProperty<bool>(context, paramRef, "IsParameterValueModified", false);

            return succeed;
        }

        /// <summary>
        /// Returns TRUE if any Parameter.ValueModified property in this container are TRUE
        /// </summary>
        /// <returns>Boolean</returns>
        public static bool AnyParameterValueModifiedInContainer(Melmedex.Core.Commands.IFullContext context, DataContainerReference Container)
        {
            // Only the three AQWA container types look up a cell; any other type leaves cell null,
            // so the method returns false.
            DataReference cell = null;
            string ContType = context.Project.GetContainerType(Container);

            // the reason that this is differentiated,  is because the markdirty flow is different in these containers.
            if (ContType == "Melmedex.AQWA.CoreAddin:AqwaModel" ||
                ContType == "Melmedex.AQWA.CoreAddin:AqwaSetup" ||
                ContType == "Melmedex.AQWA.CoreAddin:AqwaResults")
            {
                cell = ContainerHelper.GetCellReference(context, Container);
            }
            // The null test short-circuits, so no property is read from a missing cell.
            return cell != null && DataModelHelper.GetProperty<bool>(context, cell, "ParameterValueModified");
        }

        /// <summary>
        /// Uses the same container-type test as the check above, so for any other type it does
        /// nothing.
        /// </summary>
        public static void SetNoParameterValuesModifiedInContainer(Melmedex.Core.Commands.IFullContext context, DataContainerReference Container)
        {
            DataReference cell = null;
            string ContType = context.Project.GetContainerType(Container);
            if (ContType == "Melmedex.AQWA.CoreAddin:AqwaModel" ||
                ContType == "Melmedex.AQWA.CoreAddin:AqwaSetup" ||
                ContType == "Melmedex.AQWA.CoreAddin:AqwaResults")
            {
                cell = ContainerHelper.GetCellReference(context, Container);
            }
            if (cell != null)
                DataModelHelper.SetProperty<bool>(context, cell, "ParameterValueModified", false);
        }

        public static void RemoveParametersForContainer(Melmedex.Core.Commands.IFullContext context, DataContainerReference Container, DataReference connectionRef)
        {
            // Container is used only to confirm that it resolves to a DataObjectContainer; the
            // adapters removed are not limited to it.
            IDataContainer datacontainer = context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey);
            if (datacontainer != null)
            {
                DataObjectContainer doc = datacontainer as DataObjectContainer;
                if (doc != null)
                {
                    // Adapters are gathered by connection across every AQWA container.
                    var dataRefs = ParameterHelper.FindAQWAParametersList(context, connectionRef);

                    foreach (DataReference paramRef in dataRefs)
                    {
                        // Each removal is given the adapter's own container and is waited for
                        // before the next one starts.
                        Melmedex.AQWA.Commands.RemoveParameterInvoker.InvokeAndWait(context, DataModelHelper.GetProperty<string>(context, paramRef, "WorkbenchParameterId"), connectionRef, paramRef.Container);
                    }
                }
            }
        }

        public static void DoCreateParameter(Melmedex.Core.Commands.IFullContext context, CreateParameterArgs createParamArgs, DataReference connectionRef)
        {

            // Name and id are required, and the method throws before anything is invoked if either
            // is missing.
            if (String.IsNullOrEmpty(createParamArgs.Name))
            {
                throw new InvalidOperationException(Message.Format("Cannot create parameter in AQWA Addin, name of the parameter is null or empty."));
            }
            if (String.IsNullOrEmpty(createParamArgs.id))
            {
                throw new InvalidOperationException(Message.Format("Cannot create parameter in AQWA Addin, id of the parameter is null or empty."));
            }
            // A missing value defaults to 0 and a missing quantity name becomes empty; unit, unit
            // system, expression and limits are passed on unchanged.
            if (createParamArgs.Value == null)
            {
                createParamArgs.Value = 0;
            }
            if (String.IsNullOrEmpty(createParamArgs.QuantityName))
            {
                createParamArgs.QuantityName = string.Empty;
            }

            Output<DataReference> output = new Output<DataReference>();

            // The enum conversions run as arguments are evaluated, so an unsupported access or
            // type throws before the invoker starts.
            CreateParameterInvoker.InvokeAndWait
                (context,
                        createParamArgs.Name, 
                        createParamArgs.id,
                        createParamArgs.folderDSId,
                        ConvertAQWAParameterAccessToParameterAccess(createParamArgs.access),
                        ConvertAQWATypeAccessToParameterType(createParamArgs.type),
                        createParamArgs.Value,
                        createParamArgs.Unit,
                        output,
                        connectionRef,
                        createParamArgs.QuantityName,
                        createParamArgs.UnitSystemName,
                        createParamArgs.ExpressionID,
                        createParamArgs.Expression,
                        createParamArgs.MaxVal,
                        createParamArgs.MinVal);
        }

        /// <summary>
        /// Maps the two access values one to one and throws for any other value.
        /// </summary>
        internal static ParameterAccess ConvertAQWAParameterAccessToParameterAccess(AQWAParameterAccess parameterAccess)
        {
            if (parameterAccess == AQWAParameterAccess.eAQWAParameterInput)
                return ParameterAccess.eAQWAParameterInput;
            else if (parameterAccess == AQWAParameterAccess.eAQWAParameterOutput)
                return ParameterAccess.eAQWAParameterOutput;
            else
                throw new InvalidOperationException(String.Format("Invalid AQWAParameterAccess type {0}.  You probably need to add a corresponding type to the ParameterAccess enum.", parameterAccess));
        }

        /// <summary>
        /// Maps the four types one to one and throws for any other value.
        /// </summary>
        internal static ParameterType ConvertAQWATypeAccessToParameterType(AQWAParameterType parameterType)
        {
            if (parameterType == AQWAParameterType.eAQWAParameterBool)
                return ParameterType.eAQWAParameterBool;
            else if (parameterType == AQWAParameterType.eAQWAParameterDouble)
                return ParameterType.eAQWAParameterDouble;
            else if (parameterType == AQWAParameterType.eAQWAParameterInteger)
                return ParameterType.eAQWAParameterInteger;
            else if (parameterType == AQWAParameterType.eAQWAParameterString)
                return ParameterType.eAQWAParameterString;
            else
                throw new InvalidOperationException(String.Format("Invalid AQWAParameterType type {0}.  You probably need to add a corresponding type to the ParameterType enum.", parameterType));
        }
    }
}
