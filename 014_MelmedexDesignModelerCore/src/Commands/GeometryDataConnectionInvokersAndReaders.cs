using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System;

namespace Melmedex.DesignModeler.Core.Commands
{
    #region Invoker

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class AcquireGeometryDataConnectionInvoker
    {
        public static string Name = "AcquireGeometryDataConnection";

        public static Melmedex.Core.Commands.Output<System.Guid> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.DataReference Entity, System.String DataType )
        {
            AcquireGeometryDataConnectionInvoker invoker = new AcquireGeometryDataConnectionInvoker();
            invoker.SetEntity( Entity );
            invoker.SetDataType( DataType );
			var ConnectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey( ConnectionKeyOutput );
            context.InvokeAsync( AcquireGeometryDataConnectionInvoker.Name, invoker._args );
            return ConnectionKeyOutput;
        }

        public static System.Guid InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.DataReference Entity, System.String DataType )
        {
            AcquireGeometryDataConnectionInvoker invoker = new AcquireGeometryDataConnectionInvoker();
            invoker.SetEntity( Entity );
            invoker.SetDataType( DataType );
			var ConnectionKeyOutput = new Melmedex.Core.Commands.Output<System.Guid>();
            invoker.SetConnectionKey( ConnectionKeyOutput );
            context.InvokeAsync( AcquireGeometryDataConnectionInvoker.Name, invoker._args ).Wait();
            return ConnectionKeyOutput.Get();
        }

        public static AcquireGeometryDataConnectionInvoker Create()
        {
            return new AcquireGeometryDataConnectionInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public AcquireGeometryDataConnectionInvoker SetEntity( Melmedex.Core.DataModel.DataReference Entity )
        {
            _args[ "Entity" ] = Entity;
            return this;
        }

        public AcquireGeometryDataConnectionInvoker SetDataType( System.String DataType )
        {
            _args[ "DataType" ] = DataType;
            return this;
        }

        public AcquireGeometryDataConnectionInvoker SetConnectionKey( object ConnectionKey )
        {
            _args[ "ConnectionKey" ] = ConnectionKey;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context )
        {
            context.InvokeAsync( AcquireGeometryDataConnectionInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context )
        {
            return context.InvokeAsync( AcquireGeometryDataConnectionInvoker.Name, _args );
        }
    }

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class ReleaseGeometryDataConnectionInvoker
    {
        public static string Name = "ReleaseGeometryDataConnection";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.DataReference Entity, Object ConnectionKey )
        {
            ReleaseGeometryDataConnectionInvoker invoker = new ReleaseGeometryDataConnectionInvoker();
            invoker.SetEntity( Entity );
            invoker.SetConnectionKey( ConnectionKey );
            return context.InvokeAsync( ReleaseGeometryDataConnectionInvoker.Name, invoker._args );
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.DataReference Entity, Object ConnectionKey )
        {
            ReleaseGeometryDataConnectionInvoker invoker = new ReleaseGeometryDataConnectionInvoker();
            invoker.SetEntity( Entity );
            invoker.SetConnectionKey( ConnectionKey );
            context.InvokeAsync( ReleaseGeometryDataConnectionInvoker.Name, invoker._args ).Wait();
        }

        public static ReleaseGeometryDataConnectionInvoker Create()
        {
            return new ReleaseGeometryDataConnectionInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public ReleaseGeometryDataConnectionInvoker SetEntity( Melmedex.Core.DataModel.DataReference Entity )
        {
            _args[ "Entity" ] = Entity;
            return this;
        }

        public ReleaseGeometryDataConnectionInvoker SetConnectionKey( object ConnectionKey )
        {
            _args[ "ConnectionKey" ] = ConnectionKey;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context )
        {
            context.InvokeAsync( ReleaseGeometryDataConnectionInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context )
        {
            return context.InvokeAsync( ReleaseGeometryDataConnectionInvoker.Name, _args );
        }
    }

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class RetrieveGeometryDataInvoker
    {
        public static string Name = "RetrieveGeometryData";

        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.DataReference Entity, Object ConnectionKey )
        {
            RetrieveGeometryDataInvoker invoker = new RetrieveGeometryDataInvoker();
            invoker.SetEntity( Entity );
            invoker.SetConnectionKey( ConnectionKey );
			var DataOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetData( DataOutput );
            context.InvokeAsync( RetrieveGeometryDataInvoker.Name, invoker._args );
            return DataOutput;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                    Melmedex.Core.DataModel.DataReference Entity, Object ConnectionKey )
        {
            RetrieveGeometryDataInvoker invoker = new RetrieveGeometryDataInvoker();
            invoker.SetEntity( Entity );
            invoker.SetConnectionKey( ConnectionKey );
			var DataOutput = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetData( DataOutput );
            context.InvokeAsync( RetrieveGeometryDataInvoker.Name, invoker._args ).Wait();
            return DataOutput.Get();
        }

        public static RetrieveGeometryDataInvoker Create()
        {
            return new RetrieveGeometryDataInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public RetrieveGeometryDataInvoker SetEntity( Melmedex.Core.DataModel.DataReference Entity )
        {
            _args[ "Entity" ] = Entity;
            return this;
        }

        public RetrieveGeometryDataInvoker SetConnectionKey( object ConnectionKey )
        {
            _args[ "ConnectionKey" ] = ConnectionKey;
            return this;
        }

        public RetrieveGeometryDataInvoker SetData( Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> Data )
        {
            _args[ "Data" ] = Data;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context )
        {
            context.InvokeAsync( RetrieveGeometryDataInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context )
        {
            return context.InvokeAsync( RetrieveGeometryDataInvoker.Name, _args );
        }
    }

    #endregion Invoker

    #region EntityReader

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class AcquireGeometryDataConnectionEntityReader
    {
        public const string TypeString = "AcquireGeometryDataConnection";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        
        public AcquireGeometryDataConnectionEntityReader( DataReference entityReference, IReadDataModel project )
        {
            if ( entityReference.Type != TypeString )
            {
                #pragma warning disable
                throw new ArgumentException( "Expected entity of type AcquireGeometryDataConnection, got " + entityReference.Type, "entityReference" );
                #pragma warning restore
            }
            _entity = entityReference;
            _project = project;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class ReleaseGeometryDataConnectionEntityReader
    {
        public const string TypeString = "ReleaseGeometryDataConnection";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        
        public ReleaseGeometryDataConnectionEntityReader( DataReference entityReference, IReadDataModel project )
        {
            if ( entityReference.Type != TypeString )
            {
                #pragma warning disable
                throw new ArgumentException( "Expected entity of type ReleaseGeometryDataConnection, got " + entityReference.Type, "entityReference" );
                #pragma warning restore
            }
            _entity = entityReference;
            _project = project;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class RetrieveGeometryDataEntityReader
    {
        public const string TypeString = "RetrieveGeometryData";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        
        public RetrieveGeometryDataEntityReader( DataReference entityReference, IReadDataModel project )
        {
            if ( entityReference.Type != TypeString )
            {
                #pragma warning disable
                throw new ArgumentException( "Expected entity of type RetrieveGeometryData, got " + entityReference.Type, "entityReference" );
                #pragma warning restore
            }
            _entity = entityReference;
            _project = project;
        }
    }

    #endregion EntityReader
}
