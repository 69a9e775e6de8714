/*
 * Runs the internal SetANFType command on one file data property. It first updates the column data
 * for a binary file, then runs RemoveSupportingFiles on the same property and waits for that to
 * finish. A static InvokeAndWait lets other code start the command through a protected context and
 * block until it completes.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;


namespace Melmedex.ExternalLoad.Core.Commands.Standard
{

   /// <summary>
   ///  Sets the changes for the ANF format type
   /// </summary>
   /// 
   [Command("SetANFType",
   Namespace = "ExternalLoad", Exposure = ExposureLevel.Internal)]

   [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetANFType")]

   public class SetANFType : CommandHelper
   {

      public override void ExecuteCommand(IFullContext context)
      {
         // Both steps take the same FileDataProperty, and the removal starts only after the column
         // update returns.
         ExternalDataHelper.UpdateColumnsDataForBinaryFile(context, FileDataProperty);
         RemoveSupportingFiles.InvokeAndWait(context, FileDataProperty);
      }
      /// <summary>
      /// No argument checks run here, so any FileDataProperty, including null, reaches
      /// ExecuteCommand unchanged.
      /// </summary>
      public override void ValidateArguments(IFullContext context)
      {

      }

      /// <summary>
      /// FileDataProperty that needs to be modified
      /// </summary>
      /// 
      [Parameter]
      public DataReference FileDataProperty;


       /// <summary>Runs the SetANFType command and waits for it.</summary>
       public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty)
       {
           var command = new SetANFType { FileDataProperty = FileDataProperty };
           // The configuration marks the run as waited for, and Wait() blocks the caller until the
           // command has run.
           context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
       }
   }
}
