using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;

namespace Melmedex.DesignModeler.Core.Commands
{
    #region Invoker

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class DeleteGeometryInvoker
    {
        public static string Name = "DeleteGeometry";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container )
        {
            DeleteGeometryInvoker invoker = new DeleteGeometryInvoker();
            invoker.SetContainer( Container );
            return context.InvokeAsync( DeleteGeometryInvoker.Name, invoker._args );
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container )
        {
            DeleteGeometryInvoker invoker = new DeleteGeometryInvoker();
            invoker.SetContainer( Container );
            context.InvokeAsync( DeleteGeometryInvoker.Name, invoker._args ).Wait();
        }

        public static DeleteGeometryInvoker Create()
        {
            return new DeleteGeometryInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public DeleteGeometryInvoker SetContainer( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container )
        {
            _args[ "Container" ] = Container;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context )
        {
            context.InvokeAsync( DeleteGeometryInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context )
        {
            return context.InvokeAsync( DeleteGeometryInvoker.Name, _args );
        }
    }

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class DuplicateGeometryInvoker
    {
        public static string Name = "DuplicateGeometry";

        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String Name, System.Boolean CanDestroySourceData, Object 
                    AllSystemProperties )
        {
            DuplicateGeometryInvoker invoker = new DuplicateGeometryInvoker();
            invoker.SetContainer( Container );
            invoker.SetName( Name );
            invoker.SetCanDestroySourceData( CanDestroySourceData );
            invoker.SetAllSystemProperties( AllSystemProperties );
			var CreatedContainerOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            invoker.SetCreatedContainer( CreatedContainerOutput );
            context.InvokeAsync( DuplicateGeometryInvoker.Name, invoker._args );
            return CreatedContainerOutput;
        }

        public static Melmedex.Core.DataModel.ProjectSystem.DataContainerReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, System.String Name, System.Boolean CanDestroySourceData, Object 
                    AllSystemProperties )
        {
            DuplicateGeometryInvoker invoker = new DuplicateGeometryInvoker();
            invoker.SetContainer( Container );
            invoker.SetName( Name );
            invoker.SetCanDestroySourceData( CanDestroySourceData );
            invoker.SetAllSystemProperties( AllSystemProperties );
			var CreatedContainerOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference>();
            invoker.SetCreatedContainer( CreatedContainerOutput );
            context.InvokeAsync( DuplicateGeometryInvoker.Name, invoker._args ).Wait();
            return CreatedContainerOutput.Get();
        }

        public static DuplicateGeometryInvoker Create()
        {
            return new DuplicateGeometryInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public DuplicateGeometryInvoker SetContainer( Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container )
        {
            _args[ "Container" ] = Container;
            return this;
        }

        public DuplicateGeometryInvoker SetName( System.String Name )
        {
            _args[ "Name" ] = Name;
            return this;
        }

        public DuplicateGeometryInvoker SetCanDestroySourceData( System.Boolean CanDestroySourceData )
        {
            _args[ "CanDestroySourceData" ] = CanDestroySourceData;
            return this;
        }

        public DuplicateGeometryInvoker SetAllSystemProperties( object AllSystemProperties )
        {
            _args[ "AllSystemProperties" ] = AllSystemProperties;
            return this;
        }

        public DuplicateGeometryInvoker SetCreatedContainer( Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer )
        {
            _args[ "CreatedContainer" ] = CreatedContainer;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context )
        {
            context.InvokeAsync( DuplicateGeometryInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context )
        {
            return context.InvokeAsync( DuplicateGeometryInvoker.Name, _args );
        }
    }

    #endregion Invoker
}
