#pragma warning disable 0108

using System;
using System.CodeDom.Compiler;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetTransferDataValueInvoker
    {
        public static Output<object> InvokeAsync(IQueryContext context, DataReference TransferData, string Key)
        {
            var invoker = new GetTransferDataValueInvoker();
            invoker.SetTransferData(TransferData);
            invoker.SetKey(Key);
            var result_Value = new Output<object>();
            invoker.SetValue(result_Value);
            context.InvokeAsync(Name, invoker._args);
            return result_Value;
        }

        public static object InvokeAndWait(IQueryContext context, DataReference TransferData, string Key)
        {
            var invoker = new GetTransferDataValueInvoker();
            invoker.SetTransferData(TransferData);
            invoker.SetKey(Key);
            var result_Value = new Output<object>();
            invoker.SetValue(result_Value);
            context.InvokeAsync(Name, invoker._args).Wait();
            return result_Value.Get();
        }

        public static GetTransferDataValueInvoker Create()
        {
            return new GetTransferDataValueInvoker();
        }

        public GetTransferDataValueInvoker SetTransferData(DataReference TransferData)
        {
            _args["TransferData"] = TransferData;
            return this;
        }

        public GetTransferDataValueInvoker SetKey(string Key)
        {
            _args["Key"] = Key;
            return this;
        }

        public GetTransferDataValueInvoker SetValue(Output<Object> Value)
        {
            _args["Value"] = Value;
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

        ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "GetTransferDataValue";
    }
}
