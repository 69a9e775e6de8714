using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.Simulation.Core.Commands
{
    ///<summary>
    /// Use to invoke this command
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateEnhancedModelContainerInvoker
    {

        ArgumentDictionary _args = new ArgumentDictionary();

        public static string Name = "CreateEnhancedModelContainer";

        /// <summary>
        /// Invokes the CreateEnhancedModelContainer command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string Name, Melmedex.Core.DataModel.DataReference System, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer, object AllSystemProperties)
        {
            var args = new CreateEnhancedModelContainerInvoker();
            args.SetName(Name);
            args.SetSystem(System);
            args.SetCreatedContainer(CreatedContainer);
            args.SetAllSystemProperties(AllSystemProperties);
            return context.InvokeAsync(CreateEnhancedModelContainerInvoker.Name, args._args);
        }

        /// <summary>
        /// Invokes the CreateEnhancedModelContainer command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public static void InvokeAndWait(IProtectedContext context, string Name, Melmedex.Core.DataModel.DataReference System, Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer, object AllSystemProperties)
        {
            var args = new CreateEnhancedModelContainerInvoker();
            args.SetName(Name);
            args.SetSystem(System);
            args.SetCreatedContainer(CreatedContainer);
            args.SetAllSystemProperties(AllSystemProperties);
            context.InvokeAsync(CreateEnhancedModelContainerInvoker.Name, args._args).Wait();
        }

        ///<summary>
        /// Creates a CreateEnhancedModelContainer that can be invoked with commands names.
        ///</summary>
        public static CreateEnhancedModelContainerInvoker Create() { return new CreateEnhancedModelContainerInvoker(); }
        /// <summary>
        /// Sets the Name parameter on this action.
        /// </summary>
        public CreateEnhancedModelContainerInvoker SetName(string Name) { _args["Name"] = Name; return this; }

        /// <summary>
        /// Sets the System parameter on this action.
        /// </summary>
        public CreateEnhancedModelContainerInvoker SetSystem(Melmedex.Core.DataModel.DataReference System) { _args["System"] = System; return this; }

        /// <summary>
        /// Sets the CreatedContainer parameter on this action.
        /// </summary>
        public CreateEnhancedModelContainerInvoker SetCreatedContainer(Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer) { _args["CreatedContainer"] = CreatedContainer; return this; }

        /// <summary>
        /// Sets the AllSystemProperties parameter on this action.
        /// </summary>
        public CreateEnhancedModelContainerInvoker SetAllSystemProperties(object AllSystemProperties) { _args["AllSystemProperties"] = AllSystemProperties; return this; }

        /// <summary>
        /// Invokes the CreateEnhancedModelContainer command and waits for its completion
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public void InvokeAndWait(IProtectedContext context) { context.InvokeAsync(Name, _args).Wait(); }
        /// <summary>
        /// Invokes the CreateEnhancedModelContainer command asynchronously
        /// </summary>
        /// <param name="context">The protected context to run the command on</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) { return context.InvokeAsync(Name, _args); }
    }
}
