using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.ACT.WorkBench.Schematic.Commands;
using System;
using System.Collections.Generic;
using Melmedex.ACT.WorkBench;

namespace Melmedex.ACT.WorkBench.Schematic.Commands
{
    #region SetTransferDataValueCommand

    [global::Melmedex.Core.Commands.CommandAttribute("SetTransferDataValue", Namespace="ACT")]
    public class SetTransferDataValueCommand: ICommand
    {
        #region Static Members

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            context.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true }, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            context.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            var configGeneric = invokeConfiguration.Clone();
            configGeneric.WillBeWaitedFor = true;

            context.InvokeAsync(configGeneric, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            CurrentContext.AsCommandContext.InvokeAsync(new InvokeConfiguration() { WillBeWaitedFor = true }, command).Wait();
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            var configGeneric = invokeConfiguration.Clone();
            configGeneric.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(configGeneric, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetTransferDataValueCommand Create()
        {
            return new SetTransferDataValueCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SetTransferDataValueCommand Create(global::Melmedex.Core.DataModel.DataReference Entity, global::System.String PropertyName, global::System.Object Value)
        {
            var command = new SetTransferDataValueCommand();
            command.SetEntity(Entity);
            command.SetPropertyName(PropertyName);
            command.SetValue(Value);
            return command;
        }
        #endregion

        #region Execution

        public void Execute(IFullContext context)
        {
            Dictionary<string, object> dict;
            using (context.ContainerWriteLock(Entity.Container))
            {
                dict = (Dictionary<string, object>)context.Project.GetProperty(Entity, "TransferData");

                if (dict.ContainsKey(PropertyName))
                    dict[PropertyName] = Value;
                else
                    dict.Add(PropertyName, Value);

                context.Project.SetProperty(Entity, "TransferData", dict);
            }
        }

        #endregion

        #region Setters

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetTransferDataValueCommand SetEntity(global::Melmedex.Core.DataModel.DataReference new_Entity)
        {
            Entity = new_Entity;
            _arguments_.Add("Entity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetTransferDataValueCommand SetPropertyName(global::System.String new_PropertyName)
        {
            PropertyName = new_PropertyName;
            _arguments_.Add("PropertyName");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SetTransferDataValueCommand SetValue(global::System.Object new_Value)
        {
            Value = new_Value;
            _arguments_.Add("Value");
            return this;
        }

        #endregion

        #region Command Parameters

        [ParameterAttribute]
        public global::Melmedex.Core.DataModel.DataReference Entity;

        [ParameterAttribute]
        public global::System.String PropertyName;

        [ParameterAttribute]
        public global::System.Object Value;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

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
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
                return @"<summary>
 This command sets the value for a given property in an entity's data transfer data dictionary
 </summary>";
            if (paramName == "Entity")
                return @"The reference to the entity.";
            if (paramName == "PropertyName")
                return @"The property name.";
            if (paramName == "Value")
                return @"The new property value";
            return null;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get {
                if (_argumentsList_ == null) _argumentsList_ = new System.Collections.Generic.List<string>();
                return _argumentsList_;
            }
        }

        #endregion
    }

    #endregion
}
