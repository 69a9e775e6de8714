namespace Melmedex.ExternalLoad.Core.Commands
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure;
    using Melmedex.ExternalLoad.Core.DataModel;
    using Melmedex.ExternalLoad.Core.Commands.Standard;
    
    
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileDataProperty", "SetCdbType")]
    /// <summary>
    /// Sets the changes for the Cdb format type
    /// </summary>
    [Command("SetCdbType", Namespace="ExternalLoad", Exposure=ExposureLevel.Public)]
    public partial class SetCdbType : CommandHelper
    {
        /// <summary>
        /// FileDataProperty that needs to be modified
        /// </summary>
        [Parameter]
        public DataReference FileDataProperty;
        /// <summary>
        /// Executes this Command
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // Cylindrical coordinates are reset to Cartesian first, so a Y column no longer
            // resolves to Angle before the column list is rebuilt for the binary file.
            DataModelHelper.SetProperty<CoordinateSystemType>(context, this.FileDataProperty, "CoordinateSystemType", CoordinateSystemType.Cartesian);
            // Runs after the coordinate system change so the rebuilt columns see the Cartesian
            // setting.
            ExternalDataHelper.UpdateColumnsDataForBinaryFile(context, this.FileDataProperty);
            // Supporting files are removed last, after the file's own properties have been
            // switched to the CDB layout; InvokeAndWait blocks until the removal finishes.
            RemoveSupportingFiles.InvokeAndWait(context, FileDataProperty);
        }
        /// <summary>
        /// Validates the arguments of this Command.
        /// Throws an exception if validation fails.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
        }

        /// <summary>Runs the SetCdbType command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference FileDataProperty)
        {
            var command = new SetCdbType { FileDataProperty = FileDataProperty };
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
