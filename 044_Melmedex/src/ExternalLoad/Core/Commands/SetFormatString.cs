using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Locale;

namespace  Melmedex.ExternalLoad.Core.Commands
{
    #region Commands
    /// <summary>
    /// Command SetFormatString
    ///  Changes the FormatString on the FileDataProperty
    ///  
    /// 1. If the Format string is not empty it must be valid.
    /// 2. The columns data is updated to match the new Format string.
    /// </summary>
    [Command("SetFormatString", Namespace = "ExternalLoad", Exposure = ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup",
                                    "ExternalLoadFileDataProperty",
                                    "SetFormatString")]
    public class SetFormatString: CommandHelper
    {
        #region Command Arguments
        /// <summary>
        /// The FileDataProperty that needs to have format string modified
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;
        /// <summary>
        /// New Format string
        /// </summary>
        [Parameter]
        public string Format;
        /// <summary>
        /// If command arguments are defined in DesignXML, generated class has this member defined to use inside ValidateArguments method.
        /// </summary>
        public bool _IsArgListProcessed_ = false;
        #endregion

        public override void ExecuteCommand(Melmedex.Core.Commands.IFullContext context)
        {
            // IsValidFormatString fills this list by reference; here only its valid or invalid
            // result is used.
            List<DataFormat> dataFormatList = new List<DataFormat>();
            // A null or empty format skips validation and is still stored, which clears the format
            // rather than failing.
            if (!String.IsNullOrEmpty(Format) && (!DataFormat.IsValidFormatString(Format, ref dataFormatList)))
            {
                // Throwing before SetProperty leaves the stored format and the columns as they
                // were.
                throw new UserReadableFailureException(Message.Format("Invalid Format"));
            }

            // Format string set: No need to check if it has been previously set even if set to the same as fmt string
            // updates and rearranges appropriately
            DataModelHelper.SetProperty<string>(context, FileDataProperty,
                                                 "FormatString", Format);
            
            // Always runs, even when the stored string was already the same, so the columns are
            // rebuilt from the format just set.
            ExternalDataHelper.UpdateColumnsData(context, FileDataProperty);
        }

        public override void ValidateArguments(Melmedex.Core.Commands.IFullContext context)
        {
        }

        /// <summary>Runs the SetFormatString command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty, string Format)
        {
            var command = new SetFormatString { FileDataProperty = FileDataProperty, Format = Format };
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
    #endregion
}
