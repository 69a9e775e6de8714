using System;
using Melmedex.Core.Commands;



namespace Melmedex.EKM.Commands
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public  class SendChangesToRepositoryInvoker
    {
        public static string Name = "SendChangesToRepository";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, 
            System.String RepositoryPath,
            System.Boolean IncludeResultFiles,
            System.Boolean IncludeExternalFiles,
            System.Boolean IncludeUserFiles,
            System.Boolean ReleaseExclusiveControl,
            System.Boolean Checkin,
            System.Boolean CheckOut,
            System.String Comments)
        {
            var invoker = new SendChangesToRepositoryInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetIncludeResultFiles(IncludeResultFiles);
            invoker.SetIncludeExternalFiles(IncludeExternalFiles);
            invoker.SetIncludeUserFiles(IncludeUserFiles);
            invoker.SetReleaseExclusiveControl(ReleaseExclusiveControl);
            invoker.SetCheckin(Checkin);
            invoker.SetCheckOut(CheckOut);
            invoker.SetComments(Comments);

            return context.InvokeAsync(Name, invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, 
            System.String RepositoryPath,
            System.Boolean IncludeResultFiles,
            System.Boolean IncludeExternalFiles,
            System.Boolean IncludeUserFiles,
            System.Boolean ReleaseExclusiveControl,
            System.Boolean Checkin,
            System.Boolean CheckOut,
            System.String Comments)
        {
            var invoker = new SendChangesToRepositoryInvoker();
            invoker.SetRepositoryPath(RepositoryPath);
            invoker.SetIncludeResultFiles(IncludeResultFiles);
            invoker.SetIncludeExternalFiles(IncludeExternalFiles);
            invoker.SetIncludeUserFiles(IncludeUserFiles);
            invoker.SetReleaseExclusiveControl(ReleaseExclusiveControl);
            invoker.SetCheckin(Checkin);
            invoker.SetCheckOut(CheckOut);
            invoker.SetComments(Comments);


            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SendChangesToRepositoryInvoker Create()
        {
            return new SendChangesToRepositoryInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();

        public SendChangesToRepositoryInvoker SetRepositoryPath (System.String RepositoryPath)
        {
            _args["RepositoryPath"] = RepositoryPath;
            return this;
        }
        public SendChangesToRepositoryInvoker SetIncludeResultFiles (System.Boolean IncludeResultFiles)
        {
            _args["IncludeResultFiles"] = IncludeResultFiles;
            return this;
        }
        public SendChangesToRepositoryInvoker SetIncludeExternalFiles (System.Boolean IncludeExternalFiles)
        {
            _args["IncludeExternalFiles"] = IncludeExternalFiles;
            return this;
        }
        public SendChangesToRepositoryInvoker SetIncludeUserFiles (System.Boolean IncludeUserFiles)
        {
            _args["IncludeUserFiles"] = IncludeUserFiles;
            return this;
        }
        public SendChangesToRepositoryInvoker SetReleaseExclusiveControl (System.Boolean ReleaseExclusiveControl)
        {
            _args["ReleaseExclusiveControl"] = ReleaseExclusiveControl;
            return this;
        }
        public SendChangesToRepositoryInvoker SetCheckin (System.Boolean Checkin)
        {
            _args["Checkin"] = Checkin;
            return this;
        }
        public SendChangesToRepositoryInvoker SetCheckOut (System.Boolean CheckOut)
        {
            _args["CheckOut"] = CheckOut;
            return this;
        }
        public SendChangesToRepositoryInvoker SetComments (System.String Comments)
        {
            _args["Comments"] = Comments;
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
