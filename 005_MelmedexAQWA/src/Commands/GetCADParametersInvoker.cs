using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.AQWA.Commands
{
    /// <summary>
    /// This class exists for convenient invocation of the `GetCADParameters` command.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCADParametersInvoker
    {
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="GeometryCell">Geometry Cell Datamodel reference</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context,
            Melmedex.Core.DataModel.DataReference GeometryCell)
        {
            GetCADParametersInvoker invoker = new GetCADParametersInvoker();
            invoker.SetGeometryCell(GeometryCell);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// This method will block until the invocation ends.
        /// </summary>
        /// <param name="context">Context used to invoke the command.</param>
        /// <param name="GeometryCell">Geometry Cell Datamodel reference</param>
        public static void InvokeAndWait(IProtectedContext context,
            Melmedex.Core.DataModel.DataReference GeometryCell)
        {
            GetCADParametersInvoker invoker = new GetCADParametersInvoker();
            invoker.SetGeometryCell(GeometryCell);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        /// <summary>
        /// Returns an invoker that can be used to invoke this command.
        /// </summary>
        public static GetCADParametersInvoker Create()
        {
            return new GetCADParametersInvoker();
        }

        /// <summary>
        /// This method sets the value for the named property 'GeometryCell'.
        /// Geometry Cell Datamodel reference
        /// </summary>
        public GetCADParametersInvoker SetGeometryCell(Melmedex.Core.DataModel.DataReference GeometryCell)
        {
            _args["GeometryCell"] = GeometryCell;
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
        public static string Name = "GetCADParameters";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
