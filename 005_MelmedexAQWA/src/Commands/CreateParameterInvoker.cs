using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This class exists for convenient invocation of the `CreateParameter` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateParameterInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="Name">The name to be given to the parameter</param>
        /// <param name="ParameterId">A unique string defining the ID to be set for the parameter (Auto_&lt;Incremented value&gt; if left empty)</param>
        /// <param name="FolderDSId">DesignSpace ID denoting the parent folder. Use "ModelParameters" to set this parameter as a direct child of the model.</param>
        /// <param name="Access">Parameter type used for setting whether a derived parameter will allow writeback</param>
        /// <param name="Type">The type of parameter being defined: A control parameter being set from AQWA, The linked parameter from CAD, or an expression parameter (derived from existing quantity provider parameters)</param>
        /// <param name="InitialValue">The initial value of the parameter to be set</param>
        /// <param name="Units">The internal units expected for the parameter to be set (only used for quantityprovider parameters)</param>
        /// <param name="CreatedParameterDataReference">Datamodel reference created to the parameter after being created</param>
        /// <param name="ModelRef">Reference to the Schematic Model that the parameter will be stored in</param>
        /// <param name="QuantityName">Quantity Name for UnitConversion</param>
        /// <param name="UnitSystemName">Name used to reference a UnitsSystem</param>
        /// <param name="ExpressionId">The unique ID of the expression being defined (used for derived parameters).</param>
        /// <param name="Expression">An expression to be evaluated that allows input to the setup for setting a value to the parameter from other parameters (for derived parameters)</param>
        /// <param name="MaxVal">Maximum value that can be set for the parameter</param>
        /// <param name="MinVal">Minimum value that can be set for the parameter</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            string Name,
            string ParameterId,
            string FolderDSId,
            object Access,
            object Type,
            object InitialValue,
            string Units,
            Output<Melmedex.Core.DataModel.DataReference> CreatedParameterDataReference,
            Melmedex.Core.DataModel.DataReference ModelRef,
            string QuantityName,
            string UnitSystemName,
            string ExpressionId,
            string Expression,
            double MaxVal,
            double MinVal)
        {
            CreateParameterInvoker invoker = new CreateParameterInvoker();
            invoker.SetName(Name);
            invoker.SetParameterId(ParameterId);
            invoker.SetFolderDSId(FolderDSId);
            invoker.SetAccess(Access);
            invoker.SetType(Type);
            invoker.SetInitialValue(InitialValue);
            invoker.SetUnits(Units);
            invoker.SetCreatedParameterDataReference(CreatedParameterDataReference);
            invoker.SetModelRef(ModelRef);
            invoker.SetQuantityName(QuantityName);
            invoker.SetUnitSystemName(UnitSystemName);
            invoker.SetExpressionId(ExpressionId);
            invoker.SetExpression(Expression);
            invoker.SetMaxVal(MaxVal);
            invoker.SetMinVal(MinVal);
            return context.InvokeAsync(CreateParameterInvoker.Name, invoker._args);
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="Name">The name to be given to the parameter</param>
        /// <param name="ParameterId">A unique string defining the ID to be set for the parameter (Auto_&lt;Incremented value&gt; if left empty)</param>
        /// <param name="FolderDSId">DesignSpace ID denoting the parent folder. Use "ModelParameters" to set this parameter as a direct child of the model.</param>
        /// <param name="Access">Parameter type used for setting whether a derived parameter will allow writeback</param>
        /// <param name="Type">The type of parameter being defined: A control parameter being set from AQWA, The linked parameter from CAD, or an expression parameter (derived from existing quantity provider parameters)</param>
        /// <param name="InitialValue">The initial value of the parameter to be set</param>
        /// <param name="Units">The internal units expected for the parameter to be set (only used for quantityprovider parameters)</param>
        /// <param name="CreatedParameterDataReference">Datamodel reference created to the parameter after being created</param>
        /// <param name="ModelRef">Reference to the Schematic Model that the parameter will be stored in</param>
        /// <param name="QuantityName">Quantity Name for UnitConversion</param>
        /// <param name="UnitSystemName">Name used to reference a UnitsSystem</param>
        /// <param name="ExpressionId">The unique ID of the expression being defined (used for derived parameters).</param>
        /// <param name="Expression">An expression to be evaluated that allows input to the setup for setting a value to the parameter from other parameters (for derived parameters)</param>
        /// <param name="MaxVal">Maximum value that can be set for the parameter</param>
        /// <param name="MinVal">Minimum value that can be set for the parameter</param>
        public static void InvokeAndWait(IProtectedContext context,
            string Name,
            string ParameterId,
            string FolderDSId,
            object Access,
            object Type,
            object InitialValue,
            string Units,
            Output<Melmedex.Core.DataModel.DataReference> CreatedParameterDataReference,
            Melmedex.Core.DataModel.DataReference ModelRef,
            string QuantityName,
            string UnitSystemName,
            string ExpressionId,
            string Expression,
            double MaxVal,
            double MinVal)
        {
            CreateParameterInvoker invoker = new CreateParameterInvoker();
            invoker.SetName(Name);
            invoker.SetParameterId(ParameterId);
            invoker.SetFolderDSId(FolderDSId);
            invoker.SetAccess(Access);
            invoker.SetType(Type);
            invoker.SetInitialValue(InitialValue);
            invoker.SetUnits(Units);
            invoker.SetCreatedParameterDataReference(CreatedParameterDataReference);
            invoker.SetModelRef(ModelRef);
            invoker.SetQuantityName(QuantityName);
            invoker.SetUnitSystemName(UnitSystemName);
            invoker.SetExpressionId(ExpressionId);
            invoker.SetExpression(Expression);
            invoker.SetMaxVal(MaxVal);
            invoker.SetMinVal(MinVal);
            context.InvokeAsync(CreateParameterInvoker.Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static CreateParameterInvoker Create()
        {
            return new CreateParameterInvoker();
        }

        /// <summary>
        /// This method sets the value for the named property 'Name'.
        /// The name to be given to the parameter
        /// </summary>
        public CreateParameterInvoker SetName(string Name)
        {
            _args["Name"] = Name;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'ParameterId'.
        /// A unique string defining the ID to be set for the parameter (Auto_&lt;Incremented value&gt; if left empty)
        /// </summary>
        public CreateParameterInvoker SetParameterId(string ParameterId)
        {
            _args["ParameterId"] = ParameterId;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'FolderDSId'.
        /// DesignSpace ID denoting the parent folder. Use "ModelParameters" to set this parameter as a direct child of the model.
        /// </summary>
        public CreateParameterInvoker SetFolderDSId(string FolderDSId)
        {
            _args["FolderDSId"] = FolderDSId;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'Access'.
        /// Parameter type used for setting whether a derived parameter will allow writeback
        /// </summary>
        public CreateParameterInvoker SetAccess(object Access)
        {
            _args["Access"] = Access;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'Type'.
        /// The type of parameter being defined: A control parameter being set from AQWA, The linked parameter from CAD, or an expression parameter (derived from existing quantity provider parameters)
        /// </summary>
        public CreateParameterInvoker SetType(object Type)
        {
            _args["Type"] = Type;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'InitialValue'.
        /// The initial value of the parameter to be set
        /// </summary>
        public CreateParameterInvoker SetInitialValue(object InitialValue)
        {
            _args["InitialValue"] = InitialValue;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'Units'.
        /// The internal units expected for the parameter to be set (only used for quantityprovider parameters)
        /// </summary>
        public CreateParameterInvoker SetUnits(string Units)
        {
            _args["Units"] = Units;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'CreatedParameterDataReference'.
        /// Datamodel reference created to the parameter after being created
        /// </summary>
        public CreateParameterInvoker SetCreatedParameterDataReference(Output<Melmedex.Core.DataModel.DataReference> CreatedParameterDataReference)
        {
            _args["CreatedParameterDataReference"] = CreatedParameterDataReference;
            return this;
        }

        /// <summary>
        /// This method sets the value for the named property 'ModelRef'.
        /// Reference to the Schematic Model that the parameter will be stored in
        /// </summary>
        public CreateParameterInvoker SetModelRef(Melmedex.Core.DataModel.DataReference ModelRef)
        {
            _args["ModelRef"] = ModelRef;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'QuantityName'.
        /// Quantity Name for UnitConversion
        /// </summary>
        public CreateParameterInvoker SetQuantityName(string QuantityName)
        {
            _args["QuantityName"] = QuantityName;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'UnitSystemName'.
        /// Name used to reference a UnitsSystem
        /// </summary>
        public CreateParameterInvoker SetUnitSystemName(string UnitSystemName)
        {
            _args["UnitSystemName"] = UnitSystemName;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'ExpressionId'.
        /// The unique ID of the expression being defined (used for derived parameters).
        /// </summary>
        public CreateParameterInvoker SetExpressionId(string ExpressionId)
        {
            _args["ExpressionId"] = ExpressionId;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'Expression'.
        /// An expression to be evaluated that allows input to the setup for setting a value to the parameter from other parameters (for derived parameters)
        /// </summary>
        public CreateParameterInvoker SetExpression(string Expression)
        {
            _args["Expression"] = Expression;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'MaxVal'.
        /// Maximum value that can be set for the parameter
        /// </summary>
        public CreateParameterInvoker SetMaxVal(double MaxVal)
        {
            _args["MaxVal"] = MaxVal;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'MinVal'.
        /// Minimum value that can be set for the parameter
        /// </summary>
        public CreateParameterInvoker SetMinVal(double MinVal)
        {
            _args["MinVal"] = MinVal;
            return this;
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <param name="context">Context used to invoke the command.</param>
        public CommandAsyncResult InvokeAsync(
            IProtectedContext context)
        {
            return context.InvokeAsync(
                Name,
                _args);
        }

        /// <summary>
        /// The name of the command being wrapped.
        /// </summary>
        public static string Name = "CreateParameter";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
