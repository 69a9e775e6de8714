using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System;
using System.CodeDom.Compiler;

namespace Melmedex.CFX.Foundation.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class EditDefFileInCommandEditorInvoker
    {
        public EditDefFileInCommandEditorInvoker()
        {
        }
        
        ArgumentDictionary _args = new ArgumentDictionary();
        
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, System.String FilePath)
        {
            var invoker = new EditDefFileInCommandEditorInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, System.String FilePath)
        {
            var invoker = new EditDefFileInCommandEditorInvoker();
            invoker.SetContainer(Container);
            invoker.SetFilePath(FilePath);
            var result=context.InvokeAsync(Name, invoker._args);
            result.Wait();
        }
        
        public static EditDefFileInCommandEditorInvoker Create()
        {
            return new EditDefFileInCommandEditorInvoker();
        }
        
        public EditDefFileInCommandEditorInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"]=Container;
            return this;
        }
        
        public EditDefFileInCommandEditorInvoker SetFilePath(System.String FilePath)
        {
            _args["FilePath"]=FilePath;
            return this;
        }
        
        public void InvokeAndWait(IProtectedContext context)
        {
            var result=context.InvokeAsync(Name, _args);
            result.Wait();
        }
        
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
        
        public static System.String Name="EditDefFileInCommandEditor";
    }
}
