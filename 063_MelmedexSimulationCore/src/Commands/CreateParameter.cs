using System;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using DesignXplorer = Melmedex.WBDBMigrate.Commands;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Units;
using Melmedex.Units.Commands;
using Melmedex.Units;


namespace Melmedex.Simulation.Core.Commands
{
    using ExposureLevel = Melmedex.Core.DataSpecs.ExposureLevel;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;

    [Command("CreateParameter", Namespace = "Mechanical", Exposure = ExposureLevel.Melmedex)]
    public class CreateParameter : CommandHelper
    {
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

        [Parameter(IsOptional = true)]
        public string ExpressionId;

        [Parameter(IsOptional = true)]
        public string Expression;

		/// <summary>
        /// A command for the Simulation Addin that creates a parameter by adding a new data object to the simulation data model
        /// and then parameterizing the value property of this data object.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // Duplicates are detected by ParameterId, not by Name; the existing parameter's stored
            // name is read only to build the error message.
            DynamicParameterObject existingParameter = ParameterHelper.FindSimulationParameter(context, ParameterId, SimulationConnection);

            if (existingParameter != null)
            {
                string name = DataModelHelper.GetProperty<string>(context, existingParameter.GetDataReference(), "Name");

                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Unable to create parameter {0}, the parameter already exists.", name));
            }

            //Create - Dynamic Param-Cosim side (DataModel)                                                           
            CreateNewParameter(context);
        }

        public override void ValidateArguments(IFullContext context)
        {
        }

