#pragma warning disable 1591

namespace Melmedex.VistaTF.DataModel.Queries
{
    /// <summary>
    /// InvokerClass for GetRealGasOption
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetRealGasOptionInvoker
    {
        public GetRealGasOptionInvoker()
        {
        }

        /// <summary>
        /// Query Name
        /// </summary>
        public static string Name = "GetRealGasOption";

        /// <summary>
        /// Invokes the GetRealGasOption Query.
        /// </summary>
        public static Melmedex.Core.Commands.Output<Melmedex.VistaTF.DataModel.Data.Setup.RealGas> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var instance = new GetRealGasOptionInvoker();
            instance.SetContainer(Container);
            var realGasOption = new Melmedex.Core.Commands.Output<Melmedex.VistaTF.DataModel.Data.Setup.RealGas>();
            instance.SetRealGasOption(realGasOption);
            context.InvokeAsync(Name, instance._args);
            return realGasOption;
        }

        /// <summary>
        /// Invokes the GetRealGasOption Query and waits for the result.
        /// </summary>
        public static Melmedex.VistaTF.DataModel.Data.Setup.RealGas InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var instance = new GetRealGasOptionInvoker();
            instance.SetContainer(Container);
            var realGasOption = new Melmedex.Core.Commands.Output<Melmedex.VistaTF.DataModel.Data.Setup.RealGas>();
            instance.SetRealGasOption(realGasOption);
            context.InvokeAsync(Name, instance._args).Wait();
            return realGasOption.Get();
        }

        public static GetRealGasOptionInvoker Create()
        {
            return new GetRealGasOptionInvoker();
        }

        public GetRealGasOptionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public GetRealGasOptionInvoker SetRealGasOption(object RealGasOption)
        {
            _args["RealGasOption"] = RealGasOption;
            return this;
        }

        /// <summary>
        /// Invokes the GetRealGasOption Query and waits for the result.
        /// </summary>
        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the GetRealGasOption Query and returns and returns the CommandAsyncResult.
        /// </summary>
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
