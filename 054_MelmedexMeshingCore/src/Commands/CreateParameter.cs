using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Meshing.Core.DataModel;
using Melmedex.Meshing.Core.DataModel.Parameters;
using Melmedex.Meshing.Core.DataModel.StringConstants;
using Melmedex.Utilities.Collections;
using Melmedex.WBDBMigrate.Commands;
using Melmedex.Units.Commands;

namespace Melmedex.Meshing.Core.Commands
{
    /// <summary>
    /// A command for the Meshing Addin that creates a parameter by adding a new data object to the simulation data model
    /// and then parameterizing the value property of this data object.
    /// </summary>
    [Command("CreateParameter", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class CreateParameter : CommandHelper
    {
        #region Command arguments

        /// <summary>
        /// The readable name of the parameters
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// The GUID from WB, to uniquely identify the parameter
        /// </summary>
        [Parameter]
        public string ParameterId;

        /// <summary>
        /// The model id, for the model that this parameter is created under
        /// </summary>
        [Parameter]
        public int FolderDSId;

        /// <summary>
        /// Whether the parameter is an input or output
        /// </summary>
        [Parameter]
        public ParameterAccess Access;

        /// <summary>
        /// The type of the parameter (double, int, string)
        /// </summary>
        [Parameter]
        public ParameterType Type;

        /// <summary>
        /// The initial parameter value
        /// </summary>
        [Parameter]
        public object InitialValue;

        /// <summary>
        /// The initial parameter value
        /// </summary>
        [Parameter(IsOptional = true)]
        public string Units;

        /// <summary>
        /// The returned reference of the simulation data object for the parameter
        /// </summary>
        [Parameter]
        public Output<DataReference> CreatedParameterDataReference;

        /// <summary>
        /// A reference to the addin collections manager object for the model
        /// </summary>
        [Parameter]
        public DataReference SimulationConnection;

        /// <summary>
        /// The initial parameter value
        /// </summary>
        [Parameter]
        public string QuantityName;

        /// <summary>
        /// The Unit System Name
        /// </summary>
        [Parameter]
        public string UnitSystemName;

        /// <summary>
        /// Expressions Id for the given parameter
        /// </summary>
        [Parameter(IsOptional = true)]
        public string ExpressionId;

        /// <summary>
        /// Expressions for the given parameter
        /// </summary>
        [Parameter(IsOptional = true)]
        public string Expression;
        #endregion

        /// <summary>
        /// Executes the command.
        /// If a parameter does not exist with the specified GUID then a new parameter will be created, otherwise
        /// an exception will be thrown.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // Lookup is by the Workbench GUID within the given simulation connection, so the same
            // GUID under another connection does not count as existing.
            var parameter = ParameterHelper.FindSimulationParameter(context, ParameterId, SimulationConnection);
            if (parameter == null)
            {
                // This block will be entered when a new parameter is being created as opposed to an already existing parameter being updated
                CreateNewParameter(context);
            }
            else
            {
                // A parameter found by its GUID is never updated here; the command fails, naming
                // the existing parameter.
                string paramName = DataModelHelper.GetProperty<string>(context, parameter.GetDataReference(), "Name");
                throw new InvalidOperationException(Message.Format("Unable to create parameter {0}, the parameter already exists.", paramName));
            }
        }


        /// <summary>
        /// Used by the command to ensure it is valid to be called
        /// </summary>
        /// <param name="context">The context</param>
        public override void ValidateArguments(IFullContext context)
        {
        }

        #region Internal and Helper methods

        /// <summary>
        /// Handles the creation of a new parameter
        /// </summary>
        /// <param name="context">The command context.</param>
        private void CreateNewParameter(IFullContext context)
        {
            // A FolderDSId of -1 creates nothing and throws nothing, and
            // CreatedParameterDataReference is left unset.
            if (FolderDSId == -1)
            {
                return;
            }
            
            // Get the container assigned to the input model data for this command's model
            DataContainerReference container = GetContainerForParameter(context, FolderDSId, SimulationConnection);
            if (container == null)
            {
                throw new Exception("Exception encountered: paramater container could not be found.");
            }
            // propType stays null only if the switch throws; every handled case assigns it.
            string propType = null;
            bool isBool = false;

            MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter unitMapping = null;
            
            if (!string.IsNullOrEmpty(QuantityName))
            {
                // Quantity can have names that workbench uses and names that use behind the scences. So 
                // translate WBU Quantity name to framework quantity name before converting to MKS
                unitMapping = new MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter();
                // The mapped name replaces QuantityName for the rest of the command, so the unit
                // reduction and the "QuantityName" spec property below both see the framework
                // name.
                QuantityName = unitMapping.GetFrameworkQuantity(QuantityName);
            }

            switch (Type)
            {
                case ParameterType.eSimulationParameterDouble:

                    // Optional Units may be absent; an empty string means a unitless Quantity and
                    // later selects the "Dimensionless" fallback when no quantity name was given.
                    if (Units == null)
                    {
                        Units = string.Empty;
                    }
                    
                    if (!string.IsNullOrEmpty(UnitSystemName))
                    {
                        // Known Workbench names such as "WBUST_StandardMKS" become "MKS_STANDARD";
                        // any other name passes through unchanged.
                        UnitSystemName = ConvertUnitSystemName(UnitSystemName);

                        // Make sure unit system is created before converting units to it. 
                        MakeSureUnitSystemIsCreated(context, UnitSystemName);
                        
                        // The unit system has to exist before this call, which is why it is
                        // created on the line above when missing.
                        Units = UnitsManager.ReduceUnitStringForUnitSystem(Units, QuantityName, UnitSystemName);
                    }

                    propType = "Melmedex.Core.Units.Quantity, Melviren.Core";

                    // Set up the initial value in a form consumable by AFX property
                    InitialValue = new Quantity((double)InitialValue, Units);
                    
                    break;

                case ParameterType.eSimulationParameterInteger:
                    propType = "System.Int32";
                    break;

                case ParameterType.eSimulationParameterString:
                    propType = "System.String";
                    break;

                case ParameterType.eSimulationParameterBool:
                    isBool = true;
                    propType = "System.Int32";
                    // A bool parameter is stored as an Int32 where true becomes -1 and false
                    // becomes 0; InitialValue must be a boxed bool or the cast throws.
                    if ((bool)InitialValue)
                    {
                        InitialValue = -1;
                    }
                    else
                    {
                        InitialValue = 0;
                    }
                    break;

                default:
                    // Reached for any ParameterType value not handled above, before any data
                    // object has been created.
                    throw new CommandArgumentException(Message.Format("Invalid argument for Parameter Type"));
            }

            // Get all the containers associated with this model. We need one with the correct data source magic key.
            DataObjectContainer readContainer = context.Project.GetContainerObject(container, MeshingStringConstants.szMagicKey) as DataObjectContainer;

            DynamicParameterObject parameter = null;

            // Now create both the simulation data object and the parameter

            using (context.ContainerWriteLock(container))
            {
                // The data object is created while holding the container's write lock; the
                // properties set further down are written through the data model helper after the
                // lock is released.
                parameter = new DynamicParameterObject(propType, ParameterId, readContainer, Access, InitialValue);
            }
            
            // need to set the Min and Max for raw int and real parameters to avoid the range errors from
            // the parameter framework which assumes parameters are an optia type
            if (isBool)
            {
                // These bounds match the -1/0 encoding used for bools above, so both stored values
                // stay inside the declared range.
                parameter.TypeSpec.SetValueSpecProperty("Min", "-1");
                parameter.TypeSpec.SetValueSpecProperty("Max", "0");
            }

            // An explicit quantity name wins; "Dimensionless" is only applied to a double with no
            // units and no quantity name.
            if (!string.IsNullOrEmpty(QuantityName))
            {
                parameter.TypeSpec.SetValueSpecProperty("QuantityName", QuantityName);
            }
            else if (string.IsNullOrEmpty(Units) && Type == ParameterType.eSimulationParameterDouble)
            {
                parameter.TypeSpec.SetValueSpecProperty("QuantityName", "Dimensionless");
            }

            // The output reference is set before the framework parameter is created, so it is
            // populated even if the later client command fails.
            if (CreatedParameterDataReference != null)
            {
                CreatedParameterDataReference.Set(parameter.GetDataReference());
            }

            // An empty expression is passed on as null, so "" and an absent expression are treated
            // alike.
            if (Expression == "")
            {
                Expression = null;
            }

            if (Access == ParameterAccess.eSimulationParameterOutput)
            {
                // The boolean argument is true only for output parameters; every other access
                // value is registered as an input.
                parameter.ParamDataRef = ClientCreateParameterCommand.InvokeAndWait(context, parameter.GetDataReference(), "Value", true, Expression, Name, ExpressionId);
            }
            else
            {
                parameter.ParamDataRef = ClientCreateParameterCommand.InvokeAndWait(context, parameter.GetDataReference(), "Value", false, Expression, Name, ExpressionId);
            }

            // Set the name property
            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "Name", Name);

            // Set the parameter Type
            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "Type", Type);

            // Save the workbench parameter guid onto the dynamic parameter object. This is used to determine if a parameter already exists
            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "WorkbenchParameterId", ParameterId);

