using Melmedex.Core.Commands;
using Melmedex.Core.Converters;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.NameServer;
using Melmedex.Core.Rpc;
using Melmedex.Core.Rpc.Converters;
using Melmedex.Core.Statements.ScriptExpressions;
using Melmedex.Core.Units;
using Melmedex.Core.Utilities;
using Melmedex.Core.Work;
using Melmedex.RemoteControl;
using Melmedex.Services.Jobs;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using Melmedex.Common.UiCore;
using MelmedexWB = Melmedex.Wfc.RemoteProcedureCalls.IMelmedexWB;
using Solver = Melmedex.Wfc.RemoteProcedureCalls.ISolver;
using Melmedex.Addins.Providers.Infrastructure;
using Melmedex.RslCommonInterop;
using Core = Melmedex.Services.Core;
using Engine = Melmedex.RslCore.UnitConversion.Core.UnitConvertEngine;

namespace Melmedex.Simulation.Core.Commands.ApplicationControl
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateCADUnitSystemInvoker
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            UpdateCADUnitSystemInvoker invoker = new UpdateCADUnitSystemInvoker();
            invoker.SetContainer(Container);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            UpdateCADUnitSystemInvoker invoker = new UpdateCADUnitSystemInvoker();
            invoker.SetContainer(Container);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static UpdateCADUnitSystemInvoker Create()
        {
            return new UpdateCADUnitSystemInvoker();
        }

        public static System.String Name = "UpdateCADUnitSystem";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public UpdateCADUnitSystemInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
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
