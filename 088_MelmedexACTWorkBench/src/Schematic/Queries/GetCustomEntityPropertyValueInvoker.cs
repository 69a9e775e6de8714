namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCustomEntityPropertyValueInvoker
    {
        public static string Name = "GetCustomEntityPropertyValue";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public GetCustomEntityPropertyValueInvoker()
        {
        }

        public static Output<object> InvokeAsync(IQueryContext context, DataReference Entity, string PropertyName)
        {
            GetCustomEntityPropertyValueInvoker invoker = new GetCustomEntityPropertyValueInvoker();
            invoker.SetEntity(Entity);
            invoker.SetPropertyName(PropertyName);
            Output<object> value = new Output<object>();
            invoker.SetValue(value);
            context.InvokeAsync(Name, invoker._args);
            return value;
        }

        public static object InvokeAndWait(IQueryContext context, DataReference Entity, string PropertyName)
        {
            GetCustomEntityPropertyValueInvoker invoker = new GetCustomEntityPropertyValueInvoker();
            invoker.SetEntity(Entity);
            invoker.SetPropertyName(PropertyName);
            Output<object> value = new Output<object>();
            invoker.SetValue(value);
            context.InvokeAsync(Name, invoker._args).Wait();
            return value.Get();
        }

        public static GetCustomEntityPropertyValueInvoker Create()
        {
            return new GetCustomEntityPropertyValueInvoker();
        }

        public GetCustomEntityPropertyValueInvoker SetEntity(DataReference Entity)
        {
            ((Dictionary<string, object>)_args)["Entity"] = Entity;
            return this;
        }

        public GetCustomEntityPropertyValueInvoker SetPropertyName(string PropertyName)
        {
            ((Dictionary<string, object>)_args)["PropertyName"] = PropertyName;
            return this;
        }

        public GetCustomEntityPropertyValueInvoker SetValue(Output<object> Value)
        {
            ((Dictionary<string, object>)_args)["Value"] = Value;
            return this;
        }

        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
