using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Simulation.Core.DataModel.Parameters;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Units;
using System.Diagnostics.Contracts;
namespace Melmedex.Simulation.Core.Commands.Parameters
{
    [Command("SetOutputParameter", Namespace = "Mechanical", Exposure = ExposureLevel.eInternal)]
    public class SetOutputParameter : CommandHelper
    {
        [Parameter]
        public string ParameterId;
        [Parameter]
        public Object Value;
        [Parameter]
        public string Units;

        [Parameter]
        public int FolderDSId;

        /// <summary>
        /// A reference to the addin collections manager object for the model
        /// </summary>
        [Parameter]
        public DataReference SimulationConnection;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public override void ExecuteCommand(IFullContext context)
        {
            if (String.IsNullOrEmpty(ParameterId))
            {
                throw new InvalidOperationException(Message.Format("Cannot change output parameter value in Mechanical addin because parameter id is null or empty."));
            }
            DynamicParameterObject dpo = ParameterHelper.FindSimulationParameter(context, ParameterId, SimulationConnection);
            if (dpo == null)
            {
                //It is possible this code could be reached from the SDK examples if you are doing code edit on the mechanical addin or making a mistake
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Warning, "Cannot find parameter for id: " + ParameterId + " in SetOutputParameter command.");
                return;
            }
            else
            {
                //Has workflow moved to another folder? Was the parameter defined to a different sim name the last time?
                if (FolderDSId != -1 && !ParameterHelper.IsParameterInTheCorrectContainer(dpo, FolderDSId, SimulationConnection))
                {
                    ParameterHelper.MoveParameterToCorrectContainer(dpo, FolderDSId, SimulationConnection);
                    dpo = ParameterHelper.FindSimulationParameter(context, ParameterId, SimulationConnection);
                    if (dpo == null)
                    {
                        AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Warning, "Cannot find moved parameter for id: " + ParameterId + " in SetOutputParameter command.");
                        return;
                    }
                }
            }

            ParameterAccess access = DataModelHelper.GetProperty<ParameterAccess>(context, dpo.GetDataReference(), "Access");
            if (access != ParameterAccess.eSimulationParameterOutput)
            {
                throw new CommandArgumentException(Message.Format("Error in SetOutputParameter, Parameter for ParameterId is not an Output parameter."));
            }

            //Only write the property if changed. Writing properties of type Number can cause unwanted log messages for unchanged output parameters.
            ParameterType type = DataModelHelper.GetProperty<ParameterType>(context, dpo.GetDataReference(), "Type");
            Object oldValue = DataModelHelper.GetProperty<Object>(context, dpo.GetDataReference(), "Value");
            if ((type == ParameterType.eSimulationParameterInteger && (int)oldValue != (int)Value)
                || (type == ParameterType.eSimulationParameterString && (String)oldValue != (String)Value))
            {
                DataModelHelper.SetProperty<Object>(context, dpo.GetDataReference(), "Value", Value);
                return;
            }
            if (type == ParameterType.eSimulationParameterFloat)
            {
                var objRef = dpo.GetDataReference();
                //If no units, that means to set it in the current unit system of the parameter
                Quantity oldValueQuantity = DataModelHelper.GetProperty<Quantity>(context, objRef, "Value");
                Quantity q = new Quantity((double)Value, Units);
                if (!string.IsNullOrEmpty(q.Unit))
                {
                    q = q.ConvertUnit(oldValueQuantity.Unit);
                }
                if (!Melmedex.Math.Compare.EqualRelative(oldValueQuantity.Value, q.Value))
                {
                    DataModelHelper.SetProperty<Quantity>(context, objRef, "Value", q);
                }
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            SetOutputParameter command = Create(ParameterId, Value, Units, FolderDSId, SimulationConnection);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetOutputParameter Create()
        {
            return new SetOutputParameter();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetOutputParameter Create(string ParameterId, object Value, string Units, int FolderDSId, DataReference SimulationConnection)
        {
            return new SetOutputParameter()
                .SetParameterId(ParameterId)
                .SetValue(Value)
                .SetUnits(Units)
                .SetFolderDSId(FolderDSId)
                .SetSimulationConnection(SimulationConnection);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetParameterId(string new_ParameterId)
        {
            ParameterId = new_ParameterId;
            _arguments_.Add("ParameterId");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetValue(object new_Value)
        {
            Value = new_Value;
            _arguments_.Add("Value");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetUnits(string new_Units)
        {
            Units = new_Units;
            _arguments_.Add("Units");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetFolderDSId(int new_FolderDSId)
        {
            FolderDSId = new_FolderDSId;
            _arguments_.Add("FolderDSId");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetOutputParameter SetSimulationConnection(DataReference new_SimulationConnection)
        {
            SimulationConnection = new_SimulationConnection;
            _arguments_.Add("SimulationConnection");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n \r\n </summary>";
            }
            if (paramName == "ParameterId" || paramName == "Value" || paramName == "Units" || paramName == "FolderDSId")
            {
                return "";
            }
            if (paramName == "SimulationConnection")
            {
                return "A reference to the addin collections manager object for the model";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

    }
}
