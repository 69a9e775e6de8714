using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This class exists for convenient invocation of the `ModelSourcesChanged` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ModelSourcesChangedInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="Container">The Container that has source containers changed</param>
        /// <param name="SourceContainers">The Source Containers changed</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            object SourceContainers)
        {
            ModelSourcesChangedInvoker invoker = new ModelSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="Container">The Container that has source containers changed</param>
        /// <param name="SourceContainers">The Source Containers changed</param>
        public static void InvokeAndWait(IProtectedContext context,
            Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
            object SourceContainers)
        {
            ModelSourcesChangedInvoker invoker = new ModelSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static ModelSourcesChangedInvoker Create()
        {
            return new ModelSourcesChangedInvoker();
        }

        /// <summary>
        /// This method sets the value for the named property 'Container'.
        /// The Container that has source containers changed
        /// </summary>
        public ModelSourcesChangedInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        /// <summary>
        /// This method sets the value for the named property 'SourceContainers'.
        /// The Source Containers changed
        /// </summary>
        public ModelSourcesChangedInvoker SetSourceContainers(object SourceContainers)
        {
            _args["SourceContainers"] = SourceContainers;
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
        public static string Name = "ModelSourcesChanged";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
