using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalLoad.Core.Commands.Standard
{
    ///<summary>
    ///Set type of BRD file
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetBRDTypeInvoker
    {
        public static string Name = "SetBRDType";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty)
        {
            SetBRDTypeInvoker invoker = new SetBRDTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(SetBRDTypeInvoker.Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty)
        {
            SetBRDTypeInvoker invoker = new SetBRDTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
             context.InvokeAsync(SetBRDTypeInvoker.Name,invoker._args).Wait();
        }
        public static SetBRDTypeInvoker Create()
        {
            return new SetBRDTypeInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetBRDTypeInvoker SetFileDataProperty(DataReference FileDataProperty){_args["FileDataProperty"] = FileDataProperty; return this; }
        public void InvokeAndWait(IProtectedContext context){context.InvokeAsync(SetBRDTypeInvoker.Name,_args).Wait();}
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetBRDTypeInvoker.Name,_args);
        }
    }
    ///<summary>
    ///Set type of CONDENSE file
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetCONDTypeInvoker
    {
        public static string Name = "SetCONDType";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty)
        {
            SetCONDTypeInvoker invoker = new SetCONDTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(SetCONDTypeInvoker.Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty)
        {
            SetCONDTypeInvoker invoker = new SetCONDTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
             context.InvokeAsync(SetCONDTypeInvoker.Name,invoker._args).Wait();
        }
        public static SetCONDTypeInvoker Create()
        {
            return new SetCONDTypeInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetCONDTypeInvoker SetFileDataProperty(DataReference FileDataProperty){_args["FileDataProperty"] = FileDataProperty; return this; }
        public void InvokeAndWait(IProtectedContext context){context.InvokeAsync(SetCONDTypeInvoker.Name,_args).Wait();}
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetCONDTypeInvoker.Name,_args);
        }
    }
    ///<summary>
    ///Set type of modal modal file
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetMCMTypeInvoker
    {
        public static string Name = "SetMCMType";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty)
        {
            SetMCMTypeInvoker invoker = new SetMCMTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(SetMCMTypeInvoker.Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty)
        {
            SetMCMTypeInvoker invoker = new SetMCMTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
             context.InvokeAsync(SetMCMTypeInvoker.Name,invoker._args).Wait();
        }
        public static SetMCMTypeInvoker Create()
        {
            return new SetMCMTypeInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetMCMTypeInvoker SetFileDataProperty(DataReference FileDataProperty){_args["FileDataProperty"] = FileDataProperty; return this; }
        public void InvokeAndWait(IProtectedContext context){context.InvokeAsync(SetMCMTypeInvoker.Name,_args).Wait();}
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetMCMTypeInvoker.Name,_args);
        }
    }
    ///<summary>
    ///Set type of SIP file
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetSIPTypeInvoker
    {
        public static string Name = "SetSIPType";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty)
        {
            SetSIPTypeInvoker invoker = new SetSIPTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(SetSIPTypeInvoker.Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty)
        {
            SetSIPTypeInvoker invoker = new SetSIPTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
             context.InvokeAsync(SetSIPTypeInvoker.Name,invoker._args).Wait();
        }
        public static SetSIPTypeInvoker Create()
        {
            return new SetSIPTypeInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetSIPTypeInvoker SetFileDataProperty(DataReference FileDataProperty){_args["FileDataProperty"] = FileDataProperty; return this; }
        public void InvokeAndWait(IProtectedContext context){context.InvokeAsync(SetSIPTypeInvoker.Name,_args).Wait();}
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetSIPTypeInvoker.Name,_args);
        }
    }
    ///<summary>
    ///Set type of TGZ file
    ///</summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetTGZTypeInvoker
    {
        public static string Name = "SetTGZType";
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileDataProperty)
        {
            SetTGZTypeInvoker invoker = new SetTGZTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
            return context.InvokeAsync(SetTGZTypeInvoker.Name,invoker._args);
        }
        public static void InvokeAndWait(IProtectedContext context, DataReference FileDataProperty)
        {
            SetTGZTypeInvoker invoker = new SetTGZTypeInvoker();
            invoker.SetFileDataProperty(FileDataProperty);
             context.InvokeAsync(SetTGZTypeInvoker.Name,invoker._args).Wait();
        }
        public static SetTGZTypeInvoker Create()
        {
            return new SetTGZTypeInvoker();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public SetTGZTypeInvoker SetFileDataProperty(DataReference FileDataProperty){_args["FileDataProperty"] = FileDataProperty; return this; }
        public void InvokeAndWait(IProtectedContext context){context.InvokeAsync(SetTGZTypeInvoker.Name,_args).Wait();}
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(SetTGZTypeInvoker.Name,_args);
        }
    }
}
