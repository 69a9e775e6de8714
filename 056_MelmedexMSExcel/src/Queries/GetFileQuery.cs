/*
 * Finds an "MSExcelFile" data reference in the container of the given setup: the first one
 * enumerated when no name is given, otherwise the one whose name matches exactly. Container reads
 * happen under a read lock.
 */
using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.MSExcel.Queries
{
    [Query("GetFile", Namespace = "MSExcel", Exposure = ExposureLevel.Public)]
    [DataEntityMethodForJournaling("Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelSetup", "GetFile")]
    public class GetFileQuery : IQuery
    {
        [Parameter]
        public DataReference Setup;

        [Parameter( IsOptional = true )]
        public string Name;

        [Parameter( IsReturnValue = true )]
        public Output<DataReference> File;

        public void Execute(IQueryContext context)
        {
            // The using block releases the read lock on each early return and before the not-found
            // handling below.
            using( context.ContainerReadLock( Setup.Container ) ) {
                foreach( var file in context.Project.GetDataReferencesByType( Setup.Container, "MSExcelFile" ) ) {
                    // Name is checked inside the loop, so with no name the first enumerated file
                    // wins and later ones are never read.
                    if( string.IsNullOrEmpty( Name ) ) {
                        File.SetIfNotNull( file );
                        return;
                    }
                    else {
                        if( file.Name == Name ) {
                            File.SetIfNotNull( file );
                            return;
                        }
                    }
                }
            }

            // Reached only when nothing matched, so an empty container with no name gives a null
            // result, while a name that finds no match throws.
            if( string.IsNullOrEmpty( Name ) )
                File.SetIfNotNull( null );
            else
                throw new ArgumentException( Message.Format( "File of name {0} not found in Setup {1}.", Name, Setup.Name ) );
        }
    }
}
