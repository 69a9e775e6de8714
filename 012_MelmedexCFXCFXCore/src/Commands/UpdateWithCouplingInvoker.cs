namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateWithCouplingInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string CouplingServiceHost, int CouplingServicePort, string CouplingLicensingId, int CouplingLicensingPort, string CouplingLicensingHost, object UpdateOptions, bool Restart)
        {
            var invoker = new UpdateWithCouplingInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetCouplingServiceHost(CouplingServiceHost);
            invoker.SetCouplingServicePort(CouplingServicePort);
            invoker.SetCouplingLicensingId(CouplingLicensingId);
            invoker.SetCouplingLicensingPort(CouplingLicensingPort);
            invoker.SetCouplingLicensingHost(CouplingLicensingHost);
            invoker.SetUpdateOptions(UpdateOptions);
            invoker.SetRestart(Restart);
        
            return context.InvokeAsync(Name, invoker._args);
        }        
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string CouplingServiceHost, int CouplingServicePort, string CouplingLicensingId, int CouplingLicensingPort, string CouplingLicensingHost, object UpdateOptions, bool Restart)
        {
            var invoker = new UpdateWithCouplingInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetCouplingServiceHost(CouplingServiceHost);
            invoker.SetCouplingServicePort(CouplingServicePort);
            invoker.SetCouplingLicensingId(CouplingLicensingId);
            invoker.SetCouplingLicensingPort(CouplingLicensingPort);
            invoker.SetCouplingLicensingHost(CouplingLicensingHost);
            invoker.SetUpdateOptions(UpdateOptions);
            invoker.SetRestart(Restart);
        
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static UpdateWithCouplingInvoker Create() { return new UpdateWithCouplingInvoker(); }
        
        public UpdateWithCouplingInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
        
            return this;
        }

        public UpdateWithCouplingInvoker SetCouplingServiceHost(string CouplingServiceHost)
        {
            _args["CouplingServiceHost"] = CouplingServiceHost;
        
            return this;
        }

        public UpdateWithCouplingInvoker SetCouplingServicePort(int CouplingServicePort)
        {
            _args["CouplingServicePort"] = CouplingServicePort;
        
            return this;
        }

        public UpdateWithCouplingInvoker SetCouplingLicensingId(string CouplingLicensingId)
        {
            _args["CouplingLicensingId"] = CouplingLicensingId;
        
            return this;
        }

        public UpdateWithCouplingInvoker SetCouplingLicensingPort(int CouplingLicensingPort)
        {
            _args["CouplingLicensingPort"] = CouplingLicensingPort;
        
            return this;
        }

        public UpdateWithCouplingInvoker SetCouplingLicensingHost(string CouplingLicensingHost)
        {
            _args["CouplingLicensingHost"] = CouplingLicensingHost;
        
            return this;
        }

        public UpdateWithCouplingInvoker SetUpdateOptions(object UpdateOptions)
        {
            _args["UpdateOptions"] = UpdateOptions;
        
            return this;
        }

        public UpdateWithCouplingInvoker SetRestart(bool Restart)
        {
            _args["Restart"] = Restart;
        
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public static string Name = "UpdateWithCoupling";
    }
}
