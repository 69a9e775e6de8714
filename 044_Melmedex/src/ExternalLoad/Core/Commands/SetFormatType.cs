/*
 * Records a new format type on a file data property, marks the owning file data dirty, then runs
 * one follow-up command chosen by that type, waiting for each before going on. The follow-ups run
 * in the same context, so the format change and the settings that depend on it happen in one
 * execution. Format types with no branch below get only the property write and the dirty flag. The
 * static InvokeAndWait builds the command from its three arguments and blocks until the invocation
 * completes.
 */
using System;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Core.Commands.Standard;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Changes the FormatType on the FileDataProperty
    /// </summary>
    [Command("SetFormatType", Exposure = ExposureLevel.Internal, Namespace = "ExternalLoad")]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileData", "SetFormatType")]
    public partial class SetFormatType : CommandHelper
    {
	    /// <summary>
	    /// Reference to the FileData that contains the FileDataProperty
	    /// </summary>
        [Parameter]
        public DataReference FileData;
        /// <summary>
        /// FileDataProperty that needs to be modified
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;
        /// <summary>
        /// New Format Type for the FileDataProperty
        /// </summary>
        [Parameter]
        public FormatType Type;

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="context">Command Context</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // The new type is stored before any follow-up command is invoked, so those commands
            // run with the format already changed.
            DataModelHelper.SetProperty<FormatType>(context, FileDataProperty, "FormatType", Type);
            // FileData is used here for the dirty flag and again only by the Delimited and Axdt
            // follow-ups; every other branch works on FileDataProperty alone.
            ExternalDataHelper.SetFileDataDirtyFlag(context, FileData);
            // The branches are exclusive, so at most one follow-up path runs per call, and a type
            // not listed falls through with no follow-up at all.
            if (Type == FormatType.UserDefined)
            {
                // A user-defined format starts with no format string, so any string left over from an earlier format
                // is cleared to empty.
                SetFormatString.InvokeAndWait(context, FileDataProperty, string.Empty);
            }
            else if (Type == FormatType.Delimited)
            {
                // Choosing Delimited always resets the delimiter to Comma with its matching ","
                // character, whatever delimiter the property held before.
                SetDelimiterType.InvokeAndWait(context, FileData, FileDataProperty, DelimiterType.Comma, ",");
            }
            else if (Type == FormatType.Cdb)
            {
                SetCdbType.InvokeAndWait(context, FileDataProperty);
            }
            else if (Type == FormatType.Axdt)
            {
                // Axdt is the only type with two follow-ups, and this first one is given the file
                // data rather than the property.
                SetAXDTType.InvokeAndWait(context, FileData);
                // Supporting files are removed from the property only after the AXDT type has been
                // set.
                ExternalLoad.Core.Commands.Standard.RemoveSupportingFiles.InvokeAndWait(context, FileDataProperty);
            }
            else if (Type == FormatType.Tgz)
            {
                // From here on, each type maps to a single Standard command that takes only the
                // property reference.
                ExternalLoad.Core.Commands.Standard.SetTGZType.InvokeAndWait(context, FileDataProperty);
            }
            else if (Type == FormatType.Anf)
            {
                ExternalLoad.Core.Commands.Standard.SetANFType.InvokeAndWait(context, FileDataProperty);
            }
            else if (Type == FormatType.Brd)
            {
                ExternalLoad.Core.Commands.Standard.SetBRDType.InvokeAndWait(context, FileDataProperty);
            }
            else if (Type == FormatType.Mcm)
            {
                ExternalLoad.Core.Commands.Standard.SetMCMType.InvokeAndWait(context, FileDataProperty);
            }
            else if (Type == FormatType.Sip)
            {
                ExternalLoad.Core.Commands.Standard.SetSIPType.InvokeAndWait(context, FileDataProperty);
            }
            else if (Type == FormatType.Bool)
            {
                ExternalLoad.Core.Commands.Standard.SetBOOLType.InvokeAndWait(context, FileDataProperty);
            }
            else if (Type == FormatType.Cond) {
                ExternalLoad.Core.Commands.Standard.SetCONDType.InvokeAndWait(context, FileDataProperty);
            }
        }

        /// <summary>
        /// Validate Command Arguments
        /// </summary>
        /// <param name = "context">Command Context</param>
        public override void ValidateArguments(IFullContext context)
        {
        }

        /// <summary>Runs the SetFormatType command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileData, Melmedex.Core.DataModel.DataReference FileDataProperty, Melmedex.ExternalLoad.Core.DataModel.FormatType Type)
        {
            // The object initializer fills the public parameter fields that ExecuteCommand reads.
            var command = new SetFormatType { FileData = FileData, FileDataProperty = FileDataProperty, Type = Type };
            // WillBeWaitedFor is set because the returned task is waited on straight away, making
            // the call synchronous for the caller.
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
