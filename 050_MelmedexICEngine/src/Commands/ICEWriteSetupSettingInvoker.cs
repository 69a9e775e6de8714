using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;

namespace Melmedex.ICEngine.Commands
{
using System.Collections.Generic;
using System.CodeDom.Compiler;

[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
public class ICEWriteSetupSettingInvoker
{
    public static string Name = "ICEWriteSetupSetting";

    ArgumentDictionary _args = new ArgumentDictionary();

    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference contRef, string filepath)
    {
        var createMelviren = new ICEWriteSetupSettingInvoker();
        createMelviren.SetcontRef(contRef);
        createMelviren.Setfilepath(filepath);
        return ((IQueryContext)context).InvokeAsync(ICEWriteSetupSettingInvoker.Name, createMelviren._args);
    }
    
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference contRef, string filepath)
    {
        var createMelviren = new ICEWriteSetupSettingInvoker();
        createMelviren.SetcontRef(contRef);
        createMelviren.Setfilepath(filepath);
        ((IQueryContext)context).InvokeAsync(ICEWriteSetupSettingInvoker.Name, createMelviren._args).Wait();
    }
    
    public static ICEWriteSetupSettingInvoker Create()
    {
        return new ICEWriteSetupSettingInvoker();
    }
    public ICEWriteSetupSettingInvoker SetcontRef(DataContainerReference contRef)
    {
        ((Dictionary<string, object>)_args)["contRef"] = contRef;
        return this;
    }
    public ICEWriteSetupSettingInvoker Setfilepath(string filepath)
    {
        ((Dictionary<string, object>)_args)["filepath"] = filepath;
        return this;
    }

    public void InvokeAndWait(IProtectedContext context)
    {
        ((IQueryContext)context).InvokeAsync(ICEWriteSetupSettingInvoker.Name, _args).Wait();
    }

    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
        return ((IQueryContext)context).InvokeAsync(ICEWriteSetupSettingInvoker.Name, _args);
    }
}
}
