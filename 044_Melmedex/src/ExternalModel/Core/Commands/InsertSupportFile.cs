/*
 * Inserts a support file into an external model setup container, links it to an existing file data
 * entry and returns the new reference. ValidateArguments requires a non-null container of the
 * ExternalModelSetup type. ExecuteCommand first checks that FilePath is a valid design point
 * location and throws otherwise. It then inserts the file, binds the FileDataProperty of FileData
 * and appends the new reference to its SupportingFiles. InvokeAndWait builds the command and
 * blocks until it finishes.
 */
using System;
using System.Linq;

using Melmedex.ExternalLoad.Common;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ExternalModel.Core.DataModel;
using Melmedex.Core.Locale;

namespace Melmedex.ExternalModel.Core.Commands
{
    [Command("InsertSupportFile", Namespace = "ExternalModel", Exposure = default(ExposureLevel))]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "InsertSupportFile")]
    public partial class InsertSupportFile : CommandHelper
    {
        #region Public Members

        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public DataReference FileData;

        [Parameter]
        public string FilePath;

        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<DataReference> File;

        public override void ExecuteCommand(IFullContext context)
        {
            DataReference supportFileReference = null;
            // An invalid location throws before File.Set, so File is only ever set to a reference
            // that was actually inserted.
            if (CommonHelper.IsPathValidDesignPointLocation(FilePath))
            {
                supportFileReference = ExternalModelFileCommandHelper.InsertSupportFile(context, Container, FilePath);

                // Finds the property entity behind FileData and binds it as
                // ExternalModelFileDataProperty, so that SupportingFiles records the newly
                // inserted file.
                DataReference FileDatProperty = DataModelHelper.GetProperty<DataReference>(context, FileData, "FileDataProperty");
                var FileDataProp = DataModelHelper.TryBind<ExternalModelFileDataProperty>(context, FileDatProperty);
                FileDataProp.SupportingFiles.Add(supportFileReference);

                // A path inside the current design point is still accepted and only produces a
                // warning.
                if (CommonHelper.IsPathCurrentDesignPoint(FilePath))
                    ErrorHelper.PublishWarningMessage(Message.Format("Please note that it is not recommended to add files from design point working directories."));
            }
            else
                throw new InvalidOperationException(Message.Format("Unable to select input file from design point location."));

            // File is an optional return value, so callers may ignore the inserted reference.
            File.Set(supportFileReference);
        }

        public override void ValidateArguments(IFullContext context)
        {
            // A missing container raises ArgumentException, while a container of the wrong type
            // raises InvalidOperationException.
            if (Container == null)
                throw new ArgumentException("Container cannot be null.");

            var containerType = context.Project.GetContainerType(Container);
            if (!containerType.Equals("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup"))
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
        }

        #endregion

        /// <summary>Runs the InsertSupportFile command and waits for it.</summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, Melmedex.Core.DataModel.DataReference FileData, string FilePath)
        {
            // The File output is not read back here, so callers of InvokeAndWait do not receive
            // the inserted reference.
            var command = new InsertSupportFile { Container = Container, FileData = FileData, FilePath = FilePath };
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
        }
    }
}
