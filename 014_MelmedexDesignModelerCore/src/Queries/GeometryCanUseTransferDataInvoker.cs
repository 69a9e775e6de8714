using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System;
using System.Collections.Generic;

namespace Melmedex.DesignModeler.Core.Queries
{
    #region Invoker

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class GeometryCanUseTransferDataInvoker
    {
        public static string Name = "GeometryCanUseTransferData";

        public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
                    Melmedex.Core.DataModel.DataReference SourceComponentTemplate, Melmedex.Core.DataModel.DataReference TargetComponentTemplate, Object SourceSystemProperties, Object 
                    TargetSystemProperties, Object TransferDataTypes )
        {
            GeometryCanUseTransferDataInvoker invoker = new GeometryCanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate( SourceComponentTemplate );
            invoker.SetTargetComponentTemplate( TargetComponentTemplate );
            invoker.SetSourceSystemProperties( SourceSystemProperties );
            invoker.SetTargetSystemProperties( TargetSystemProperties );
            invoker.SetTransferDataTypes( TransferDataTypes );
			var CanUseDataTypesOutput = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
            invoker.SetCanUseDataTypes( CanUseDataTypesOutput );
            context.InvokeAsync( GeometryCanUseTransferDataInvoker.Name, invoker._args );
            return CanUseDataTypesOutput;
        }

        public static System.Collections.Generic.List<System.String> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
                    Melmedex.Core.DataModel.DataReference SourceComponentTemplate, Melmedex.Core.DataModel.DataReference TargetComponentTemplate, Object SourceSystemProperties, Object 
                    TargetSystemProperties, Object TransferDataTypes )
        {
            GeometryCanUseTransferDataInvoker invoker = new GeometryCanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate( SourceComponentTemplate );
            invoker.SetTargetComponentTemplate( TargetComponentTemplate );
            invoker.SetSourceSystemProperties( SourceSystemProperties );
            invoker.SetTargetSystemProperties( TargetSystemProperties );
            invoker.SetTransferDataTypes( TransferDataTypes );
			var CanUseDataTypesOutput = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>>();
            invoker.SetCanUseDataTypes( CanUseDataTypesOutput );
            context.InvokeAsync( GeometryCanUseTransferDataInvoker.Name, invoker._args ).Wait();
            return CanUseDataTypesOutput.Get();
        }

        public static GeometryCanUseTransferDataInvoker Create()
        {
            return new GeometryCanUseTransferDataInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public GeometryCanUseTransferDataInvoker SetSourceComponentTemplate( Melmedex.Core.DataModel.DataReference SourceComponentTemplate )
        {
            _args[ "SourceComponentTemplate" ] = SourceComponentTemplate;
            return this;
        }

        public GeometryCanUseTransferDataInvoker SetTargetComponentTemplate( Melmedex.Core.DataModel.DataReference TargetComponentTemplate )
        {
            _args[ "TargetComponentTemplate" ] = TargetComponentTemplate;
            return this;
        }

        public GeometryCanUseTransferDataInvoker SetSourceSystemProperties( object SourceSystemProperties )
        {
            _args[ "SourceSystemProperties" ] = SourceSystemProperties;
            return this;
        }

        public GeometryCanUseTransferDataInvoker SetTargetSystemProperties( object TargetSystemProperties )
        {
            _args[ "TargetSystemProperties" ] = TargetSystemProperties;
            return this;
        }

        public GeometryCanUseTransferDataInvoker SetTransferDataTypes( object TransferDataTypes )
        {
            _args[ "TransferDataTypes" ] = TransferDataTypes;
            return this;
        }

        public GeometryCanUseTransferDataInvoker SetCanUseDataTypes( Melmedex.Core.Commands.Output<System.Collections.Generic.List<System.String>> CanUseDataTypes )
        {
            _args[ "CanUseDataTypes" ] = CanUseDataTypes;
            return this;
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context )
        {
            context.InvokeAsync( GeometryCanUseTransferDataInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context )
        {
            return context.InvokeAsync( GeometryCanUseTransferDataInvoker.Name, _args );
        }
    }

    #endregion Invoker
}