            // Set the parameter Access
            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "Access", Access);

            // Set the parameter model id
            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "FolderDSId", FolderDSId);

            // Set the framework parameter reference
            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "FrameworkParameterReference", parameter.ParamDataRef);

            AddinTracing.WriteLineIf(
                AddinTracing.MessageTracing.Info,
                $"Creating parameter: {Name} - {parameter.ParamDataRef.DataIdentifier}");
        }

        /// <summary>
        /// Trying to find the associated model from the simObjId. First getting back the DSEntry of the model
        /// and then find the DataSource. We need to check if the DataSource is related to model.
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="simObjId">The model Id</param>
        /// <param name="SimulationConnection">The model SimulationConnection</param>
        /// <returns>A collection of all the model containers</returns>
        internal static DataContainerReference GetContainerForParameter(IFullContext context, int simObjId, DataReference SimulationConnection)
        {
            // A model is first looked up by a matching "ModelId" property; only when no container
            // matches is "MeshId" tried, so a ModelId match always wins over a MeshId match.
            return GetContainerForParameter("Melmedex.Meshing.Core.Addin:SimulationModel", "ModelId", context, simObjId, SimulationConnection) ??
                   GetContainerForParameter("Melmedex.Meshing.Core.Addin:SimulationModel", "MeshId", context, simObjId, SimulationConnection);
        }

        /// <summary>
        /// Gets the container for parameter.
        /// </summary>
        /// <param name="container_type">Type of the container.</param>
        /// <param name="prop_name">Name of the property.</param>
        /// <param name="context">The context.</param>
        /// <param name="simObjId">The sim object identifier.</param>
        /// <param name="SimulationConnection">The model SimulationConnection</param>
        /// <returns>A collection of all the model containers.</returns>
        internal static DataContainerReference GetContainerForParameter(string container_type, string prop_name, IFullContext context, int simObjId, DataReference SimulationConnection)
        {
            DataSourceHelper helper = new DataSourceHelper(context);

            //Loop over all mesh model containers
            foreach (DataContainerReference containerRef in
                context.Project.GetContainersByType(container_type))
            {
                //Get SimulationConnection from the mesh model container
                DataContainerReference SimConnObjId = helper.GetSourceContainer(containerRef, "Melmedex.Meshing.Core.Addin:SimulationModel");
                if (SimConnObjId == null)
                {
                    continue;
                }

                //Compare the SimulationConnection obtained from the mesh model container with the function parameter SimulationConnection
                DataReference SimConnection = helper.GetEntity(SimConnObjId, "SimulationConnection");
                // Containers are matched by comparing the string form of the data identifiers, so
                // a null SimulationConnection argument or a source container without that entity
                // throws here.
                if (string.Compare(SimulationConnection.DataIdentifier.ToString(), SimConnection.DataIdentifier.ToString()) != 0)
                {
                    continue;
                }

                IEnumerable<DataReference> dataReferences;
                // The reference list is read under the container's read lock; each reference is
                // then read under its own container's lock, which may be a different container.
                using (context.ContainerReadLock(containerRef))
                {
                    dataReferences = context.Project.GetAllDataReferences(containerRef);
                }

                foreach (DataReference dataRef in dataReferences)
                {
                    using (context.ContainerReadLock(dataRef.Container))
                    {
                        ReadOnlyDictionary<string, object> props = context.Project.GetProperties(dataRef);

                        if (!props.ContainsKey(prop_name))
                        {
                            continue;
                        }
                        props.TryGetValue(prop_name, out object testobj);


                        // The stored value is unboxed straight to int, so a matching property that
                        // holds any other type throws InvalidCastException here rather than being
                        // skipped.
                        int val = (int)testobj;
                        if (val != simObjId)
                        {
                            continue;
                        }
                        // The first data reference whose property equals simObjId decides the
                        // result, so if several containers match, enumeration order picks the
                        // winner.
                        return containerRef;
                    }
                }
            }
            return null;

        }

        /// <summary>
        ///  Make sure Unit System is created by passing its name to unit system manager
        /// </summary>
        private void MakeSureUnitSystemIsCreated(IProtectedContext context, string UnitSystemName)
        {
            // Check if it already exists. 
            List<string> su = new List<string>(UnitsManager.GetUnitSystemNames());

            // The name list is taken once, so the check and the create are not atomic with respect
            // to other callers.
            if (!su.Contains(UnitSystemName))
            {
                // Add unit system to WB so that we can use it with quantities and units
                CreateUnitSystemCommand.InvokeAndWait(context, UnitSystemName);
            }
        }

        /// <summary>
        /// Convert Unit System Name known to WorkBench to ones known in Addins Framework
        /// </summary>
        /// <param name="UnitSystemName">WorkBench UnitSystemName</param>
        /// <returns>Converted Unit System Name</returns>
        private string ConvertUnitSystemName(string UnitSystemName)
        {
            // The comparison is exact and case-sensitive; a name in any other casing falls through
            // to the default unchanged.
            switch (UnitSystemName)
            {
                case "WBUST_StandardMKS":
                    return "MKS_STANDARD";
                case "WBUST_StandardCGS":
                    return "CGS_STANDARD";
                case "WBUST_StandardNMM":
                    return "NMM_STANDARD";
                case "WBUST_StandardBFT":
                    return "BFT_STANDARD";
                case "WBUST_StandardBIN":
                    return "BIN_STANDARD";
                case "WBUST_StandardNMMton":
                    return "NMMTON_STANDARD";
                case "WBUST_StandardNMMdat":
                    return "NMMDAT_STANDARD";
                case "WBUST_StandardUMKS":
                    return "UMKS_STANDARD";
                default:
                    return UnitSystemName;
            }
        }
        #endregion
    }
}
