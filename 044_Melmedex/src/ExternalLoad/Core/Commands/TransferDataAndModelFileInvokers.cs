#pragma warning disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
namespace Melmedex.ExternalLoad.Core.Commands
{
    /// <summary>
    /// Check if the supplied transfer and properties are supported. Returns the transfer data type if it is compatible.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupCanUseTransferDataInvoker
    {
        public static Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> InvokeAsync(Melmedex.Core.Commands.IQueryContext context, 
                                Melmedex.Core.DataModel.DataReference SourceComponentTemplate,
                                Melmedex.Core.DataModel.DataReference TargetComponentTemplate,
                                string TransferName,
                                object SourceSystemProperties,
                                object TargetSystemProperties,
                                object TransferDataTypes
                                )
        {
            var invoker = new SetupCanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(Name, invoker._args);
            return CanUseDataTypes;
        }

        public static System.Collections.Generic.List<string> InvokeAndWait(Melmedex.Core.Commands.IQueryContext context, 
                                Melmedex.Core.DataModel.DataReference SourceComponentTemplate,
                                Melmedex.Core.DataModel.DataReference TargetComponentTemplate,
                                string TransferName,
                                object SourceSystemProperties,
                                object TargetSystemProperties,
                                object TransferDataTypes
                                )
        {
            var invoker = new SetupCanUseTransferDataInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> CanUseDataTypes = new Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes);
            context.InvokeAsync(Name, invoker._args).Wait();
            return CanUseDataTypes.Get();
        }

        public static SetupCanUseTransferDataInvoker Create()
        {
            return new SetupCanUseTransferDataInvoker();
        }

