using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using System;
using System.CodeDom.Compiler;
using Melviren.Simulation.RemoteItf;
using Microsoft.Win32;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class WriteSetupDataInvoker
    {
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference Setup, System.String SetupDataType)
        {
            WriteSetupDataInvoker invoker = new WriteSetupDataInvoker();
            invoker.SetSetup(Setup);
            invoker.SetSetupDataType(SetupDataType);
            Output<DataReference> outputwrapper = new Output<DataReference>();
            invoker.SetSetupData(outputwrapper);
            context.InvokeAsync(Name, invoker._args);
            return outputwrapper;
        }

        public static DataReference InvokeAndWait(IProtectedContext context, DataContainerReference Setup, System.String SetupDataType)
        {
            WriteSetupDataInvoker invoker = new WriteSetupDataInvoker();
            invoker.SetSetup(Setup);
            invoker.SetSetupDataType(SetupDataType);
            Output<DataReference> outputwrapper = new Output<DataReference>();
            invoker.SetSetupData(outputwrapper);
            context.InvokeAsync(Name, invoker._args).Wait();
            return outputwrapper.Get();
        }

        public static WriteSetupDataInvoker Create()
        {
            return new WriteSetupDataInvoker();
        }

        public static System.String Name = "WriteSetupData";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public WriteSetupDataInvoker SetSetup(DataContainerReference Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }

        public WriteSetupDataInvoker SetSetupDataType(System.String SetupDataType)
        {
            _args["SetupDataType"] = SetupDataType;
            return this;
        }

        public WriteSetupDataInvoker SetSetupData(Output<DataReference> SetupData)
        {
            _args["SetupData"] = SetupData;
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
