using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalLoad.Core.Commands
{
    ///<summary>
    ///Callback for when setup sources change. This signals the setup object to check the new state of the sources.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetupSourcesChangedInvoker
    {
        public static string Name = "SetupSourcesChanged";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object SourceContainers)
        {
            SetupSourcesChangedInvoker invoker = new SetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(SetupSourcesChangedInvoker.Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object SourceContainers)
        {
            SetupSourcesChangedInvoker invoker = new SetupSourcesChangedInvoker();
            invoker.SetContainer(Container);
            invoker.SetSourceContainers(SourceContainers);
             context.InvokeAsync(SetupSourcesChangedInvoker.Name,invoker._args).Wait();
        }
        public static SetupSourcesChangedInvoker Create()
        {
            return new SetupSourcesChangedInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetupSourcesChangedInvoker SetContainer(DataContainerReference Container){_args["Container"] = Container; return this; }
        public SetupSourcesChangedInvoker SetSourceContainers(object SourceContainers){_args["SourceContainers"] = SourceContainers; return this; }
        public void InvokeAndWait(IProtectedContext context){context.InvokeAsync(SetupSourcesChangedInvoker.Name,_args).Wait();}
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetupSourcesChangedInvoker.Name,_args);
        }
    }
    ///<summary>
    ///Callback for when setup is updated. This signals the setup object to update its state accordingly.
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class UpdateSetupInvoker
    {
        public static string Name = "UpdateSetup";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object RepositoryFilesToRefresh)
        {
            UpdateSetupInvoker invoker = new UpdateSetupInvoker();
            invoker.SetContainer(Container);
            invoker.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
            return context.InvokeAsync(UpdateSetupInvoker.Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object RepositoryFilesToRefresh)
        {
            UpdateSetupInvoker invoker = new UpdateSetupInvoker();
            invoker.SetContainer(Container);
            invoker.SetRepositoryFilesToRefresh(RepositoryFilesToRefresh);
             context.InvokeAsync(UpdateSetupInvoker.Name,invoker._args).Wait();
        }
        public static UpdateSetupInvoker Create()
        {
            return new UpdateSetupInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public UpdateSetupInvoker SetContainer(DataContainerReference Container){_args["Container"] = Container; return this; }
        public UpdateSetupInvoker SetRepositoryFilesToRefresh(object RepositoryFilesToRefresh){_args["RepositoryFilesToRefresh"] = RepositoryFilesToRefresh; return this; }
        public void InvokeAndWait(IProtectedContext context){context.InvokeAsync(UpdateSetupInvoker.Name,_args).Wait();}
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(UpdateSetupInvoker.Name,_args);
        }
    }
    ///<summary>
    ///Can a setup duplicate with these properties
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanDuplicateSetupInvoker
    {
        public static string Name = "CanDuplicateSetup";
        public static Output<bool> InvokeAsync(IQueryContext context, Dictionary<string,List<string>> DuplicatingSystemProperties, Dictionary<string,List<string>> NewSystemProperties)
        {
            CanDuplicateSetupInvoker invoker = new CanDuplicateSetupInvoker();
            invoker.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            invoker.SetNewSystemProperties(NewSystemProperties);
            Output<bool> CanDuplicateOutput = new Output<bool>();
            invoker.SetCanDuplicate(CanDuplicateOutput);
            context.InvokeAsync(CanDuplicateSetupInvoker.Name, invoker._args);
            return CanDuplicateOutput;
        }
        public static bool InvokeAndWait(IQueryContext context, Dictionary<string,List<string>> DuplicatingSystemProperties, Dictionary<string,List<string>> NewSystemProperties)
        {
            CanDuplicateSetupInvoker invoker = new CanDuplicateSetupInvoker();
            invoker.SetDuplicatingSystemProperties(DuplicatingSystemProperties);
            invoker.SetNewSystemProperties(NewSystemProperties);
            Output<bool> CanDuplicateOutput = new Output<bool>();
            invoker.SetCanDuplicate(CanDuplicateOutput);
            context.InvokeAsync(CanDuplicateSetupInvoker.Name, invoker._args).Wait();
            return CanDuplicateOutput.Get();
        }
        public static CanDuplicateSetupInvoker Create()
        {
            return new CanDuplicateSetupInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public CanDuplicateSetupInvoker SetDuplicatingSystemProperties(Dictionary<string,List<string>> DuplicatingSystemProperties){_args["DuplicatingSystemProperties"] = DuplicatingSystemProperties; return this; }
        public CanDuplicateSetupInvoker SetNewSystemProperties(Dictionary<string,List<string>> NewSystemProperties){_args["NewSystemProperties"] = NewSystemProperties; return this; }
        public CanDuplicateSetupInvoker SetCanDuplicate(Output<bool> CanDuplicate){ _args["CanDuplicate"] = CanDuplicate;return this; }
        public void InvokeAndWait(IQueryContext context){context.InvokeAsync(CanDuplicateSetupInvoker.Name, _args).Wait();}
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(CanDuplicateSetupInvoker.Name, _args);
        }
    }
}
