using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.MSExcel.Core;
using Melmedex.MSExcel.ExcelDriver;
using Melviren.MSExcel.ExcelDriver;
using Melmedex.MSExcel.Queries;
using Melmedex.Utilities;
using Melmedex.MSExcel.DataModel;


namespace Melmedex.MSExcel.Commands
{
    /// <summary>
    /// Reloads an MSExcelFile to synchronize the data between the Microsoft Office Excel application and Workbench.
    /// For instance, it is necessary to call this method when the ExcelSetup.NamedRangeKey has been modified, in order to 
    /// filter the named ranges based on the new NamedRangeKey's value. It is also necessary to reload the file if the
    /// workbook has been edited outside of Workbench, for instance to change a formula. 
    /// The method recreates MSExcelRange and Parameter entities as required. The existing results in Workbench are invalidated.
    /// </summary>
    /// <example>
    /// <para>
    /// The following example shows how to reload a file.
    /// </para>
    /// <code>
    ///     system1 = GetSystem(Name="XLS")
    ///     analysis1 = system1.GetContainer(ComponentName="Analysis")
    ///     setup1 = analysis1.GetExcelSetup()
    ///     file = setup1.GetFile()
    ///     file.Reload()
    /// </code>
    /// </example>
    [CommandAttribute("Reload", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.User, Namespace = "MSExcel")]
    [DataEntityMethodForJournaling("Melmedex.MSExcel.Core.Addin:Analysis", "MSExcelFile", "Reload")]
    public class ReloadFileCommand : ICommand, ICommandBase
    {
        /// <param name="File">The MSExcelFile.</param>
        /// <documentation cref="ReloadFileCommand" param="File" />
        [Parameter]
        public DataReference File;
        /// <param name="ErrorMessage">The error message returned if no valid named ranges have been found in the Microsoft Office Excel file.</param>
        /// <documentation cref="ReloadFileCommand" param="ErrorMessage" />
        [Parameter(IsOptional = true, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden, Default = null)]
        public Output<string> ErrorMessage;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;


        public void Execute(IFullContext context)
        {
            DataReference setup = GetExcelSetupQuery.InvokeAndWait(context, File.Container);
            string rangeKey;
            string unitSystemName;
            using (context.ContainerReadLock(setup.Container))
            {
                rangeKey = (string)context.Project.GetProperty(setup, "NamedRangeKey");
                unitSystemName = (string)context.Project.GetProperty(setup, "UnitSystemName");
            }
            Singleton<ExcelConnection>.Instance.ActivateWorkbook(context, File);
            Singleton<ExcelConnection>.Instance.SelectAllCells();
            List<ExcelNamedRange> namedRanges = new List<ExcelNamedRange>(Singleton<ExcelConnection>.Instance.GetFilteredNamedRanges(rangeKey));

            DataReferenceSet rangeRefs = GetRangesQuery.InvokeAndWait(context, File);
            List<DataReference> temporaryRanges = new List<DataReference>();
            foreach (DataReference rangeRef in rangeRefs)
            {
                string rangeName = rangeRef.Name;
                if (!rangeName.StartsWith(rangeKey) || !namedRanges.Exists(delegate (ExcelNamedRange namedRange) { return namedRange.Name == rangeName && namedRange.State != FilterState.Hidden; }))
                {
                    temporaryRanges.Add(rangeRef);
                }
            }
            foreach (DataReference temporaryRange in temporaryRanges)
            {
                UnpublishParameterInvoker.InvokeAndWait(context, File, temporaryRange);
            }

            // Update Entities
            // Retrieve the Excel file cache container
            DataObjectContainer fileCacheContainer;
            using (context.ContainerWriteLock(File.Container))
            {
                fileCacheContainer = (DataObjectContainer)context.Project.GetContainerObject(File.Container, "MSExcel_MagicKey");

                // Remove the MSExcelRange DataObjects for all entities that will not exist anymore
                foreach (DataReference temporaryRange in temporaryRanges)
                {
                    DataObject range = fileCacheContainer.GetDataObject(temporaryRange);
                    fileCacheContainer.DeleteDataObject(range);
                }
            }
            string message;
            bool success;
            using (fileCacheContainer.LockForWrites(context))
            {
                // Create the MSExcelRange DataObjects and the Parameter DataObjects for all added/moved/modified ranges
                success = EntityCreator.CreateExcelRanges(context, fileCacheContainer, namedRanges, File, unitSystemName, out message);

                // Set the Excel file state as up-to-date
                context.Project.SetProperty(File, "State", MSExcelFileDataObject.Status.UpToDate);

                // Whatever the existence of errors after the creation of new ranges, the results are invalidated since the ranges have been checked.
                fileCacheContainer.SignalRefreshed();
            }
            Output.SetIfNotNull(ErrorMessage, success ? string.Empty : message);
            // Display the message if required
            if (!string.IsNullOrEmpty(message))
            {
                context.EventManager.PublishAndWait(new StandardMessageEvent(MessageType.Info, "NamedRangeError", "ReloadFile", message, null));
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference File, Output<string> ErrorMessage)
        {
            ICommandBase command = Create(File, ErrorMessage);
            InvokeConfiguration configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReloadFileCommand Create()
        {
            return new ReloadFileCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReloadFileCommand Create(DataReference File)
        {
            return new ReloadFileCommand().SetFile(File);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static ReloadFileCommand Create(DataReference File, Output<string> ErrorMessage)
        {
            return new ReloadFileCommand().SetFile(File).SetErrorMessage(ErrorMessage);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReloadFileCommand SetFile(DataReference new_File)
        {
            File = new_File;
            _arguments_.Add("File");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public ReloadFileCommand SetErrorMessage(Output<string> new_ErrorMessage)
        {
            ErrorMessage = new_ErrorMessage;
            _arguments_.Add("ErrorMessage");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            ICommandBase command = this;
            context.InvokeAsync(command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            ICommandBase command = this;
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            ICommandBase command = this;
            context.InvokeAsync(progressMonitor, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            ICommandBase command = this;
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Reloads an MSExcelFile to synchronize the data between the Microsoft Office Excel application and Workbench.\r\n For instance, it is necessary to call this method when the ExcelSetup.NamedRangeKey has been modified, in order to \r\n filter the named ranges based on the new NamedRangeKey's value. It is also necessary to reload the file if the\r\n workbook has been edited outside of Workbench, for instance to change a formula. \r\n The method recreates MSExcelRange and Parameter entities as required. The existing results in Workbench are invalidated.\r\n </summary>\r\n <example>\r\n <para>\r\n The following example shows how to reload a file.\r\n </para>\r\n <code>\r\n     system1 = GetSystem(Name=\"XLS\")\r\n     analysis1 = system1.GetContainer(ComponentName=\"Analysis\")\r\n     setup1 = analysis1.GetExcelSetup()\r\n     file = setup1.GetFile()\r\n     file.Reload()\r\n </code>\r\n </example>";
            }
            if (paramName == "File")
                return "The MSExcelFile.";
            if (paramName == "ErrorMessage")
                return "The error message returned if no valid named ranges have been found in the Microsoft Office Excel file.";
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
