#pragma warning disable 1591

namespace Melmedex.ExternalModel.Core.Commands
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetUnitSystemInvoker
    {
        public static string Name = "SetUnitSystem";

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty, System.String System, System.Boolean SetLengthUnit)
        {
            SetUnitSystemInvoker obj = new SetUnitSystemInvoker();
            obj.SetFileDataProperty(FileDataProperty);
            obj.SetSystem(System);
            obj.SetSetLengthUnit(SetLengthUnit);
            
            return context.InvokeAsync(SetUnitSystemInvoker.Name, obj._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty, System.String System, System.Boolean SetLengthUnit)
        {
            SetUnitSystemInvoker obj = new SetUnitSystemInvoker();
            obj.SetFileDataProperty(FileDataProperty);
            obj.SetSystem(System);
            obj.SetSetLengthUnit(SetLengthUnit);
            
            context.InvokeAsync(SetUnitSystemInvoker.Name, obj._args).Wait();
        }
        
        public static SetUnitSystemInvoker Create()
        {
            return new SetUnitSystemInvoker();
        }
        
        public SetUnitSystemInvoker SetFileDataProperty(DataReference FileDataProperty)
        {
            _args[nameof(FileDataProperty)] = FileDataProperty;
            return this;
        }
        
        public SetUnitSystemInvoker SetSystem(System.String System)
        {
            _args[nameof(System)] = System;
            return this;
        }
        
        public SetUnitSystemInvoker SetSetLengthUnit(System.Boolean SetLengthUnit)
        {
            _args[nameof(SetLengthUnit)] = SetLengthUnit;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(SetUnitSystemInvoker.Name, _args).Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetUnitSystemInvoker.Name, _args);
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}

#pragma warning restore 1591
