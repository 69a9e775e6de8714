/*
 * Command that writes LineNumber into the StartImportAtLine property of the object referenced by
 * FileDataProperty. It then reads that object's FormatType, and only for Delimited formats
 * rebuilds column data from FileData.
 */
using System;
using Melmedex;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ExternalLoad.Core.Commands
{
    [Command(
        Name = @"SetStartImportAtLine",
        Namespace = @"ExternalLoad",
        Exposure = ExposureLevel.Exposed)]
    [DataEntityMethodForJournaling(
        EntityDefinitionName = @"Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup",
        ClassName = @"ExternalLoadFileData",
        MethodName = @"SetStartImportAtLine")]
    public partial class SetStartImportAtLine : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Passed only to the delimiter column update, and only when the format is Delimited.
        /// </summary>
        [Parameter]
        public DataReference FileData;

        /// <summary>
        /// Object whose StartImportAtLine is written and whose FormatType decides whether columns
        /// are rebuilt.
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;

        [Parameter]
        public Int32 LineNumber;

        public override void ExecuteCommand(IFullContext context)
		{
            // Written before FormatType is read, so for formats other than Delimited this write is
            // the command's only effect.
            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(context, FileDataProperty, (System.String)("StartImportAtLine"), LineNumber);
            Melmedex.ExternalLoad.Core.DataModel.FormatType formatType = Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<Melmedex.ExternalLoad.Core.DataModel.FormatType>((IQueryContext)context, FileDataProperty,(System.String)("FormatType"));
            // Any other format type skips the column update and leaves existing columns as they
            // were.
            if (formatType == Melmedex.ExternalLoad.Core.DataModel.FormatType.Delimited)
            { 
                ExternalDataHelper.UpdateColumnsDataForDelimiter(context, FileData);
            }
		}
		
		/// <summary>
		/// No range check is made, so zero or negative LineNumber values are stored unchanged.
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
		}

	}
}
