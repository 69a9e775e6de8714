using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.DesignModeler.Core.Commands
{
    #region Invoker

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class DeActivateDMInvoker
    {
        public static string Name = "DeActivateDM";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer )
        {
            DeActivateDMInvoker invoker = new DeActivateDMInvoker();
            invoker.SetGeometryContainer( GeometryContainer );
            return context.InvokeAsync( DeActivateDMInvoker.Name, invoker._args );
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer )
        {
            DeActivateDMInvoker invoker = new DeActivateDMInvoker();
            invoker.SetGeometryContainer( GeometryContainer );
            context.InvokeAsync( DeActivateDMInvoker.Name, invoker._args ).Wait();
        }

        public static DeActivateDMInvoker Create()
        {
            return new DeActivateDMInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public DeActivateDMInvoker SetGeometryContainer( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer )
        {
            _args[ "GeometryContainer" ] = GeometryContainer;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context )
        {
            context.InvokeAsync( DeActivateDMInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context )
        {
            return context.InvokeAsync( DeActivateDMInvoker.Name, _args );
        }
    }

    #endregion Invoker
}
