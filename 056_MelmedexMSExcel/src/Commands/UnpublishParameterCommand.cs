using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MSExcel.DataModel;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;


namespace Melmedex.MSExcel.Commands
{
   /// <summary>
   /// Unpublishes an MSExcelRange as a Parameter from the Workbench project, which means deleting the Parameter entity
   /// that was created in association to this MSExcelRange.
   /// </summary>
   /// <example>
   /// <para>
   /// The following example shows how to publish and unpublish ranges as input or output parameters.
   /// </para>
   /// <code>
   ///     system1 = GetSystem(Name="XLS")
   ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
   ///     setup1 = analysis1.GetExcelSetup()
   ///     file = setup1.AddFile(FilePath="C:\Test\ProcessCalculation.xlsx")
   ///     ValvePosition = file.GetRange(Name="WB_Valve_Position")
   ///     input1 = file.PublishParameter( ValvePosition )
   ///     T1 = file.GetRange(Name="WB_T1")
   ///     output1 = file.PublishParameter( T1 )
   ///     file.UnpublishParameter(ValvePosition)
   ///     file.UnpublishParameter(T1)
   /// </code>
   /// </example>
   [ Command( "UnpublishParameter", Exposure = ExposureLevel.Standard, Namespace = "MSExcel" ) ]
   [ DataEntityMethodForJournaling( "Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelFile", "UnpublishParameter" ) ]
   [ ArgumentList( new [] { "File", "ExcelRange" } ) ]
   public partial class UnpublishParameterCommand : ICommand
   {
      /// <summary>
      /// The MSExcelFile.
      /// </summary>
      [ Parameter ]
      public DataReference File;

      /// <summary>
      /// The MSExcelRange to unpublish.
      /// </summary>
      [ Parameter ]
      public DataReference ExcelRange;

         
      // Only the range's published state is changed; the range object itself stays in the
      // container.
      public void Execute( IFullContext context )
      {
         // The properties are read before any change. A range that points to another workbook is
         // rejected before any parameter is touched.
         var properties = GetEntityPropertiesQuery.InvokeAndWait( context, ExcelRange );
         // Compares the references. A range owned by a different file fails here with an argument
         // error naming both entities.
         if ( properties["ExcelFile"] != File )
         {
            throw new ArgumentException( Message.Format( "The ExcelRange {0} doesn't reference the File {1}.", ExcelRange.Name, File.Name ), "ExcelRange" );
         }

         // An unpublished range is a no-op, so calling this twice, or from the reset loop, does
         // not throw.
         if ( (bool)properties["IsPublished"] )
         {
            // Only parameters linked to the range's "Value" property are found and removed.
            var parameters = GetParametersForEntityPropertyQuery.InvokeAndWait( context, ExcelRange, "Value" );
            foreach ( DataReference parameter in parameters )
            {
               // Each parameter is disassociated before it is deleted, so the deletion does not
               // happen while the range's property still links to it.
               DisassociateParameterCommand.InvokeAndWait( context, parameter, ExcelRange, "Value" );
               DeleteParameterCommand.InvokeAndWait( context, parameter );
            }

            // The flag is cleared only after the parameters are gone. If a deletion throws, the
            // range still reads as published.
            using ( context.ContainerWriteLock( ExcelRange.Container ) )
            {
               var excelRange = context.Project.Bind<MSExcelRangeDataObject>( ExcelRange );
               excelRange.IsPublished = false;
               // Listeners are told that the flag changed; without this they keep the old
               // published state.
               excelRange.SignalPropertyChanges( "IsPublished" );
            }
         }
      }
   }
}
