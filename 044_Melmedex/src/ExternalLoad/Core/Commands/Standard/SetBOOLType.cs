/*
 * Runs the internal SetBOOLType command with the same flow as SetANFType. It updates the binary
 * file's column data for one file data property, then runs RemoveSupportingFiles on it and waits.
 * Only the command name and the journaling method name differ.
 */
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;


namespace Melmedex.ExternalLoad.Core.Commands.Standard
{

   [Command("SetBOOLType",
   Namespace = "ExternalLoad", Exposure = ExposureLevel.Internal)]

   [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetBOOLType")]

   public class SetBOOLType : CommandHelper
   {

      public override void ExecuteCommand(IFullContext context)
      {
         // The supporting-file removal begins only after this column update returns for the same
         // property.
         ExternalDataHelper.UpdateColumnsDataForBinaryFile(context, FileDataProperty);
         RemoveSupportingFiles.InvokeAndWait(context, FileDataProperty);
      }
      /// <summary>
      /// No argument checks run here, so a null FileDataProperty passes straight to ExecuteCommand.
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


       /// <summary>Runs the SetBOOLType command and waits for it.</summary>
       public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty)
       {
           var command = new SetBOOLType { FileDataProperty = FileDataProperty };
           // WillBeWaitedFor marks this run as one a caller blocks on, and Wait() holds until it
           // completes.
           context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
       }
   }
}
