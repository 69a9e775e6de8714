using System;
using Melmedex.Core.Commands;

namespace Melmedex.ACT.WorkBench.Commands
{
    ///<summary>
    ///Invoker used to invoke the command BuildBinaryExtension
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCode ("Melmedex.Core.CodeGeneration", "0.0" )]
    public class BuildBinaryExtensionInvoker {
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static string Name = "BuildBinaryExtension";
        ///<summary>
        ///Invoke command BuildBinaryExtension
        ///</summary>
        static public CommandAsyncResult InvokeAsync(IProtectedContext context, string Id, string Version, string OutputFolder, int SecurityOption) {
            var invoker = new BuildBinaryExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetOutputFolder(OutputFolder);
            invoker.SetSecurityOption(SecurityOption);
            return context.InvokeAsync(Name, invoker._args);
        }
        ///<summary>
        ///Invoke command BuildBinaryExtension
        ///</summary>
        static public void InvokeAndWait(IProtectedContext context, string Id, string Version, string OutputFolder, int SecurityOption) {
            var invoker = new BuildBinaryExtensionInvoker();
            invoker.SetId(Id);
            invoker.SetVersion(Version);
            invoker.SetOutputFolder(OutputFolder);
            invoker.SetSecurityOption(SecurityOption);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        ///<summary>
        ///Create invoker for command BuildBinaryExtension
        ///</summary>
        static public BuildBinaryExtensionInvoker Create() {
            return new BuildBinaryExtensionInvoker();
        }
        ///<summary>
        ///Set Command Arguments
        ///</summary>
        public BuildBinaryExtensionInvoker SetId(string Id) {
            _args["Id"] = Id;
            return this;
        }
        ///<summary>
        ///Set Command Arguments
        ///</summary>
        public BuildBinaryExtensionInvoker SetVersion(string Version) {
            _args["Version"] = Version;
            return this;
        }
        ///<summary>
        ///Set Command Arguments
        ///</summary>
        public BuildBinaryExtensionInvoker SetOutputFolder(string OutputFolder) {
            _args["OutputFolder"] = OutputFolder;
            return this;
        }
        ///<summary>
        ///Set Command Arguments
        ///</summary>
        public BuildBinaryExtensionInvoker SetSecurityOption(int SecurityOption) {
            _args["SecurityOption"] = SecurityOption;
            return this;
        }
        ///<summary>
        ///Invoke this command followed by others pending commands then wait for availability of the result
        ///</summary>
        public void InvokeAndWait(IProtectedContext context) {
            context.InvokeAsync(Name, _args).Wait();
        }
        ///<summary>
        ///Invoke this command followed by others pending commands
        ///</summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context) {
            return context.InvokeAsync(Name, _args);
        }
    }
}
