using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.AQWA.DataModel.Parameters;
using Melmedex.AQWA.Commands.HelperClasses;
using Melmedex.Core.Units;
using Melmedex.Math;

namespace Melmedex.AQWA.Commands.Parameters
{
    [Command("SetOutputParameter",
        Namespace = "AQWA",
        Exposure = ExposureLevel.Internal)]
    public class SetOutputParameter : CommandHelper
    {
        /// <summary>
        /// Generated member
        /// </summary>
        #region Generated member
        [Parameter]
        public string ParameterId;
        [Parameter]
        public object Value;
        [Parameter]
        public string Units;
        /// <summary>
        /// A reference to the addin collections manager object for the model
        /// </summary>
        [Parameter]
        public DataReference SimulationConnection;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]

 public bool _IsArgListProcessed_;

        /// <summary>
        /// SpecifiedArguments is the list of arguments that have been specified
        /// </summary>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
         private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public SetOutputParameter()
        {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(String paramName)
        {
            if (paramName.Length == 0)
            {
                return 
@"<summary>
 
 </summary>";
            }
            if (paramName == "ParameterId")
            {
                return
@"";
            }
            if (paramName == "Value")
            {
                return
@"";
            }
            if (paramName == "Units")
            {
                return
@"";
            }
            if (paramName == "SimulationConnection")
            {
                return
@"A reference to the addin collections manager object for the model";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetOutputParameter Create() { return new SetOutputParameter(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetOutputParameter Create(String ParameterId, Object Value, String Units, DataReference SimulationConnection)
        {
            var command = new SetOutputParameter();
            command.SetParameterId(ParameterId);
            command.SetValue(Value);
            command.SetUnits(Units);
            command.SetSimulationConnection(SimulationConnection);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetParameterId(String new_ParameterId) {
            ParameterId = new_ParameterId;
            _arguments_.Add("ParameterId");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetValue(Object new_Value) {
            Value = new_Value;
            _arguments_.Add("Value");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetUnits(String new_Units) {
            Units = new_Units;
            _arguments_.Add("Units");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetSimulationConnection(DataReference new_SimulationConnection) {
            SimulationConnection = new_SimulationConnection;
            _arguments_.Add("SimulationConnection");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context) { context.InvokeAsync(this).Wait(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context) { return context.InvokeAsync(this); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context) { context.InvokeAsync(progressMonitor, this).Wait(); }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context) { return context.InvokeAsync(progressMonitor, this); }

        #endregion Generated member

        public override void ExecuteCommand(IFullContext context)
        {
            if (string.IsNullOrEmpty(ParameterId))
            {
                Console.WriteLine(Message.Format("Cannot change output parameter value in AQWA addin because parameter id is null or empty."));
                return;
            }
            DynamicParameterObject parameter = ParameterHelper.FindAQWAParameter(context, ParameterId, SimulationConnection);
            if (parameter == null)
            {
                Console.WriteLine(Message.Format("Cannot change output parameter value in AQWA addin because parameter id is not found."));
                return;
            }
            ParameterAccess access = context.GetProperty<ParameterAccess>(parameter.GetDataReference(), "Access");
            if (access != ParameterAccess.eAQWAParameterOutput)
            {
                Console.WriteLine(Message.Format("Error in SetOutputParameter, Parameter for ParameterId is not an Output parameter."));
                return;
            }
            ParameterType type = context.GetProperty<ParameterType>(parameter.GetDataReference(), "Type");
            var oldValue = context.GetProperty<object>(parameter.GetDataReference(), "Value");
            if ((type == ParameterType.eAQWAParameterInteger && (int)oldValue != (int)this.Value) ||
                (type == ParameterType.eAQWAParameterString && (string)oldValue != (string)this.Value))
            {
                context.SetProperty<object>(parameter.GetDataReference(), "Value", this.Value);
            }
            else if (type == ParameterType.eAQWAParameterDouble &&
                !Melmedex.Math.Compare.EqualRelative(((Quantity)oldValue).Value, (double)Value))
            {
                DataReference p = parameter.GetDataReference();
                Quantity q = context.GetProperty<Quantity>(p, "Value");
                Quantity thisValue = new Quantity((double)(this.Value), this.Units);
                thisValue = thisValue.ConvertUnit(q.Unit);
                context.SetProperty<Quantity>(p, "Value", thisValue);
                context.SetProperty<bool>(p, "IsParameterValueModified", true);
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
        }
    }
}
