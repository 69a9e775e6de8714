/*
 * Command that clears the column data of the object referenced by FileDataProperty and then stores
 * the MaterialData flag in that object's MaterialFieldData property.
 */
using System;
using Melmedex;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ExternalLoad.Core.Commands
{
    [Command(
        Name = @"SetMaterialFieldData",
        Namespace = @"ExternalLoad",
        Exposure = ExposureLevel.Exposed)]
    [DataEntityMethodForJournaling(
        EntityDefinitionName = @"Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup",
        ClassName = @"ExternalLoadFileData",
        MethodName = @"SetMaterialFieldData")]
    public partial class SetMaterialFieldData : Melmedex.Addins.Infrastructure.CommandUtilities.CommandHelper
    {
        /// <summary>
        /// Reference to the file-data object whose columns are cleaned and whose MaterialFieldData
        /// property is written.
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;

        [Parameter]
        public Boolean MaterialData;

        public override void ExecuteCommand(IFullContext context)
		{
            //Function to clean the Datatable
            ExternalDataHelper.CleanColumnsData(Melmedex.Core.Commands.CurrentContext.AsQueryContext, FileDataProperty);
            // Runs after the column clean-up and uses the command's own context, while the
            // clean-up above uses the current query context.
            Melmedex.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(context, FileDataProperty, (System.String)("MaterialFieldData"), MaterialData);   

		}
		
		/// <summary>
		/// No checks are made, so any reference and any flag value reach ExecuteCommand.
		/// </summary>
		public override void ValidateArguments(IFullContext context)
		{
		}

	}
}
