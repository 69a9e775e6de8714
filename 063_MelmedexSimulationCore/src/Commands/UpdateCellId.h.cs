using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melviren.Simulation.RemoteItf;
using Microsoft.Win32;

namespace Melmedex.Simulation.Core.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateCellIdInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Model, System.Collections.Generic.Dictionary<System.String,System.Collections.Generic.Dictionary<System.String,System.String>> ContainerNameCellIdDictionary)
        {
            UpdateCellIdInvoker invoker = new UpdateCellIdInvoker();
            invoker.SetModel(Model);
            invoker.SetContainerNameCellIdDictionary(ContainerNameCellIdDictionary);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Model, System.Collections.Generic.Dictionary<System.String,System.Collections.Generic.Dictionary<System.String,System.String>> ContainerNameCellIdDictionary)
        {
            UpdateCellIdInvoker invoker = new UpdateCellIdInvoker();
            invoker.SetModel(Model);
            invoker.SetContainerNameCellIdDictionary(ContainerNameCellIdDictionary);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static UpdateCellIdInvoker Create()
        {
            return new UpdateCellIdInvoker();
        }

        public static System.String Name = "UpdateCellId";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public UpdateCellIdInvoker SetModel(DataContainerReference Model)
        {
            _args["Model"] = Model;
            return this;
        }

        public UpdateCellIdInvoker SetContainerNameCellIdDictionary(System.Collections.Generic.Dictionary<System.String,System.Collections.Generic.Dictionary<System.String,System.String>> ContainerNameCellIdDictionary)
        {
            _args["ContainerNameCellIdDictionary"] = ContainerNameCellIdDictionary;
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