        private void CreateNewParameter(IFullContext context)
        {
            // A FolderDSId of -1 means the root data source, so the command returns without
            // creating anything and leaves CreatedParameterDataReference unset.
            if (-1 == FolderDSId)
            {
                //can't store parameters under the root data source, only a few special schema types (e.g. DataContainerInfo)
                // are allowed there.
                return;
            }

            DataContainerReference containerRef = ParameterHelper.GetContainerForParameter(context, FolderDSId, SimulationConnection);

            if (containerRef == null)
            {
                throw new Exception("Exception encountered: paramater container could not be found.");
            }

            //Get parameter object to add the paramter to
            string fullType;

            bool bIsBoolPropertyType = false;

            MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter quantityConverter;

            // The incoming quantity name is rewritten to the framework's naming before any use, so
            // the converted name is what ends up in the QuantityName value spec.
            if (!string.IsNullOrEmpty(this.QuantityName))
            {
                quantityConverter = new MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter();
                QuantityName = quantityConverter.GetFrameworkQuantity(QuantityName);
            }

            UnitSystemType melmedexUnitSystemType;

            switch (this.Type)
            {
                case ParameterType.eSimulationParameterDouble:

                    // A null unit string becomes empty so the unit reduction and the Quantity
                    // constructor always receive a string.
                    if (this.Units == null)
                    {
                        this.Units = string.Empty;
                    }

                    if (!string.IsNullOrEmpty(this.UnitSystemName))
                    {
                        melmedexUnitSystemType = Addin.ConvertUnitSystemName(this.UnitSystemName);

                        MakeSureUnitSystemIsCreated(context, melmedexUnitSystemType.ToString());

                        // The unit string is reduced only when a unit system name is given, so it
                        // must already exist in the units manager before reduction; otherwise the
                        // units are kept exactly as passed.
                        this.Units = UnitsManager.ReduceUnitStringForUnitSystem(this.Units, QuantityName, melmedexUnitSystemType.ToString());
                    }

                    fullType = "Melmedex.Core.Units.Quantity, Melviren.Core";
                    // InitialValue must be a boxed Double here; an int or string value makes this
                    // cast throw InvalidCastException before the parameter is created.
                    InitialValue = new Quantity((Double)InitialValue, this.Units);

                    break;

                case ParameterType.eSimulationParameterInteger:
                    fullType = "System.Int32";
                    break;

                case ParameterType.eSimulationParameterString:
                    fullType = "System.String";
                    break;

                case ParameterType.eSimulationParameterBool:
                    bIsBoolPropertyType = true;
                    fullType = "System.Int32"; // Since we store it as an int
                    // Booleans are stored as Int32 with true as -1 and false as 0, which is why
                    // the Min and Max specs below are -1 and 0 rather than 0 and 1.
                    if ((bool)InitialValue)
                        InitialValue = -1;
                    else InitialValue = 0;
                    break;

                default:
                    throw new CommandArgumentException(Melmedex.Core.Locale.Message.Format("Invalid argument for Parameter Type"));
            }

            var parameterFolder = context.Project.GetContainerObject(containerRef, SimulationStringConstants.szMagicKey);

            var dataContainer = parameterFolder as DataObjectContainer;

            DynamicParameterObject parameter;

            // Only the object construction runs under the container write lock; the value specs
            // and property writes that follow are made after the lock is released.
            using (context.ContainerWriteLock(containerRef))
            {
                parameter = new DynamicParameterObject(fullType, this.ParameterId, dataContainer, this.Access, InitialValue);
            }

            if (bIsBoolPropertyType == true)
            {
                //Create a combination box for booleans with min and max is used here:
                parameter.TypeSpec.SetValueSpecProperty("Min", "-1");
                parameter.TypeSpec.SetValueSpecProperty("Max", "0");
            }

            if (!String.IsNullOrEmpty(this.QuantityName))
            {
                parameter.TypeSpec.SetValueSpecProperty("QuantityName", QuantityName);
            }
            else if (String.IsNullOrEmpty(this.Units) && this.Type == ParameterType.eSimulationParameterDouble)
            {
                parameter.TypeSpec.SetValueSpecProperty("QuantityName", "Dimensionless");
            }

            // The output is optional, so the reference is set only when a caller supplied one.
            CreatedParameterDataReference?.Set(parameter.GetDataReference());

            // An empty expression is turned into null before it is handed to the parameter
            // command.
            if (this.Expression == "")
            {
                this.Expression = null;
            }

            //Update on the DataModel side
            if (this.Access == ParameterAccess.eSimulationParameterOutput)
            {
                // The boolean argument differs between the two calls: true for outputs, false for
                // inputs; all other arguments are the same.
                parameter.ParamDataRef = DesignXplorer.ClientCreateParameterCommand.InvokeAndWait( context, parameter.GetDataReference(), "Value", true,
                                                                                          this.Expression, this.Name, this.ExpressionId);
            }
            else
            {
                parameter.ParamDataRef = DesignXplorer.ClientCreateParameterCommand.InvokeAndWait( context, parameter.GetDataReference(), "Value", false,
                                                                                           this.Expression, this.Name, this.ExpressionId);
            }
            
            // These properties are written only after ParamDataRef is set, so
            // FrameworkParameterReference holds the reference returned by the parameter command.
            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "Name", this.Name);

            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "Type", this.Type);

            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "WorkbenchParameterId", this.ParameterId);

            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "Access", this.Access);

            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "FolderDSId", this.FolderDSId);

            DataModelHelper.SetProperty(context, parameter.GetDataReference(), "FrameworkParameterReference", parameter.ParamDataRef);

            AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Info, String.Format("Creating parameter: {0} - {1}", this.Name, parameter.ParamDataRef.DataIdentifier));
        }

        /// <summary>
        /// Looks up the "MechanicalModel" entity in the parameter's container.
        /// </summary>
        private DataReference getModelRef(IFullContext context)
        {
            DataContainerReference containerRef = ParameterHelper.GetContainerForParameter(context, FolderDSId, SimulationConnection);

            var DataSourceHelper = new DataSourceHelper(context);

            var modelRef = DataSourceHelper.GetEntity(containerRef, "MechanicalModel");
            
            return modelRef;
        }

        private void MakeSureUnitSystemIsCreated(IProtectedContext context, String UnitSystemName)
        {
            // The name list is copied once and checked for the requested system, which is created
            // only if absent, so repeated calls do not create it again.
            List<String> unitSystemNames =
                new List<string>(Melmedex.Core.Units.UnitsManager.GetUnitSystemNames());

            if (!unitSystemNames.Contains(UnitSystemName))
            {
                CreateUnitSystemCommand.InvokeAndWait(context, UnitSystemName);
            }
        }


    }
}
