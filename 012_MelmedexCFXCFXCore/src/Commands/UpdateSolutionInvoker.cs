namespace Melmedex.CFX.CFXCore.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSolutionInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpdateOptions)
        {
            var invoker = new UpdateSolutionInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetUpdateOptions(UpdateOptions);
            var output_captor = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState>();
            invoker.SetUpdateState(output_captor);
            context.InvokeAsync(Name, invoker._args);
            return output_captor;
        }        
        
        public static Melmedex.ProjectSchematic.UpdateState InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, object UpdateOptions)
        {
            var invoker = new UpdateSolutionInvoker();
        
            invoker.SetContainer(Container);
            invoker.SetUpdateOptions(UpdateOptions);
            var output_captor = new Melmedex.Core.Commands.Output<Melmedex.ProjectSchematic.UpdateState>();
            invoker.SetUpdateState(output_captor);
            context.InvokeAsync(Name, invoker._args).Wait();
            return output_captor.Get();
        }
        
        public static UpdateSolutionInvoker Create() { return new UpdateSolutionInvoker(); }
        
        public UpdateSolutionInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
        
            return this;
        }

        public UpdateSolutionInvoker SetUpdateOptions(object UpdateOptions)
        {
            _args["UpdateOptions"] = UpdateOptions;
        
            return this;
        }

        public UpdateSolutionInvoker SetUpdateState(object UpdateState)
        {
            _args["UpdateState"] = UpdateState;
        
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
        public static string Name = "UpdateSolution";
    }
}
