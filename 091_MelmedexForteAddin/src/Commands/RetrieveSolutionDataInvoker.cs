using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using System;
using Number = System.Double;

namespace Melmedex.ForteAddin.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RetrieveSolutionDataInvoker
    {
        public static string Name = "RetrieveSolutionData";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var commandInvoker = new RetrieveSolutionDataInvoker();
            commandInvoker.SetEntity(Entity);
            commandInvoker.SetConnectionKey(ConnectionKey);
            Output<DataReference> Data = new Output<DataReference>();
            commandInvoker.SetData(Data);
            context.InvokeAsync(Name, commandInvoker._args);
            return Data;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
        {
            var commandInvoker = new RetrieveSolutionDataInvoker();
            commandInvoker.SetEntity(Entity);
            commandInvoker.SetConnectionKey(ConnectionKey);
            Output<DataReference> Data = new Output<DataReference>();
            commandInvoker.SetData(Data);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
            return Data.Get();
        }

        public static RetrieveSolutionDataInvoker Create()
        {
            return new RetrieveSolutionDataInvoker();
        }

        public RetrieveSolutionDataInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public RetrieveSolutionDataInvoker SetConnectionKey(object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
            return this;
        }

        public RetrieveSolutionDataInvoker SetData(Output<DataReference> Data)
        {
            _args["Data"] = Data;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
