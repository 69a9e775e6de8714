using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MSExcel.Core;
using Melmedex.MSExcel.DataModel;
using Melmedex.MSExcel.ExcelDriver;
using Melviren.MSExcel.ExcelDriver;
using Melmedex.MSExcel.Queries;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.MSExcel.Commands
{
    /// <summary>
    ///  Adds a file to an MSExcelSetup entity by providing its FilePath. 
    ///  The method copies and registers the file into the Workbench project and returns an MSExcelFile entity if 
    ///  successful. The method also creates an MSExcelRange entity for each named range matching the ExcelSetup.NamedRangeKey 
    ///  prefix string (&quot;&quot; by default). 
    ///  If the file does not exist, is not an Excel file or cannot be registered into the project, the method 
    ///  throws an exception. If a file was already added to the MSExcelSetup, the method throws an exception as well because only
    ///  one file can be handled in each Analysis container. To use another file, the user has to Reset the data container first.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to add a file to the MSExcelSetup entity.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="XLS")
    ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
    ///     setup1 = analysis1.GetExcelSetup()
    ///     file = setup1.AddFile(FilePath="C:\Test\ProcessCalculation.xlsx")
    ///     write file.FileName
    ///     ranges = file.GetRanges()
    /// </code>
    /// </example>
    [Command("AddFile", Namespace = "MSExcel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Standard)]
    [Melmedex.Core.Commands.DataEntityMethodForJournaling("Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelSetup", "AddFile")]
    public partial class AddFileCommand : ICommand
    {
        /// <summary>
        /// The MSExcelSetup.
        /// </summary>
        [Parameter]
        public DataReference Setup;

        /// <summary>
        /// The Path of the original Microsoft Office Excel file to add.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public String FilePath;

        /// <summary>
        /// The error message returned if no valid named ranges have been found in the Microsoft Office Excel file.
        /// </summary>
        [Parameter(IsOptional = true, Default = null, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Restricted)]
        public Output<String> ErrorMessage;


        /// <summary>
        /// The DataReference of the added file.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "xlsfile")]
        public Output<DataReference> CreatedFile;


        /// <summary>
        /// Command execute method
        /// </summary>
        /// <param name="context">Command execution context</param>
        public void Execute(IFullContext context)
        {
            if (String.IsNullOrEmpty(this.FilePath))
            {
                throw new ArgumentNullException("FilePath");
            }

            if (!FileSystem.DoesFileExist(this.FilePath))
            {
                throw new ArgumentException(Message.Format("File {0} does not exist.", this.FilePath), "FilePath");
            }

            if (this.Setup == null)
            {
                throw new ArgumentNullException("Setup");
            }

            // Only one workbook is allowed per setup, so any file that is already attached stops
            // the command before anything is copied or registered. The caller must reset the setup
            // first.
            if (GetFileInvoker.InvokeAndWait(context, this.Setup, String.Empty) != null)
            {
                // Check if a file exists before copying, otherwise cancel the operation.
                throw new InvalidOperationException(Message.Format("A file has already been added. The Setup must be reset before to add a new file."));
            }

            var scPartition = this.Setup.Container; // Component container for the MS Excel system.
            var originalFilePath = Path.GetFullPath(this.FilePath);
            var originalFileInfo = new FileInfo(originalFilePath);
            var systemDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, scPartition);
            var fileName = originalFileInfo.Name;

            // Check that no other workbooks (Excel Files) with the same name are already opened, and if needed,
            // use a unique file name.
            if (Singleton<ExcelConnection>.Instance.IsWorkbookAlreadyOpened(fileName))
            {
                // Prefixing with the unique system directory name keeps the copy from clashing
                // with a workbook of the same name that is already open in the shared Excel
                // connection, for example "XLS1" + "Calc.xlsx" gives "XLS1Calc.xlsx".
                fileName = systemDirName + fileName;
            }

            var designPointDir = context.Project.FileManager.GetSystemDirectoryPath(FileManager.GetGlobalDesignPointDirectoryName(), systemDirName, true);
            var pathToSave = Path.Combine(designPointDir, fileName);
            // The overwrite flag is true, so a leftover copy with the same name in the design
            // point directory is replaced instead of making CopyTo throw.
            var copiedFile = originalFileInfo.CopyTo(pathToSave, true);

            // Make the file writable even if the copied file in the Global DesignPoint directory is always writable.
            copiedFile.IsReadOnly = false;

            var fileType = Addin.GetXlsFileTypeRef(context);

            // The registered path is the copy inside the project, never the user's original, so
            // later edits affect only the project's file.
            var fileReference = RegisterFileCommand.InvokeAndWait(context as IProtectedContext, pathToSave, null, fileType);

            AssociateFileWithContainerCommand.InvokeAndWait(context as IProtectedContext, fileReference, scPartition);

            // Global instance of the RecentlyUsedFilesManager
            RecentlyUsedFilesManager.AddFile(originalFilePath, "MicrosoftExcelFileType");

            DataReference excelFile;
            DataObjectContainer dataObjectContainer;
            MSExcelFileDataObject excelDataObject;

            // The data object is created under a write lock on the container so that no other
            // writer sees it half-initialised. The lock is released before the workbook is opened.
            using (context.ContainerWriteLock(scPartition))
            {
                dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(scPartition, "MSExcel_MagicKey");
                excelDataObject = new MSExcelFileDataObject("File", dataObjectContainer);
                excelDataObject.OriginalFilePath = originalFilePath;
                excelDataObject.FileName = copiedFile.Name;
                excelDataObject.DisplayText = copiedFile.Name;
                excelDataObject.FileReference = fileReference;
                excelFile = (DataReference)excelDataObject.GetDataReference();
            }

            // Registration, association and the data object already exist at this point, so a
            // failed open must undo all three before rethrowing. The copied file and the recently
            // used entry are not rolled back here.
            try
            {
                Singleton<ExcelConnection>.Instance.Open(excelFile, pathToSave);
            }
            catch
            {
                // An exception raised, we delete everything that was created and before rethrow the exception.
                UnregisterFileCommand.InvokeAndWait(context as IProtectedContext, fileReference, true, true);
                // Unregistering comes before disassociating. The catch block undoes the
                // registration and association in the reverse of the order they were made.
                DisassociateFileWithContainerCommand.InvokeAndWait(context as IProtectedContext, fileReference, scPartition);
                using (context.ContainerWriteLock(scPartition))
                {
                    dataObjectContainer.DeleteDataObject(excelDataObject);
                }

                throw;
            }

            // This relies on the workbook just opened being the active one in the shared
            // connection.
            Singleton<ExcelConnection>.Instance.SelectAllCells();

            string excelFileErrorMessage;
            bool areRangesSuccessfullyImported;
            MSExcelSetupDataObject excelSetupParentEntity;
            List<ExcelNamedRange> filteredNamedRanges;

            // The setup entity is bound and the ranges are created under one lock, so the prefix
            // filter and the unit system come from a single consistent state of the setup.
            using (context.ContainerWriteLock(scPartition))
            {
                excelSetupParentEntity = context.Project.Bind<MSExcelSetupDataObject>(this.Setup);

                // Connect the excelFile to the Setup
                excelDataObject.ConnectToSetupEvents(excelSetupParentEntity);

                // The list keeps only the names that match the setup's NamedRangeKey prefix. An
                // empty list is passed on, and CreateExcelRanges is expected to report it through
                // its failure flag and message.
                filteredNamedRanges = new List<ExcelNamedRange>(Singleton<ExcelConnection>.Instance.GetFilteredNamedRanges(excelSetupParentEntity.NamedRangeKey));

                // In case the excel file has no valid ranges we need to prevent creating a new ExcellFile and
                // ExcelRanges entities and return an error message.
                areRangesSuccessfullyImported = EntityCreator.CreateExcelRanges(context, dataObjectContainer, filteredNamedRanges, excelFile, excelSetupParentEntity.UnitSystemName, out excelFileErrorMessage);
            }

            Output.SetIfNotNull(CreatedFile, excelFile);
            // On success the optional output gets an empty string rather than null. Callers can
            // therefore test it for emptiness either way.
            Output.SetIfNotNull(ErrorMessage, areRangesSuccessfullyImported ? String.Empty : excelFileErrorMessage);

            // The warning depends on the message text, not on the success flag. Any non-empty
            // message is published, even when the ranges were imported. The file entity is still
            // returned when no ranges were found.
            if (!String.IsNullOrEmpty(excelFileErrorMessage))
            {
                context.EventManager.PublishAndWait(new StandardMessageEvent(MessageType.Warning, "NamedRangeError", "AddFile", excelFileErrorMessage));
            }
        }
    }
}
