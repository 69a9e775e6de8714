using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;



namespace Melmedex.EKM.Commands
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class UploadToRepositoryInvoker
    {
        public static string Name = "UploadToRepository";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, 
            List<System.String> LocalFilePaths,
            System.String RepositoryFolderPath,
            System.Boolean GetExclusiveControl,
            System.Boolean PlaceUnderVersionControl,
            System.Boolean CheckOut,
            System.String Description,
            System.Boolean Overwrite,
            System.Boolean ModifyAlert,
            System.Boolean DownloadAlert,
            System.Boolean VersionControlAlert,
            System.Boolean LifeCycleAlert)
        {
            var invoker = new UploadToRepositoryInvoker();
            invoker.SetLocalFilePaths(LocalFilePaths);
            invoker.SetRepositoryFolderPath(RepositoryFolderPath);
            invoker.SetGetExclusiveControl(GetExclusiveControl);
            invoker.SetPlaceUnderVersionControl(PlaceUnderVersionControl);
            invoker.SetCheckOut(CheckOut);
            invoker.SetDescription(Description);
            invoker.SetOverwrite(Overwrite);
            invoker.SetModifyAlert(ModifyAlert);
            invoker.SetDownloadAlert(DownloadAlert);
            invoker.SetVersionControlAlert(VersionControlAlert);
            invoker.SetLifeCycleAlert(LifeCycleAlert);

            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, 
            List<System.String> LocalFilePaths,
            System.String RepositoryFolderPath,
            System.Boolean GetExclusiveControl,
            System.Boolean PlaceUnderVersionControl,
            System.Boolean CheckOut,
            System.String Description,
            System.Boolean Overwrite,
            System.Boolean ModifyAlert,
            System.Boolean DownloadAlert,
            System.Boolean VersionControlAlert,
            System.Boolean LifeCycleAlert)
        {
            var invoker = new UploadToRepositoryInvoker();
            invoker.SetLocalFilePaths(LocalFilePaths);
            invoker.SetRepositoryFolderPath(RepositoryFolderPath);
            invoker.SetGetExclusiveControl(GetExclusiveControl);
            invoker.SetPlaceUnderVersionControl(PlaceUnderVersionControl);
            invoker.SetCheckOut(CheckOut);
            invoker.SetDescription(Description);
            invoker.SetOverwrite(Overwrite);
            invoker.SetModifyAlert(ModifyAlert);
            invoker.SetDownloadAlert(DownloadAlert);
            invoker.SetVersionControlAlert(VersionControlAlert);
            invoker.SetLifeCycleAlert(LifeCycleAlert);


            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static UploadToRepositoryInvoker Create()
        {
            return new UploadToRepositoryInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();

        public UploadToRepositoryInvoker SetLocalFilePaths (List<System.String> LocalFilePaths)
        {
            _args["LocalFilePaths"] = LocalFilePaths;
            return this;
        }
        public UploadToRepositoryInvoker SetRepositoryFolderPath (System.String RepositoryFolderPath)
        {
            _args["RepositoryFolderPath"] = RepositoryFolderPath;
            return this;
        }
        public UploadToRepositoryInvoker SetGetExclusiveControl (System.Boolean GetExclusiveControl)
        {
            _args["GetExclusiveControl"] = GetExclusiveControl;
            return this;
        }
        public UploadToRepositoryInvoker SetPlaceUnderVersionControl (System.Boolean PlaceUnderVersionControl)
        {
            _args["PlaceUnderVersionControl"] = PlaceUnderVersionControl;
            return this;
        }
        public UploadToRepositoryInvoker SetCheckOut (System.Boolean CheckOut)
        {
            _args["CheckOut"] = CheckOut;
            return this;
        }
        public UploadToRepositoryInvoker SetDescription (System.String Description)
        {
            _args["Description"] = Description;
            return this;
        }
        public UploadToRepositoryInvoker SetOverwrite (System.Boolean Overwrite)
        {
            _args["Overwrite"] = Overwrite;
            return this;
        }
        public UploadToRepositoryInvoker SetModifyAlert (System.Boolean ModifyAlert)
        {
            _args["ModifyAlert"] = ModifyAlert;
            return this;
        }
        public UploadToRepositoryInvoker SetDownloadAlert (System.Boolean DownloadAlert)
        {
            _args["DownloadAlert"] = DownloadAlert;
            return this;
        }
        public UploadToRepositoryInvoker SetVersionControlAlert (System.Boolean VersionControlAlert)
        {
            _args["VersionControlAlert"] = VersionControlAlert;
            return this;
        }
        public UploadToRepositoryInvoker SetLifeCycleAlert (System.Boolean LifeCycleAlert)
        {
            _args["LifeCycleAlert"] = LifeCycleAlert;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public CommandAsyncResult InvokeAsync (IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