        /// <summary>
        /// Source component template.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetSourceComponentTemplate(
                Melmedex.Core.DataModel.DataReference @SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }


        /// <summary>
        /// Target component template.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetTargetComponentTemplate(
                Melmedex.Core.DataModel.DataReference @TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }


        /// <summary>
        /// Transfer name.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetTransferName(
                string @TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }


        /// <summary>
        /// Source system properties.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetSourceSystemProperties(
                object @SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }


        /// <summary>
        /// Target system properties.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetTargetSystemProperties(
                object @TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }


        /// <summary>
        /// Transfer data types.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetTransferDataTypes(
                object @TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }


        /// <summary>
        /// Compatible transfer data types.
        /// </summary>
        public SetupCanUseTransferDataInvoker SetCanUseDataTypes(
                Melmedex.Core.Commands.Output<System.Collections.Generic.List<string>> @CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "SetupCanUseTransferData";

        public SetupCanUseTransferDataInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalModel.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddRepositoryFileInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
                                Melmedex.Core.DataModel.DataReference File
                                )
        {
            var invoker = new AddRepositoryFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFile(File);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetFileData(FileData);
            context.InvokeAsync(Name, invoker._args);
            return FileData;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
                                Melmedex.Core.DataModel.DataReference File
                                )
        {
            var invoker = new AddRepositoryFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFile(File);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetFileData(FileData);
            context.InvokeAsync(Name, invoker._args).Wait();
            return FileData.Get();
        }

        public static AddRepositoryFileInvoker Create()
        {
            return new AddRepositoryFileInvoker();
        }

        public AddRepositoryFileInvoker SetContainer(
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference @Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public AddRepositoryFileInvoker SetFile(
                Melmedex.Core.DataModel.DataReference @File)
        {
            _args["File"] = File;
            return this;
        }

        public AddRepositoryFileInvoker SetFileData(
                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> @FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "AddRepositoryFile";

        public AddRepositoryFileInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalModel.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddDataFileInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
                                string FilePath
                                )
        {
            var invoker = new AddDataFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetFileData(FileData);
            context.InvokeAsync(Name, invoker._args);
            return FileData;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
                                string FilePath
                                )
        {
            var invoker = new AddDataFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetFileData(FileData);
            context.InvokeAsync(Name, invoker._args).Wait();
            return FileData.Get();
        }

        public static AddDataFileInvoker Create()
        {
            return new AddDataFileInvoker();
        }

        public AddDataFileInvoker SetContainer(
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference @Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public AddDataFileInvoker SetFilePath(
                string @FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public AddDataFileInvoker SetFileData(
                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> @FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "AddDataFile";

        public AddDataFileInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalModel.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteFileDataInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.DataReference LoadData,
                                Melmedex.Core.DataModel.DataReference FileData
                                )
        {
            var invoker = new DeleteFileDataInvoker();
            invoker.SetLoadData(LoadData);
            invoker.SetFileData(FileData);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.DataReference LoadData,
                                Melmedex.Core.DataModel.DataReference FileData
                                )
        {
            var invoker = new DeleteFileDataInvoker();
            invoker.SetLoadData(LoadData);
            invoker.SetFileData(FileData);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static DeleteFileDataInvoker Create()
        {
            return new DeleteFileDataInvoker();
        }

        public DeleteFileDataInvoker SetLoadData(
                Melmedex.Core.DataModel.DataReference @LoadData)
        {
            _args["LoadData"] = LoadData;
            return this;
        }

        public DeleteFileDataInvoker SetFileData(
                Melmedex.Core.DataModel.DataReference @FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "DeleteFileData";

        public DeleteFileDataInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalModel.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteFileDataOutputDirectoryInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                                string OutputDirectoryPath
                                )
        {
            var invoker = new DeleteFileDataOutputDirectoryInvoker();
            invoker.SetOutputDirectoryPath(OutputDirectoryPath);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                                string OutputDirectoryPath
                                )
        {
            var invoker = new DeleteFileDataOutputDirectoryInvoker();
            invoker.SetOutputDirectoryPath(OutputDirectoryPath);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static DeleteFileDataOutputDirectoryInvoker Create()
        {
            return new DeleteFileDataOutputDirectoryInvoker();
        }

        public DeleteFileDataOutputDirectoryInvoker SetOutputDirectoryPath(
                string @OutputDirectoryPath)
        {
            _args["OutputDirectoryPath"] = OutputDirectoryPath;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "DeleteFileDataOutputDirectory";

        public DeleteFileDataOutputDirectoryInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalModel.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateFileDataInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.DataReference LoadData,
                                Melmedex.Core.DataModel.DataReference FileData
                                )
        {
            var invoker = new DuplicateFileDataInvoker();
            invoker.SetLoadData(LoadData);
            invoker.SetFileData(FileData);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.DataReference LoadData,
                                Melmedex.Core.DataModel.DataReference FileData
                                )
        {
            var invoker = new DuplicateFileDataInvoker();
            invoker.SetLoadData(LoadData);
            invoker.SetFileData(FileData);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static DuplicateFileDataInvoker Create()
        {
            return new DuplicateFileDataInvoker();
        }

        public DuplicateFileDataInvoker SetLoadData(
                Melmedex.Core.DataModel.DataReference @LoadData)
        {
            _args["LoadData"] = LoadData;
            return this;
        }

        public DuplicateFileDataInvoker SetFileData(
                Melmedex.Core.DataModel.DataReference @FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "DuplicateFileData";

        public DuplicateFileDataInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalModel.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DuplicateSupportingFileInvoker
    {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.DataReference FileData,
                                string FileIdentifier
                                )
        {
            var invoker = new DuplicateSupportingFileInvoker();
            invoker.SetFileData(FileData);
            invoker.SetFileIdentifier(FileIdentifier);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.DataReference FileData,
                                string FileIdentifier
                                )
        {
            var invoker = new DuplicateSupportingFileInvoker();
            invoker.SetFileData(FileData);
            invoker.SetFileIdentifier(FileIdentifier);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static DuplicateSupportingFileInvoker Create()
        {
            return new DuplicateSupportingFileInvoker();
        }

        public DuplicateSupportingFileInvoker SetFileData(
                Melmedex.Core.DataModel.DataReference @FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }

        public DuplicateSupportingFileInvoker SetFileIdentifier(
                string @FileIdentifier)
        {
            _args["FileIdentifier"] = FileIdentifier;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "DuplicateSupportingFile";

        public DuplicateSupportingFileInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
namespace Melmedex.ExternalModel.Core.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class InsertDataFileInvoker
    {
        public static Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
                                int Index,
                                string FilePath
                                )
        {
            var invoker = new InsertDataFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetIndex(Index);
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetFileData(FileData);
            context.InvokeAsync(Name, invoker._args);
            return FileData;
        }

        public static Melmedex.Core.DataModel.DataReference InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container,
                                int Index,
                                string FilePath
                                )
        {
            var invoker = new InsertDataFileInvoker();
            invoker.SetContainer(Container);
            invoker.SetIndex(Index);
            invoker.SetFilePath(FilePath);
            Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> FileData = new Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference>();
            invoker.SetFileData(FileData);
            context.InvokeAsync(Name, invoker._args).Wait();
            return FileData.Get();
        }

        public static InsertDataFileInvoker Create()
        {
            return new InsertDataFileInvoker();
        }

        public InsertDataFileInvoker SetContainer(
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference @Container)
        {
            _args["Container"] = Container;
            return this;
        }


        /// <summary>
        /// The index used to replace a file with a matching index in the file data list.  If no files have a given index the file will be appended.
        /// </summary>
        public InsertDataFileInvoker SetIndex(
                int @Index)
        {
            _args["Index"] = Index;
            return this;
        }


        /// <summary>
        /// The full path of the file as well as the file name and extension.
        /// </summary>
        public InsertDataFileInvoker SetFilePath(
                string @FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public InsertDataFileInvoker SetFileData(
                Melmedex.Core.Commands.Output<Melmedex.Core.DataModel.DataReference> @FileData)
        {
            _args["FileData"] = FileData;
            return this;
        }

        private Melmedex.Core.Commands.ArgumentDictionary _args
            = new Melmedex.Core.Commands.ArgumentDictionary();

        public static string Name = "InsertDataFile";

        public InsertDataFileInvoker() { }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
