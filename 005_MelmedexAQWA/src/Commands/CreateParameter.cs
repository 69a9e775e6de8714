using System;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Locale;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.Reflection;
using Melmedex.Core.DataModel;
using Melmedex.Utilities.Collections;
using Melmedex.AQWA.DataModel.Parameters;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Units;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Units.Commands;
using Melmedex.ParameterManager.Commands;


namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// A command for the AQWA Addin that creates a parameter by adding a new data object to the AQWA data model
    /// and then parameterizing the value property of this data object.
    /// </summary>
    [Command(Exposure = ExposureLevel.System, Namespace = "AQWA")]
    public class CreateParameter : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// The readable name of the parameters
        /// </summary>
        [Parameter()]
        public string Name;
        /// <summary>
        /// The GUID from WB, to uniquely identify the parameter
        /// </summary>
        [Parameter()]
        public string ParameterId;
        /// <summary>
        /// The model id, for the model that this parameter is created under
        /// </summary>
        [Parameter()]
        public string FolderDSId;
        /// <summary>
        /// Whether the parameter is an input or output
        /// </summary>
        [Parameter()]
        public ParameterAccess Access;
        /// <summary>
        /// The type of the parameter (double, int, string)
        /// </summary>
        [Parameter()]
        public ParameterType Type;
        /// <summary>
        /// The initial parameter value
        /// </summary>
        [Parameter()]
        public object InitialValue;
        /// <summary>
        /// The initial parameter value
        /// </summary>
        [Parameter(IsOptional = true)]
        public string Units;
        /// <summary>
        /// The returned reference of the AQWA data object for the parameter
        /// </summary>
        [Parameter()]
        public Output<DataReference> CreatedParameterDataReference;
        /// <summary>
        /// A reference to the addin collections manager object for the model
        /// </summary>
        [Parameter()]
        public DataReference ModelRef;
        /// <summary>
        /// The initial parameter value
        /// </summary>
        [Parameter()]
        public string QuantityName;

        /// <summary>
        /// The Unit System Name
        /// </summary>
        [Parameter()]
        public string UnitSystemName;

        [Parameter(IsOptional = true)]
        public string ExpressionId;
        [Parameter(IsOptional = true)]
        public string Expression;
        [Parameter(IsOptional = true)]
        public double MaxVal;
        [Parameter(IsOptional = true)]
        public double MinVal;

        public override void ExecuteCommand(IFullContext context)
        {
            // first check that the parameter doesn't already exist in the project, if so throw an error
            DynamicParameterObject parameterObj = ParameterHelper.FindAQWAParameter(context, this.ParameterId, this.ModelRef); // note using ParameterId here which is the WB parameter ID
            // Duplicates are detected by the WB parameter id within the given model, not by name.
            if (parameterObj == null)
            {
                this.CreateNewParameter(context);
            }
            else
            {
                // this shouldn't happen / is a bug if we end up here
                string existing_param_name = DataModelHelper.GetProperty<string>(context, parameterObj.GetDataReference(), "Name");
                // The message names the existing parameter using its stored Name property.
                throw new InvalidOperationException(Message.Format("Unable to create parameter {0}, the parameter already exists.", existing_param_name));
            }
        }

        /// <summary>
        /// Creates a new parameter.
        /// </summary>
        private void CreateNewParameter(IFullContext context)
        {
            // this may be called multiple times for a parameter depending on how many object types it is referenced under on the Mechnical side
            // also called for the FolderDSId argument = "" for non-AQWA objects
            if (FolderDSId == "")
            {
                // An empty folder id means the parameter is not tied to an AQWA object, so nothing
                // is created and CreatedParameterDataReference is left unset.
                return;
            }
            
            // the DataContainerReference may be either the solution or setup, depending on when WB requests updating / re-creating the parameter
            // find the DataContainerReference, which will be used later in the command to find to DataObjectReference by name+type 
            DataContainerReference container_ref = GetContainerForParameter(context, FolderDSId, ModelRef);
            // Without a container there is nowhere to create the data object.
            if (container_ref == null)
            {
                throw new Exception("Exception encountered: paramater container could not be found.");
            }

            string type;
            bool isBoolParam = false;

            if (!string.IsNullOrEmpty(QuantityName))
            {
                MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter convert = new MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter();
                // The quantity name is normalised before the switch because the double branch
                // passes it to ReduceUnitStringForUnitSystem and it is later stored on the value
                // spec.
                this.QuantityName = convert.GetFrameworkQuantity(QuantityName);
            }

            switch (Type)
            {
                case ParameterType.eAQWAParameterDouble:
                    // ReduceUnitStringForUnitSystem and the Quantity constructors below receive
                    // this string, so an empty string is used in place of null.
                    if (this.Units == null) // may be null, and could cause an issue later on if so, just to be safe
                    {
                        this.Units = string.Empty;
                    }
                    // converting Melmedex.Core.Units.Quantity to remove unnecessary '[ ]' chars. Otherwise this damages other valid strings with embedded '[ ]' chars
                    if (!string.IsNullOrEmpty(UnitSystemName))
                    {
                        //For consistency, convert 'standard' WBU names to those used in the Framework
                        this.UnitSystemName = this.ConvertUnitSystemName(this.UnitSystemName);
                        // The unit system must exist before units are reduced against it.
                        MakeSureUnitSystemIsCreated(context, this.UnitSystemName);
                        this.Units = Melmedex.Core.Units.UnitsManager.ReduceUnitStringForUnitSystem(this.Units, this.QuantityName, this.UnitSystemName);
                    }
                    type = "Melmedex.Core.Units.Quantity, Melviren.Core";
                    // InitialValue must arrive as a boxed double for this cast; a boxed int or
                    // string throws InvalidCastException.
                    this.InitialValue = new Quantity((double)this.InitialValue, this.Units);

                    break;
                case ParameterType.eAQWAParameterInteger:
                    type = "System.Int32";
                    break;
                case ParameterType.eAQWAParameterString:
                    type = "System.String";
                    break;
                case ParameterType.eAQWAParameterBool:
                    // A bool is stored as an int where true is -1 and false is 0, which is why the
                    // range set later is -1 to 0.
                    isBoolParam = true;            // bool values are handled as integers
                    type = typeof(int).FullName;
                    // InitialValue must be a boxed bool here or the cast throws.
                    if ((bool)this.InitialValue)
                    {
                        this.InitialValue = -1;
                    }
                    else
                    {
                        this.InitialValue = 0;
                    }
                    break;
                default:
                    // Thrown before any data object is created, so an unknown type leaves the
                    // project unchanged.
                    throw new CommandArgumentException(Message.Format("Invalid argument for Parameter Type"));
                    
            }

            // have to create the data object within a lock to get its reference - this is default framework behavior though
            DataObjectContainer dataObjectContainer = context.Project.GetContainerObject(container_ref, AQWACommandsStringConstants.MagicKey) as DataObjectContainer;
            DynamicParameterObject dynParam = null;
            // The data object is constructed under the container write lock so that its reference
            // can be obtained.
            using (context.ContainerWriteLock(container_ref))
            {
                dynParam = new DynamicParameterObject(type, ParameterId, dataObjectContainer, Access, InitialValue);
            }

            // need to handle Booleans as Integer parameters and then setting the accompanying Min and Max values
            if (isBoolParam) // bool will be false for reg ints, which are handles appropriately by default framework behavior
            {
                // Limits match the -1/0 encoding used for bools above.
                dynParam.TypeSpec.SetValueSpecProperty("Min", "-1");
                dynParam.TypeSpec.SetValueSpecProperty("Max", "0");
            }
            else if (Type.Equals(ParameterType.eAQWAParameterDouble))
            { 
                // MaxVal and MinVal are optional and default to 0, so a double with no limits
                // given gets a range of 0 to 0 in the parameter's units.
                Quantity maxQuant = new Quantity((double)MaxVal, this.Units);
                Quantity minQuant = new Quantity((double)MinVal, this.Units);
                dynParam.TypeSpec.SetValueSpecProperty("Min", minQuant);
                dynParam.TypeSpec.SetValueSpecProperty("Max", maxQuant);
            }
            if (!string.IsNullOrEmpty(QuantityName))
            {
                dynParam.TypeSpec.SetValueSpecProperty("QuantityName", QuantityName);
            }
            else if (string.IsNullOrEmpty(Units) && Type == ParameterType.eAQWAParameterDouble)
            {
                // A double with neither a quantity nor units is marked dimensionless.
                dynParam.TypeSpec.SetValueSpecProperty("QuantityName", "Dimensionless");
            }


            // The output is optional; callers that do not want the reference pass null.
            if (CreatedParameterDataReference != null)
            {
                CreatedParameterDataReference.Set(dynParam.GetDataReference());
            }
            // pass a null expression, if passed an empty string this prevents the command from connecting parameters
            if (this.Expression == "")
            {
                // An empty expression would stop the parameter being connected, so it is passed as
                // null instead.
                this.Expression = null;
            }

            // Only parameterize the Value data object property
            // a value spec doesn't need to be created for the param
            if (Access == ParameterAccess.eAQWAParameterOutput)
            {
                // The boolean argument is true only for output parameters; otherwise the call is
                // the same as the input case.
                dynParam.ParamDataRef = ClientCreateParameterCommand.InvokeAndWait(context, dynParam.GetDataReference(), "Value", true, this.Expression, this.Name, this.ExpressionId);
            }
            else
            {
                dynParam.ParamDataRef = ClientCreateParameterCommand.InvokeAndWait(context, dynParam.GetDataReference(), "Value", false, this.Expression, this.Name, this.ExpressionId);
            }

            // now set the AQWA specific properties on the parameter object
            DataModelHelper.SetProperty<string>(context, dynParam.GetDataReference(), "Name", Name); // readable name, one word, no spaces
            DataModelHelper.SetProperty<ParameterType>(context, dynParam.GetDataReference(), "Type", Type);
            // This is the id FindAQWAParameter looks up by, so it has to be set for the duplicate
            // check in ExecuteCommand to work.
            DataModelHelper.SetProperty<string>(context, dynParam.GetDataReference(), "WorkbenchParameterId", ParameterId); // parameter ID from WB, GUID 
            DataModelHelper.SetProperty<ParameterAccess>(context, dynParam.GetDataReference(), "Access", Access);
            DataModelHelper.SetProperty<string>(context, dynParam.GetDataReference(), "FolderDSId", FolderDSId);
            DataModelHelper.SetProperty<DataReference>(context, dynParam.GetDataReference(), "FrameworkParameterReference", dynParam.ParamDataRef);
        }

        /// <summary>
        /// This function iterates over the available AQWA containers and data objects and finds the container
        /// that contains the re-created parameter
        /// </summary>
        internal static DataContainerReference GetContainerForParameter(IFullContext context, string AQWAObjectHash, DataReference ModelRef)
        {
            // Tries the container types in a fixed order and stops at the first match, so a hash
            // found under a model wins over the same hash under a solution, setup or results
            // container; returns null only when all four miss.
            return GetContainerForParameter("Melmedex.AQWA.CoreAddin:AqwaModel", "StableHash", context, AQWAObjectHash, ModelRef) ??              // AQWA models
                   GetContainerForParameter("Melmedex.AQWA.CoreAddin:AqwaSolution", "StableHash", context, AQWAObjectHash, ModelRef) ??           // AQWA solutions
                   GetContainerForParameter("Melmedex.AQWA.CoreAddin:AqwaSetup", "StableHash", context, AQWAObjectHash, ModelRef) ??              // AQWA setups, default setups WB creates
                   GetContainerForParameter("Melmedex.AQWA.CoreAddin:AqwaResults", "StableHash", context, AQWAObjectHash, ModelRef);              // AQWA results, after a solution has finished
        }

        /// <summary>
        /// This function iterates over the containers of the given type that belong to the given model and finds the container
        /// that contains the re-created parameter, based on the given property. 
        /// </summary>
        internal static DataContainerReference GetContainerForParameter(string container_type, string prop_name, IFullContext context, string AQWAObjectHash, DataReference ModelRef)
        {
            DataSourceHelper dsHelper = new DataSourceHelper(context);
            foreach (DataContainerReference di in context.Project.GetContainersByType(container_type))
            {
                // Containers with no AqwaModel source cannot be tied to a model and are skipped
                // rather than failing.
                DataContainerReference model_container = dsHelper.GetSourceContainer(di, "Melmedex.AQWA.CoreAddin:AqwaModel");
                if (model_container == null)
                    continue;

                DataReference modelDataRef = dsHelper.GetEntity(model_container, "AqwaModel");
                // Skips containers whose source model is not the requested one, so an equal hash
                // inside another model in the same project is never matched.
                if (string.Compare(ModelRef.DataIdentifier.ToString(), modelDataRef.DataIdentifier.ToString()) != 0)
                    continue;

                IEnumerable<DataReference> drs = null;
                IDisposable readLock = context.ContainerReadLock(di);
                using (readLock)
                {
                    // The references are taken under the container read lock and the lock is
                    // released before properties are read; each reference's own container is then
                    // locked separately below.
                    drs = context.Project.GetAllDataReferences(di);
                }
                
                foreach (DataReference dr in drs)
                {
                    IDisposable readLock2 = ((IReadLockContainer)context).ContainerReadLock(dr.Container);
                    using (readLock2)
                    {
                        ReadOnlyDictionary<string, object> propertyDict = context.Project.GetProperties(dr);
                        if (propertyDict.ContainsKey(prop_name))
                        {
                            object result;
                            propertyDict.TryGetValue(prop_name, out result);
                            // Assumes the StableHash property is a string; a non-string value
                            // would throw here, and a null value would throw on CompareTo.
                            string prop_value = (string)result;
                            // Ordinal-insensitive culture compare is not used; CompareTo is
                            // culture-sensitive, and only an exact result of zero counts as a
                            // match.
                            if (prop_value.CompareTo(AQWAObjectHash) == 0)
                            {
                                // Returns the enclosing container, not the data object that
                                // carried the hash.
                                return di;
                            }
                        }
                    }
                }
            }
            // No container of this type under the given model holds an object with this hash.
            return null;
        }

        private DataReference getModelRef(IFullContext context)
        {
            // Throws if no container is found, since GetEntity is then given null.
            DataContainerReference container_ref = GetContainerForParameter(context, FolderDSId, ModelRef);
            DataSourceHelper dsHelper = new DataSourceHelper(context);
            DataReference crossDataRef = dsHelper.GetEntity(container_ref, "AqwaModel");
            return crossDataRef;
        }

        public override void ValidateArguments(IFullContext context)
        {
        }

        private void MakeSureUnitSystemIsCreated(IProtectedContext context, string UnitSystemName)
        {
            // The name list is taken fresh on each call, so a system created by an earlier
            // parameter is not created again.
            List<string> unitSystemNames = new List<string>(Melmedex.Core.Units.UnitsManager.GetUnitSystemNames());
            if (!unitSystemNames.Contains(UnitSystemName))
            {
                CreateUnitSystemCommand.InvokeAndWait(context, UnitSystemName);
            }
        }
		
		/// <summary>
		/// For consistency, convert 'standard' WBU names to those used in the Framework.
		/// </summary>
		private string ConvertUnitSystemName(string UnitSystemName)
        {
            switch(UnitSystemName)
            {
				// An undefined unit system falls back to SI.
				case "WBUST_Undefined":
					return "SI";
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
            }
            
            // Names not in the table, including ones already in framework form, are passed through
            // unchanged.
            return UnitSystemName;
        }
    
    }
}
