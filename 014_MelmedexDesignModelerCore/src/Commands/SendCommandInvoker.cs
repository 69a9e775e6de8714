namespace Melmedex.DesignModeler.Core.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SendCommandInvoker
    {
        
        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public static string Name = "SendCommand";
        
        public SendCommandInvoker()
        {
        }
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, 
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer, string Command, 
                string Language)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            invoker.SetCommand(Command);
            invoker.SetLanguage(Language);
            return context.InvokeAsync(Name, invoker._args);
        }
        
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, 
                Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer, string Command, 
                string Language)
        {
            SendCommandInvoker invoker = new SendCommandInvoker();
            invoker.SetGeometryContainer(GeometryContainer);
            invoker.SetCommand(Command);
            invoker.SetLanguage(Language);
            context.InvokeAsync(Name, invoker._args).Wait();
        }
        
        public static SendCommandInvoker Create()
        {
            return new SendCommandInvoker();
        }
        
        public SendCommandInvoker SetGeometryContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference GeometryContainer)
        {
            _args["GeometryContainer"] = GeometryContainer;
            return this;
        }
        
        public SendCommandInvoker SetCommand(string Command)
        {
            _args["Command"] = Command;
            return this;
        }
        
        public SendCommandInvoker SetLanguage(string Language)
        {
            _args["Language"] = Language;
            return this;
        }
        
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
