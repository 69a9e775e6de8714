using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System;

namespace Melmedex.DesignModeler.Core.Commands
{
    #region Invoker

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class DataSourcesChangedInvoker
    {
        public static string Name = "DataSourcesChanged";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Object SourceContainers )
        {
            DataSourcesChangedInvoker invoker = new DataSourcesChangedInvoker();
            invoker.SetContainer( Container );
            invoker.SetSourceContainers( SourceContainers );
            return context.InvokeAsync( DataSourcesChangedInvoker.Name, invoker._args );
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Object SourceContainers )
        {
            DataSourcesChangedInvoker invoker = new DataSourcesChangedInvoker();
            invoker.SetContainer( Container );
            invoker.SetSourceContainers( SourceContainers );
            context.InvokeAsync( DataSourcesChangedInvoker.Name, invoker._args ).Wait();
        }

        public static DataSourcesChangedInvoker Create()
        {
            return new DataSourcesChangedInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public DataSourcesChangedInvoker SetContainer( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container )
        {
            _args[ "Container" ] = Container;
            return this;
        }

        public DataSourcesChangedInvoker SetSourceContainers( object SourceContainers )
        {
            _args[ "SourceContainers" ] = SourceContainers;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context )
        {
            context.InvokeAsync( DataSourcesChangedInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context )
        {
            return context.InvokeAsync( DataSourcesChangedInvoker.Name, _args );
        }
    }

    #endregion Invoker
}
