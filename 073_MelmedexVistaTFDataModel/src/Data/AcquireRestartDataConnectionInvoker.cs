using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.VistaTF.DataModel.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireRestartDataConnectionInvoker
    {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(IProtectedContext context, DataReference Entity)
        {
            var invoker = new AcquireRestartDataConnectionInvoker();
            invoker.SetEntity(Entity);
            var Melmedex_Core_Commands_Output_System_Guid_result = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(Melmedex_Core_Commands_Output_System_Guid_result);
            context.InvokeAsync(Name, invoker._args);
            return Melmedex_Core_Commands_Output_System_Guid_result;
        }
        
        public static System.Guid InvokeAndWait(IProtectedContext context, DataReference Entity)
        {
            var invoker = new AcquireRestartDataConnectionInvoker();
            invoker.SetEntity(Entity);
            var Melmedex_Core_Commands_Output_System_Guid_result = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey(Melmedex_Core_Commands_Output_System_Guid_result);
            context.InvokeAsync(Name, invoker._args).Wait();
            return Melmedex_Core_Commands_Output_System_Guid_result.Get();
        }
        public static AcquireRestartDataConnectionInvoker Create()
        {
            return new AcquireRestartDataConnectionInvoker();
        }
        
        public AcquireRestartDataConnectionInvoker SetEntity(DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }
        
        public AcquireRestartDataConnectionInvoker SetConnectionKey(System.Object ConnectionKey)
        {
            _args["ConnectionKey"] = ConnectionKey;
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
        
        public static string Name = "AcquireRestartDataConnection";
    }
}
