using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This class exists for convenient invocation of the `OpenFile` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class OpenFileInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="ModelContainer">The Model Container that will be updated</param>
        /// <param name="needToReAttachGeom">Output that determines if Geometry should be attached after the file opens</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer,
            Output<bool> needToReAttachGeom)
        {
            OpenFileInvoker invoker = new OpenFileInvoker();
            invoker.SetModelContainer(ModelContainer);
            invoker.SetneedToReAttachGeom(needToReAttachGeom);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="ModelContainer">The Model Container that will be updated</param>
        /// <param name="needToReAttachGeom">Output that determines if Geometry should be attached after the file opens</param>
        public static void InvokeAndWait(IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer,
            Output<bool> needToReAttachGeom)
        {
            OpenFileInvoker invoker = new OpenFileInvoker();
            invoker.SetModelContainer(ModelContainer);
            invoker.SetneedToReAttachGeom(needToReAttachGeom);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static OpenFileInvoker Create()
        {
            return new OpenFileInvoker();
        }

        /// <summary>
        /// This method sets the value for the named property 'ModelContainer'.
        /// The Model Container that will be updated
        /// </summary>
        public OpenFileInvoker SetModelContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ModelContainer)
        {
            _args["ModelContainer"] = ModelContainer;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'needToReAttachGeom'.
        /// Output that determines if Geometry should be attached after the file opens
        /// </summary>
        public OpenFileInvoker SetneedToReAttachGeom(Output<bool> needToReAttachGeom)
        {
            _args["needToReAttachGeom"] = needToReAttachGeom;
            return this;
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <param name="context">Context used to invoke the command.</param>
        public CommandAsyncResult InvokeAsync(
            IProtectedContext context)
        {
            return context.InvokeAsync(
                Name,
                _args);
        }

        /// <summary>
        /// The name of the command being wrapped.
        /// </summary>
        public static string Name = "OpenFile";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
