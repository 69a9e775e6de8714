// DO NOT CHANGE CODE IN THIS FILE. ANY CHANGE WOULD BE OVERWRITTEN WHEN THIS CODE IS REGENERATED.

using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core;

namespace Melmedex.ACT.WorkBench.Queries
{
	[Query("GetDebugMode", Namespace="Extensions", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    public class GetDebugModeQuery
: IQuery
{
    [Parameter(IsReturnValue=true)]
    public Output<bool> DebugMode;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    public void Execute(Melmedex.Core.Commands.IQueryContext context)
    {
        lock (Melmedex.ACT.WorkBench.Addin.MagicKey)
        {
            bool flag;
            flag = (!Melmedex.Core.Components.Validation.Validator.Check(Melmedex.ACT.WorkBench.Addin.ANSYSLI_CAP_MELVIREN_ACT))?false: true;
            bool debugMode;
            debugMode = false;
            if (flag)
            {
                try
                {
                    debugMode = (bool)Melmedex.Core.Preference.Queries.GetPreferenceValueQuery.InvokeAndWait(context, "ACT_DebugMode");
                }
                catch
                {
                }
            }
    
            DebugMode.Set(debugMode);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context)
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        context.InvokeAsync(query);
        return DebugMode;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context)
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        var invokeConfiguration = new InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return DebugMode.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        context.InvokeAsync(progressMonitor, query);
        return DebugMode;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        var invokeConfiguration = new InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        invokeConfiguration.ProgressMonitor = progressMonitor;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return DebugMode.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration)
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        context.InvokeAsync(invokeConfiguration, query);
        return DebugMode;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration)
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, query).Wait();
        return DebugMode.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync()
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        CurrentContext.AsQueryContext.InvokeAsync(query);
        return DebugMode;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait()
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        var invokeConfiguration = new InvokeConfiguration();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        return DebugMode.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<bool> InvokeAsync(InvokeConfiguration invokeConfiguration)
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query);
        return DebugMode;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration)
    {
        var query = new GetDebugModeQuery();
        var DebugMode = new Output<bool>();
        query.SetDebugMode(DebugMode);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, query).Wait();
        return DebugMode.Get();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static GetDebugModeQuery Create()
    {
        return new GetDebugModeQuery();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public GetDebugModeQuery SetDebugMode(Output<bool> new_DebugMode)
    {
        DebugMode = new_DebugMode;
        _arguments_.Add("DebugMode");
        return this;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<string> _SpecifiedArguments_
    {
        get
        {
            return _argumentsList_;
        }
        set
        {
            _argumentsList_ = new List<string>(value);
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {

        if (paramName == "DebugMode")
        {
            return "";
        }

        return null;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _arguments_
    {
        get
        {
            if (_argumentsList_ == null)
            {
                _argumentsList_ = new List<string>();
            }
    
            return _argumentsList_;
        }
    }
}
}
