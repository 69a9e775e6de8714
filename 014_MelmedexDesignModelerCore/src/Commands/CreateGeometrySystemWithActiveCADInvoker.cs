using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System;

namespace Melmedex.DesignModeler.Core.Commands
{
    #region Invoker

    [System.CodeDom.Compiler.GeneratedCode( "Melmedex.Core.CodeGeneration", "0.0" )]
    public class CreateGeometrySystemWithActiveCADInvoker
    {
        public static string Name = "CreateGeometrySystemWithActiveCAD";

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                    System.String FilePath, System.String PlugInName )
        {
            CreateGeometrySystemWithActiveCADInvoker invoker = new CreateGeometrySystemWithActiveCADInvoker();
            invoker.SetFilePath( FilePath );
            invoker.SetPlugInName( PlugInName );
            return context.InvokeAsync( CreateGeometrySystemWithActiveCADInvoker.Name, invoker._args );
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                    System.String FilePath, System.String PlugInName )
        {
            CreateGeometrySystemWithActiveCADInvoker invoker = new CreateGeometrySystemWithActiveCADInvoker();
            invoker.SetFilePath( FilePath );
            invoker.SetPlugInName( PlugInName );
            context.InvokeAsync( CreateGeometrySystemWithActiveCADInvoker.Name, invoker._args ).Wait();
        }

        public static CreateGeometrySystemWithActiveCADInvoker Create()
        {
            return new CreateGeometrySystemWithActiveCADInvoker();
        }
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();

        
        public CreateGeometrySystemWithActiveCADInvoker SetFilePath( System.String FilePath )
        {
            _args[ "FilePath" ] = FilePath;
            return this;
        }

        public CreateGeometrySystemWithActiveCADInvoker SetPlugInName( System.String PlugInName )
        {
            _args[ "PlugInName" ] = PlugInName;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context )
        {
            context.InvokeAsync( CreateGeometrySystemWithActiveCADInvoker.Name, _args ).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context )
        {
            return context.InvokeAsync( CreateGeometrySystemWithActiveCADInvoker.Name, _args );
        }
    }

    #endregion Invoker
}
